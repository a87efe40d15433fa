/*
 * Runs one tower button in the pre-level tower picker, moving it between its home spot and the
 * first free slot of the tower manager. On Start, a tower whose type the current level preselects
 * is parked in a free slot, registered with the tower manager and made non-interactive. A tap
 * tweens the button to the first free slot and selects it, or tweens it home and deselects it, and
 * opens the description panel only when the tap selects. MoveTo builds the shared DOTween
 * sequence, and while that sequence plays further taps are ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TowerSelector : MonoBehaviour {
  public TowerDescriptor descriptorPrefab;
  public float duration;

  /// <summary>
  /// Home position the button tweens back to. It is taken at the end of Start, after any
  /// preselection move, and refreshed on each tap while nothing is selected.
  /// </summary>
  Vector3 initialPosition;
  /// <summary>
  /// Sequence last built by MoveTo. It stays null until the first move.
  /// </summary>
  Sequence currentSequence = null;

  /// <summary>
  /// Slot this button occupies, or null when unselected. MoveTo's completion callback paints
  /// whatever slot this holds at that moment.
  /// </summary>
  public TowerButton selected = null;
  AudioSource asource;

  void Start () {
    // Select Tower if its a LevelToken.
    var preselected = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.preselectedTowers;
    // A level with no preselection list skips straight to the plain setup below.
    if (preselected != null) {
      foreach (TowerTypes preselection in preselected) {
        if (preselection == descriptorPrefab.towerType) {
          if (GetComponent<Shadow>()) { GetComponent<Shadow>().enabled = false; }

          var freeSlot = Singleton<GameLogic>.Instance.towerManager.GetFirstFreeSlot();

          // Set before SelectTower, which receives this selector.
          selected = freeSlot;
          Singleton<GameLogic>.Instance.towerManager.SelectTower(this);
          transform.position = freeSlot.transform.position;
          // worldPositionStays is true, so the position set just above is kept under the new
          // parent.
          transform.SetParent(freeSlot.transform, true);

          freeSlot.GetComponent<Image>().sprite = descriptorPrefab.UIIcon;
          freeSlot.transform.Find("TowerSlotPriceText").GetComponent<Text>().text = string.Empty + descriptorPrefab.price;
          // A preselected button never moves back, because OnPointerDown returns early for a
          // non-interactable button after playing its sound.
          GetComponent<Button>().interactable = false;

          tag = Tags.Untagged.ToString();

          // Only the first matching entry is applied.
          break;
        }
      }
    }

    // Runs for every button, so a preselected one also shows its own icon and price.
    GetComponent<Image>().sprite = descriptorPrefab.UIIcon;
    Transform priceObject = transform.Find("TowerSlotPriceText");
    priceObject.GetComponent<Text>().text = descriptorPrefab.price.ToString();

    initialPosition = transform.position;

    // The audio source sits two levels up, on the grandparent of this button.
    asource = transform.parent.parent.gameObject.GetComponent<AudioSource>();
  }

  public void OnPointerDown() {
    // The sound plays on every tap, including taps the checks below then ignore.
    asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.towerSelect);

    // Done before the checks, so the home point follows layout changes for as long as the button
    // is unselected.
    if (!selected) { initialPosition = transform.position; }

    if (!GetComponent<Button>().IsInteractable()) {
      return;
    }

    // Ignoring taps while the tween plays keeps selected, the slot and the button position from
    // disagreeing midway.
    if (currentSequence != null && currentSequence.IsPlaying()) {
      return;
    }

    // Remembers the state before this tap, so the panel at the end opens only on a selecting tap.
    TowerButton prev = selected;

    if (selected == null) {
      var freeSlot = Singleton<GameLogic>.Instance.towerManager.GetFirstFreeSlot();
      // With no free slot nothing moves or gets selected, but prev is null, so the description
      // panel below still opens.
      if (freeSlot != null) {
        // The parent is raised to last sibling for the tween so the moving button draws on top,
        // then put back at its old index when the tween ends.
        int prevSibilIndex = this.transform.parent.GetSiblingIndex();
        MoveTo(freeSlot.transform.position, () => {
          this.transform.parent.SetAsLastSibling();
        }, () => {
          this.transform.parent.SetSiblingIndex(prevSibilIndex);
        });

        // Appended after MoveTo's own completion callback, so the selected event fires only once
        // the button has arrived.
        currentSequence.AppendCallback(Singleton<GameLogic>.Instance.towerManager.RaiseTowerSelectedEvent);

        // Set at once, not at arrival. MoveTo's callback reads it when the tween ends and paints
        // this slot.
        selected = freeSlot;
        Singleton<GameLogic>.Instance.towerManager.SelectTower(this);
      }
    } else {
      int prevSibilIndex = this.transform.parent.GetSiblingIndex();
      MoveTo(initialPosition, () => {
        this.transform.parent.SetAsLastSibling();
      }, () => {
        this.transform.parent.SetSiblingIndex(prevSibilIndex);
      });

      Singleton<GameLogic>.Instance.towerManager.DeselectTower(this);
      // Cleared right after starting the return tween, so the completion callback finds null and
      // repaints no slot.
      selected = null;
    }

    string title = Singleton<GameLogic>.Instance.textManager.GetString(descriptorPrefab.TowerName);
    string text = Singleton<GameLogic>.Instance.textManager.GetString(descriptorPrefab.TowerDescription);
    // The panel sits three levels up and is placed at this button's screen position.
    if (!prev) { transform.parent.parent.parent.GetComponent<TowerSelection>().SetSelection(GetComponent<RectTransform>().position, title, text, descriptorPrefab.TowerAvatar); }
  }

  /// <summary>
  /// Replaces currentSequence and runs onStart at once. It then moves X and Y together over
  /// duration seconds, and only after that paints the selected slot and calls onComplete. Callers
  /// may append steps to currentSequence after this returns.
  /// </summary>
  public void MoveTo(Vector3 destination, System.Action onStart, System.Action onComplete) {
    currentSequence = DOTween.Sequence();
    onStart();
    currentSequence.Append(transform.DOMoveX(destination.x, duration));
    currentSequence.Join(transform.DOMoveY(destination.y, duration));
    currentSequence.AppendCallback(() => {
      if (selected != null) {
        selected.GetComponent<Image>().sprite = descriptorPrefab.UIIcon;
        selected.transform.Find("TowerSlotPriceText").GetComponent<Text>().text = string.Empty + descriptorPrefab.price;
      }

      onComplete();
    });
  }
}
