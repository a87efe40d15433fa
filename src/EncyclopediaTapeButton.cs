/*
 * Shows one encyclopedia entry tape and swaps the paper sheet when it is pressed. Start checks the
 * profile for the entry's unlock flag: a locked entry gets the lock material and color and loses
 * this component, while an unlocked one finds the shared EncyclopediaGroup and an AudioSource. A
 * press rewinds the previously pressed tape, locks every tape and the surrounding UI, then asks
 * the group to hide the current paper. When that tween ends, OnPaperHidden builds a fresh paper
 * from paperPrefab and slides it in. When the slide completes, the tapes and the UI are released
 * again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using CodeStage.AntiCheat.ObscuredTypes;

public class EncyclopediaTapeButton : MonoBehaviour, IPointerDownHandler {

    /// <summary>
    /// The descriptors are checked in the order tower, powerup, enemy, and the first non-null one
    /// picks the unlock token; all three are passed on to the group's hide and show calls.
    /// </summary>
    public TowerDescriptor towerDescriptor;
    public PowerupDescriptor powerDescriptor;
    public EnemyEncyclopediaDescriptor enemyDescriptor;

    public GameObject paperPrefab;

    /// <summary>
    /// Set on every tape while a paper swap runs and cleared when the new sheet finishes sliding
    /// in, so presses during a swap are ignored.
    /// </summary>
    private bool _locked;
    public bool locked {
        get { return _locked; }
        set { _locked = value; }
    }

    /// <summary>
    /// Marks the tape whose tween was played forward; the next press on any tape plays it
    /// backwards.
    /// </summary>
    private bool _pressed;
    public bool pressed {
        get { return _pressed; }
        set { _pressed = value; }
    }

    private EncyclopediaGroup eg;

    public ObscuredString token;
    public ObscuredString tokenSA;

    private AudioSource asource;

    // Use this for initialization
    private void Start () {
        
        // Stays None when no descriptor is assigned, and the profile lookup is then made with
        // None.
        TokenTypes type = TokenTypes.None;

        if (towerDescriptor  != null) {
            type = TokenHandler.GetToken(towerDescriptor.towerType);
        }
        else if (powerDescriptor != null) {
            type = TokenHandler.GetToken(powerDescriptor.powerupType);
        }
        else if (enemyDescriptor != null) {
            type = TokenHandler.GetToken(enemyDescriptor.enemyType);
        }

        // If the tower/other is locked, don't fill in the proper values.
        if (!Singleton<GameLogic>.Instance.profileManager.GetBool(type)) {
            // Use the locked material, set color correctly, and destroy this behaviour.
            transform.parent.GetComponentInChildren<SpriteRenderer>().material = Singleton<GameLogic>.Instance.GlobalDescriptor.tapeLockMaterial;
            transform.parent.GetComponentInChildren<SpriteRenderer>().color = Singleton<GameLogic>.Instance.GlobalDescriptor.tapeLockColor;
            
            // Only this component is removed, so the tape stays visible with the lock look but
            // takes no presses; the return keeps the rest of Start from running.
            Destroy(this);
            return;
        }

        pressed = false;

        // eg and asource are only set past the lock check, and OnPointerDown relies on both.
        eg = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Enc.ToString()).GetComponent<EncyclopediaGroup>();
        asource = GetComponentInParent<AudioSource>();
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown (PointerEventData eventData)
    {

        // A second press on the tape that is already open does nothing.
        if (pressed) {
            return;
        }

        if (locked) {
            return;
        }

        asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.encyclopediaSounds.iconButton);

        // Start by finding other tapes that are pressed and reset them.
        EncyclopediaTapeButton[] children = transform.parent.parent.GetComponentsInChildren<EncyclopediaTapeButton>();

        // The loop also covers this tape, so it too is marked locked until the new paper has
        // arrived.
        foreach (EncyclopediaTapeButton c in children) {
            if (c.pressed) {
                DOTweenAnimation dot = c.transform.parent.GetComponent<DOTweenAnimation>();
                dot.DOPlayBackwards();
            }
            c.pressed = false;
            c.locked = true;
        }

        ScrollRect sRect = GetComponentInParent<ScrollRect>();

        if (sRect != null) {
            sRect.enabled = false;
        }

        // The paper and every button in the bar are made non-interactive so nothing else can start
        // while the sheets are swapped.
        eg.paper.GetComponentInParent<CanvasGroup>().interactable = false;
        Button[] buttons = eg.bar.GetComponentsInChildren<Button>();

        foreach (Button b in buttons) {
            b.interactable = false;
        }
        
        pressed = true;
        transform.parent.GetComponent<DOTweenAnimation>().DOPlayForward();
        Tweener t = eg.HidePaper(towerDescriptor, powerDescriptor, enemyDescriptor, tokenSA);
        // OnPaperHidden runs only after the hide tween finishes, so the old sheet is out of view
        // before it is destroyed.
        t.OnComplete(OnPaperHidden);
    }
	
	#endregion

    public void OnPaperHidden() {
        Transform contentParent = eg.paper.transform.parent;
        // The new sheet is parented with worldPositionStays false, so it keeps the prefab's local
        // layout inside the old parent.
        GameObject.Destroy(eg.paper);
        eg.paper = GameObject.Instantiate(paperPrefab);
        eg.paper.transform.SetParent(contentParent, false);
        ScrollRect sr = contentParent.GetComponent<ScrollRect>();
        // The scroll rect is pointed at the new sheet but stays disabled until the slide-in
        // completes.
        sr.content = eg.paper.GetComponent<RectTransform>();
        sr.enabled = false;

        // This local AudioSource is the group's, not the field; the paper sound is started 0.5
        // seconds late.
        AudioSource asource = eg.GetComponent<AudioSource>();
        asource.clip = Singleton<GameLogic>.Instance.GlobalDescriptor.encyclopediaSounds.paperIn;
        asource.PlayDelayed(0.5f);
        
        // Tween the new sheet into position.
        RectTransform rt = eg.paper.GetComponent<RectTransform>();
        RectTransform paperStartRt = eg.paperStart.GetComponent<RectTransform>();
        RectTransform paperEndRt = eg.paperEnd.GetComponent<RectTransform>();

        // The sheet starts at paperStart's anchored position and moves to paperEnd's over 0.625
        // seconds.
        rt.anchoredPosition = paperStartRt.anchoredPosition;
        Tweener t = rt.DOAnchorPos(paperEndRt.anchoredPosition, 0.625f);
        t.OnComplete(
            () => {

                // On arrival, the steps of OnPointerDown are undone: tapes unlocked, scrolling,
                // paper and bar buttons re-enabled, and the group's raycaster unlocked.
                EncyclopediaTapeButton[] children = transform.parent.parent.GetComponentsInChildren<EncyclopediaTapeButton>();

                foreach (EncyclopediaTapeButton c in children) {
                    c.locked = false;
                }

                ScrollRect sRect = GetComponentInParent<ScrollRect>();

                if (sRect != null) {
                    sRect.enabled = true;
                }

                sr.enabled = true;
                eg.paper.GetComponentInParent<CanvasGroup>().interactable = true;
                Button[] buttons = eg.bar.GetComponentsInChildren<Button>();

                foreach (Button b in buttons) {
                    b.interactable = true;
                }

                eg.UnlockRaycaster();
            }
        );

        // ShowPaper is called right after the slide tween starts, with the same arguments given to
        // HidePaper.
        eg.ShowPaper(towerDescriptor, powerDescriptor, enemyDescriptor, tokenSA);
    }
}
