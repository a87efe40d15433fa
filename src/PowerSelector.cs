/*
 * Drives a selectable power on the selection screen. A tap with no slot held moves it by tween to
 * the manager's first free PowerSlot, registers the selection and raises the selected event when
 * the tween completes. A tap while holding a slot moves it back and deselects it. After each move,
 * OnMoveComplete copies this power's image and price into the held slot. Selecting also opens the
 * TowerSelection info panel for the power.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;


public class PowerSelector : MonoBehaviour
{
    public PowerupDescriptor descriptorPrefab;
    public float duration;
    /// <summary>
    /// Taken again on each select, so a deselect returns the icon to where it was just before that
    /// select.
    /// </summary>
    Vector3 initialPosition;
    /// <summary>
    /// Set by MoveTo; OnPointerDown adds the selected-event callback to it after the call.
    /// </summary>
    Tweener currentTweener;

    /// <summary>
    /// The slot this power now holds; null means not selected.
    /// </summary>
    public PowerSlot selected;

    AudioSource asource;

    // Use this for initialization
    void Start()
    {
        GetComponent<Image>().sprite = descriptorPrefab.UIImage;
        Transform price = transform.Find("PowerSlotPriceText");
        price.GetComponent<Text>().text = descriptorPrefab.price.ToString() + " $";
        initialPosition = transform.position;

        asource = transform.parent.transform.parent.gameObject.GetComponent<AudioSource>();
    }

    public void OnPointerDown()
    {
        asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.powerSelect);
        // previousSlot records whether this tap selects (null) or deselects, so the info panel only opens
        // on select.
        PowerSlot previousSlot = selected;
        if (selected == null)
        {
            PowerSlot slot = Singleton<GameLogic>.Instance.powerupManager.GetFirstFreeSlot();
            if (slot != null)
            {
                initialPosition = transform.position;
                // During the move the parent is raised to the last sibling so it draws on top, and
                // its old index is restored when the move ends.
                int prevSibilIndex = transform.parent.GetSiblingIndex();
                MoveTo(slot.transform.position, new System.Action(() => transform.parent.SetAsLastSibling()), new System.Action(
                    () =>
                    {
                        OnMoveComplete();
                        transform.parent.SetSiblingIndex(prevSibilIndex);
                    }
                    ));
                currentTweener.OnComplete(new TweenCallback(Singleton<GameLogic>.Instance.powerupManager.RaisePowerupSelectedEvent));
                // selected is set at once, before the tween ends, so OnMoveComplete finds the slot
                // when the move finishes.
                selected = slot;
                Singleton<GameLogic>.Instance.powerupManager.SelectPowerup(this);
            }
        }
        else
        {
            int prevSibilIndex = transform.parent.GetSiblingIndex();
            MoveTo(initialPosition, new System.Action(() => transform.parent.SetAsLastSibling()), new System.Action(
                    () =>
                    {
                        OnMoveComplete();
                        transform.parent.SetSiblingIndex(prevSibilIndex);
                    }
                    ));
            Singleton<GameLogic>.Instance.powerupManager.DeselectPowerup(this);
            // Cleared at once, so the OnMoveComplete after the return move finds no slot and
            // changes nothing.
            selected = null;
        }

        // Unity's object-to-bool test is false for null, so this runs for any select tap, even one
        // that found no free slot.
        if (!previousSlot)
        {           
            string pt=Singleton<GameLogic>.Instance.textManager.GetString(descriptorPrefab.PowerName);
            string pd=Singleton<GameLogic>.Instance.textManager.GetString(descriptorPrefab.PowerDescription);
            transform.parent.parent.parent.GetComponent<TowerSelection>().SetSelection(
                GetComponent<RectTransform>().position,
                pt,
                pd,
                descriptorPrefab.PowerImage);
        }

    }
    /// <summary>
    /// onStart runs at once, before the tween begins; onComplete is added as a sequence callback
    /// after a move of `duration` seconds.
    /// </summary>
    public void MoveTo(Vector3 destination, System.Action onStart, System.Action onComplete)
    {        
        Sequence seq = DOTween.Sequence();
        onStart();
        currentTweener=transform.DOMove(destination, duration);
        seq.Append(currentTweener);
        seq.AppendCallback(() =>
        {
            onComplete();
        });
    }

    /// <summary>
    /// Copies the descriptor's image and price into the held slot; it does nothing if no slot is
    /// held or there is no descriptor.
    /// </summary>
    public void OnMoveComplete()
    {
        if (selected != null && descriptorPrefab != null)
        {

            Image img = selected.GetComponent<Image>();
            if (img != null)
            {
                img.sprite = descriptorPrefab.UIImage;
            }
            Transform price = selected.transform.Find("PowerSlotPriceText");
            if (price)
            {
                Text txt = price.GetComponent<Text>();
                if (txt != null)
                {
                    txt.text = "" + descriptorPrefab.price + "$";
                }
            }
        }
    }
}
