/*
 * Drives the encyclopedia panel: tapes and the paper slide between start and end anchors, the
 * current tape and its pressed-state button are tracked, avatar models are spawned under
 * AvatarCamera over the TV Avatar spot, and the parent GraphicRaycaster is turned off while things
 * move. EncyclopediaButton fills activateGUIParts and activateTowerSlots, and
 * EncyclopediaResumeButton reads them back on close. Opening goes through SetDefaultTape to
 * ChangeTape with a tape; closing calls ChangeTape(null, null), which slides the paper out and
 * clears the avatars.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;


public class EncyclopediaGroup : MonoBehaviour {

	public GameObject paper;
	public GameObject paperStart;
	public GameObject paperEnd;

	public GameObject photo;

	public GameObject nameEnc;
	public GameObject shortDesc;
	public GameObject longDesc;

	public GameObject nameEncSA;
	public GameObject shortDescSA;
	public GameObject longDescSA;

	public GameObject tapeStart;
	public GameObject tapeEnd;

	public List<Tags> activateGUIParts = new List<Tags>();
	public List<int> activateTowerSlots = new List<int>();
	private GameObject currentTape;
	private GameObject currentButton;

	private TextManager tm;
	private GameObject canvas_tut;

	public Sprite backSelected;
	public Sprite backDeselected;
	public GameObject originalTV;

	public ObscuredString tokenSA;

    private Transform _bar;
 
    /// <summary>
    /// Found lazily and cached; Unity's null check makes it search again if the cached Bar object
    /// was destroyed.
    /// </summary>
    public Transform bar
    {
        get
        {
            if(_bar == null)
            {
                 _bar = transform.Find("Bar");
            }
            return _bar;
        }
    }

    public GameObject CurrentTape{ get{ return currentTape; } }
	public GameObject CurrentButton{ get{ return currentButton; } }

	public GameObject tableObject;

    private bool _graphicsRaycasterDisabled = false;
    public bool graphicsRaycasterDisabled { get {return _graphicsRaycasterDisabled; }}

    /// <summary>
    /// The Table object is hidden while the encyclopedia exists; EncyclopediaResumeButton shows it
    /// again through tableObject.
    /// </summary>
    void Start()
    {
        tm = Singleton<GameLogic>.Instance.textManager;
        tableObject = GameObject.Find("Table");
        if (tableObject != null)
            tableObject.SetActive(false);
    }

    public void LockRaycaster()
    {
        GraphicRaycaster graphicRaycaster = GetComponentInParent<GraphicRaycaster>();
        if(graphicRaycaster != null)
        {
            graphicRaycaster.enabled = false;
            _graphicsRaycasterDisabled = true;
        }
    }

    /// <summary>
    /// Has no effect unless LockRaycaster or ChangeTape set the flag, so calling it twice or
    /// without a lock changes nothing.
    /// </summary>
    public void UnlockRaycaster()
    {
        if(_graphicsRaycasterDisabled)
        {
            GraphicRaycaster graphicRaycaster = GetComponentInParent<GraphicRaycaster>();
            if(graphicRaycaster != null)
            {
                graphicRaycaster.enabled = true;
                _graphicsRaycasterDisabled = false;
            }
        }
    }

	public void ChangeTape(GameObject tape, GameObject button)
	{
		// Input is blocked while the tapes move; the same flag as LockRaycaster is set so
		// UnlockRaycaster can undo it.
		GraphicRaycaster gr = GetComponentInParent<GraphicRaycaster>();

		if(gr != null)
		{
			gr.enabled = false;
			_graphicsRaycasterDisabled = true;
		}

        // Every tape button is locked during the switch; any pressed one plays its parent's
        // DOTween animation backwards and is marked unpressed.
        EncyclopediaTapeButton[] etbs = transform.GetComponentsInChildren<EncyclopediaTapeButton>();
        foreach (EncyclopediaTapeButton anEtb in etbs)
        {
            anEtb.locked = true;
            if (anEtb.pressed)
            {
                DOTweenAnimation animation = anEtb.transform.parent.GetComponent<DOTweenAnimation>();
                animation.DOPlayBackwards();
                animation.tween.OnComplete(() => 
                    {
                        GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.encyclopediaSounds.tapeIn);
                    });
                anEtb.pressed = false;
            }
        }

        
        if (currentTape != null)
        {
            ScrollRect content = currentTape.GetComponentInParent<ScrollRect>();
            if (content != null)
            {
                content.enabled = false;
            }
        }

		// Paper and all bar buttons stop taking input for the switch; the fallback below
		// re-enables the bar buttons when the first entry has no tape button.
		paper.GetComponentInParent<CanvasGroup>().interactable = false;

        Button[] btns = bar.GetComponentsInChildren<Button>();
		foreach(Button btn in btns)
			btn.interactable = false;

		if(currentTape != null)
		{
			currentTape.GetComponent<RectTransform>().DOAnchorPos(tapeStart.GetComponent<RectTransform>().anchoredPosition, 0.625f);
			currentButton.SetActive(false);
		}

		currentTape = tape;
		currentButton = button;

		if(tape != null)
		{
			Tween t = tape.GetComponent<RectTransform>().DOAnchorPos(tapeEnd.GetComponent<RectTransform>().anchoredPosition, 0.625f);
            GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.encyclopediaSounds.tapeIn);
            // A tape coming back scrolls again; a press of its first entry below stops it until
            // the paper is in.
            ScrollRect incoming = tape.GetComponentInParent<ScrollRect>();
            if (incoming != null)
                incoming.enabled = true;
            // etbs was gathered before the switch, so only tape buttons that existed then are
            // unlocked when the slide ends.
            t.OnComplete(() => 
                {
				    foreach(EncyclopediaTapeButton etb in etbs)
					    etb.locked = false;
                });
			button.SetActive(true);
			// The first name match wins in the order Workers, Hipsters, Powers, each mapped to the
			// entry that is pressed first: 01_Coffee_Express, 01_Basic or 01_Statue.
			if(button.name.Contains("Workers"))
			{
				GameObject go = GameObject.Find("01_Coffee_Express");
				if(go)
				{
					EncyclopediaTapeButton etb = go.GetComponentInChildren<EncyclopediaTapeButton>();
					if(etb != null)
					{
						// Briefly unlocked so the scripted press is accepted, then locked again
						// until the slide completes. If the entry has no tape button (locked), the
						// bar buttons and the raycaster are re-enabled here instead.
						etb.locked = false;
						etb.OnPointerDown(null);
						etb.locked = true;
					}
					else
					{
						Button[] btns2 = bar.GetComponentsInChildren<Button>();
						foreach(Button btn in btns2)
							btn.interactable = true;
						UnlockRaycaster();
					}
				}
			}
			else if(button.name.Contains("Hipsters"))
			{
				GameObject go = GameObject.Find("01_Basic");
				if(go)
				{
					EncyclopediaTapeButton etb = go.GetComponentInChildren<EncyclopediaTapeButton>();
					if(etb != null)
					{
						etb.locked = false;
						etb.OnPointerDown(null);
						etb.locked = true;
					}
					else
					{
						Button[] btns2 = bar.GetComponentsInChildren<Button>();
						foreach(Button btn in btns2)
							btn.interactable = true;
						UnlockRaycaster();
					}
				}
			}
			else if(button.name.Contains("Powers"))
			{
				GameObject go = GameObject.Find("01_Statue");
				if(go)
				{
					EncyclopediaTapeButton etb = go.GetComponentInChildren<EncyclopediaTapeButton>();
					if(etb != null)
					{
						etb.locked = false;
						etb.OnPointerDown(null);
						etb.locked = true;
					}
					else
					{
						Button[] btns2 = bar.GetComponentsInChildren<Button>();
						foreach(Button btn in btns2)
							btn.interactable = true;
						UnlockRaycaster();
					}
				}
			}
		}
		else
		{
			// A null tape is the closing path: no tape stays current and the paper slides out.
			HidePaper(null, null, null, null);
		}
	}

	/// <summary>
	/// Plays paperOut unless firstOpened is set, then clears the flag, so only the first call after
	/// SetDefaultTape is silent. Slides the paper to paperStart in 0.625 s and destroys every child
	/// of AvatarCamera, which has to exist; the tweener is returned for chaining.
	/// </summary>
	public Tweener HidePaper(TowerDescriptor td, PowerupDescriptor pd, EnemyEncyclopediaDescriptor ed, ObscuredString tokenSA)
	{
		if (!firstOpened)
		{
			GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.encyclopediaSounds.paperOut);
		}
		firstOpened = false;
		Tweener t = paper.GetComponent<RectTransform>().DOAnchorPos(paperStart.GetComponent<RectTransform>().anchoredPosition, 0.625f);
		GameObject avatarCamera = GameObject.Find ("AvatarCamera");
		List<Transform> childs = new List<Transform>();
		for (int i = 0; i < avatarCamera.transform.childCount; i++)
		{
			childs.Add(avatarCamera.transform.GetChild(i));
		}
		foreach(Transform child in childs)
		{
			Destroy(child.gameObject);
		}
		return t;
	}

	/// <summary>
	/// Set by EncyclopediaButton.SetDefaultTape and cleared by HidePaper.
	/// </summary>
	public bool firstOpened = false;

	/// <summary>
	/// The avatar prefab is picked in the order tower, power-up, enemy; with none given nothing is
	/// spawned.
	/// </summary>
	public void ShowPaper(TowerDescriptor td, PowerupDescriptor pd, EnemyEncyclopediaDescriptor ed, ObscuredString tokenSA)
	{
		GameObject toInstantiate = null;
		if(td != null) 	toInstantiate = td.TowerAvatarEnc;
		else if(pd != null) 	toInstantiate = pd.PowerAvatarEnc;
		else if(ed != null) 	toInstantiate = ed.enemyAvatar;

		if(toInstantiate != null)
		{
			GameObject avatarCamera = GameObject.Find("AvatarCamera");
			GameObject avatar = Instantiate(toInstantiate);
			avatar.transform.SetParent(avatarCamera.transform, false);

			GameObject tele = GameObject.Find ("TV Avatar");

			Vector3[] boundary = new Vector3[4];

			Transform checkTransform = tele.GetComponent<Transform>();
			Vector3 screenPoint = checkTransform.position;
			Camera cam = avatarCamera.GetComponent<Camera>();
			// TV Avatar's world position goes to screen space through the main camera, then back
			// to world space through the avatar camera. The Vector2 from WorldToScreenPoint widens
			// with z = 0, so only x and y are kept, and depth is set afterwards as local z = 1 in
			// front of AvatarCamera.
			screenPoint =  RectTransformUtility.WorldToScreenPoint(Camera.main, screenPoint);
			screenPoint = cam.ScreenToWorldPoint(screenPoint);

			Vector3 pos = avatar.transform.position;
			pos.x = screenPoint.x;
			pos.y = screenPoint.y;
			avatar.transform.position = pos;
			pos = avatar.transform.localPosition;
			pos.z = 1f;
			avatar.transform.localPosition = pos;
		}
	}

	public void ToggleCanvasTutorial(bool setVisible)
	{
		
		if (setVisible)
		{
			if(canvas_tut != null)
			{
				canvas_tut.SetActive(true);
			}
		}
		else
		{
			// GetComponentInChildren skips inactive objects, so the tutorial group is found only
			// while it is showing; the one found is remembered for the later show call.
			CanvasTutorialGroup ctg = transform.root.GetComponentInChildren<CanvasTutorialGroup>();

			if(ctg != null)
			{
				ctg.gameObject.SetActive(false);
				canvas_tut = ctg.gameObject;
			}
		}
	}

	/// <summary>
	/// Destroying the panel restores the tutorial canvas hidden at opening, except when the loaded
	/// level is _MAP.
	/// </summary>
	void OnDestroy()
	{
        if (Application.loadedLevelName == "_MAP")
        {
            return;
        }
		ToggleCanvasTutorial(true);
	}

}
