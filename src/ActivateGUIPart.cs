/*
 * A one-shot trigger that reveals a single GUI part through the camera manager's ActivateGUIPart.
 * It picks the tag from activateGUIPart and passes childIdx. Start runs the reveal and then
 * destroys its own game object. For tower slots it also chains a star flash onto the reveal tween.
 * None and unlisted values reveal nothing but still destroy the object.
 */
using UnityEngine;
using DG.Tweening;

public class ActivateGUIPart : MonoBehaviour
{

    public GUIPartsActivation activateGUIPart;
    /// <summary>
    /// The child index passed to the camera manager. For tower slots it is also the slot whose star
    /// flashes.
    /// </summary>
    public int childIdx;

    // Use this for initialization
    void Start()
    {
        switch (activateGUIPart)
        {
            case GUIPartsActivation.None:
                break;
            case GUIPartsActivation.CoffeeCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Coffee.ToString(), childIdx);
                break;
            case GUIPartsActivation.CashCounter:
                // The tag depends on GameLogic's localMoney flag: the Money tag when it is true,
                // the Cash tag otherwise.
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(
                                                                            true,
                                                                            (Singleton<GameLogic>.Instance.localMoney) ? Tags.UI_Tween_Money : Tags.UI_Tween_Cash,
                                                                            childIdx);
                break;
            case GUIPartsActivation.DeleteButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Delete.ToString(), childIdx);
                break;
            case GUIPartsActivation.SpecialAbilityButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_SA.ToString(), childIdx);
                break;
            
            case GUIPartsActivation.EncyclopediaButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString(), childIdx);
                break;
            
            case GUIPartsActivation.TowerSlots:
                Tweener revealTween = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString(), childIdx);
                // The flash callback is appended after the reveal tween, so it starts only once
                // the slot has finished appearing.
                Sequence revealSequence = DOTween.Sequence();

                revealSequence.Append(revealTween);
                revealSequence.AppendCallback(() =>
                {
                    Transform slot = Helpers.FindGameObjectWithTag(Tags.UI_Tween_Towers).transform.GetChild(childIdx);

                    // Slots with three children or fewer have no star and get no flash. Otherwise
                    // child index 3 is the star.
                    if (slot.childCount >3)
                    {
                        Transform star = slot.GetChild(3);

                        Tweener starFlash = star.GetComponent<UnityEngine.UI.MaskableGraphic>().DOColor(Color.white, 0.5f);
                        // Six yoyo loops of 0.5 seconds each give three there-and-back flashes
                        // over three seconds, ending on the original colour.
                        starFlash.SetLoops(6, LoopType.Yoyo);
                    }

                });

                break;
            case GUIPartsActivation.PowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString(), childIdx);
                break;
            case GUIPartsActivation.EndTap:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_EndTap.ToString(), childIdx);
                break;
            case GUIPartsActivation.LevelProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Progress.ToString(), childIdx);
                break;
            case GUIPartsActivation.TaskIcon:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Icon.ToString(), childIdx);
                break;
            case GUIPartsActivation.TaskPanel:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Start.ToString(), childIdx);
                break;
            case GUIPartsActivation.BossProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Boss.ToString(), childIdx);
                break;
            default:
                break;
        }

        // The object is destroyed at once, before the tower-slot sequence has finished.
        Destroy(gameObject);
    }
}
