/*
 * Drives one level's map button from saved profile flags. Unavailable levels are destroyed.
 * Completed levels animate their earned stars once, either at once or after the district unlock
 * event, and then raise starUnlockEvent. Available but uncompleted levels drop their stars and, if
 * their cup reveal has not played, hide the cup until the previous level's starUnlockEvent. Each
 * step saves an Animated flag so it plays once across visits, and the parent GraphicRaycaster is
 * off while a sequence runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using ObscuredInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;

public class MapLevelButton : MonoBehaviour {
    public float duration;
	public GameObject cup;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject number;
	public HandleDistrict handleDistrict;
	public MapLevelButton previousLevel;
	private LevelIDs levelID;
	private MapManager mapManager;
    private AudioSource asource;

    public delegate void EvenHandler();
    /// <summary>
    /// Raised at the end of this level's star sequence; the next level subscribes through its
    /// previousLevel field to reveal its cup.
    /// </summary>
    public event EvenHandler starUnlockEvent;

    void Start()
    {
        asource = GetComponentInParent<AudioSource>();

        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
		mapManager = GetComponentInParent<MapManager>();

		levelID = handleDistrict.levelID;
		
		if (pm.GetLevelBool(levelID, LevelInfoTokens.Available)) {
			if (pm.GetLevelBool(levelID,LevelInfoTokens.Completed)) {
				// When CompletedAnimated is set the stars can play now; otherwise they wait for
				// handleDistrict's unlockEvent.
				if (pm.GetLevelBool(levelID,LevelInfoTokens.CompletedAnimated))
					UnlockStars ();
				else {
					handleDistrict.unlockEvent += OnDistrictUnlocked;
				}

				// Stars not yet animated start at zero scale. UnlockStars grows only the earned
				// ones; for example, with stars = 2 and none animated, Star1 and Star2 grow and
				// Star3 stays invisible.
				List<GameObject> hiddenStars = new List<GameObject>();
				
				if (!pm.GetLevelBool(levelID, LevelInfoTokens.Star1Animated))
					hiddenStars.Add(Star1);		
				if (!pm.GetLevelBool(levelID, LevelInfoTokens.Star2Animated))
					hiddenStars.Add(Star2);
				if (!pm.GetLevelBool(levelID, LevelInfoTokens.Star3Animated))
					hiddenStars.Add(Star3);

				foreach (GameObject go in hiddenStars){
					go.GetComponent<RectTransform>().localScale = Vector3.zero;
				}

			} else {
				// An uncompleted level shows no stars at all.
				Destroy(Star1);
				Destroy(Star2);
				Destroy(Star3);

                // A level with no previous level has no reveal to wait for: its cup shows at once.
                if (!pm.GetLevelBool(levelID, LevelInfoTokens.AvailableAnimated) && previousLevel != null)
                {
                    // The cup starts invisible and the map counts as animating, so MapCupButton
                    // ignores clicks until OnStarsUnlocked removes this object.
                    cup.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
                    mapManager.AddAnimatedObject(gameObject);
                }

                // Subscribed even when the cup is already shown; OnStarsUnlocked then does nothing
                // because AvailableAnimated is set.
                if (previousLevel != null)
					previousLevel.starUnlockEvent += OnStarsUnlocked;
				
			}
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Builds one sequence. For each star threshold (stars &gt; 0, &gt; 1, &gt; 2) whose star is
	/// not yet animated, it plays the sound, grows the star, and then saves that star's flag.
	/// </summary>
	private void UnlockStars(){
		ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;

		ObscuredInt stars = pm.GetLevelInteger(levelID, LevelInfoTokens.Stars);

		// Disabling the raycaster blocks input on the whole canvas until the last callback of the
		// sequence.
		GetComponentInParent<GraphicRaycaster>().enabled = false;
		Sequence s = DOTween.Sequence ();

		if ((int)stars > 0 && !pm.GetLevelBool(levelID, LevelInfoTokens.Star1Animated)) {
            s.AppendCallback(
                () => { asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.mapCupButtonSounds.star1Unlocked); }
                );
            s.Append(PlayUnlock (Star1));
            s.AppendCallback(delegate {
					pm.SetLevelBool(levelID, LevelInfoTokens.Star1Animated, true);
					} );
		}
		if ((int)stars > 1 && !pm.GetLevelBool(levelID, LevelInfoTokens.Star2Animated)) {
            s.AppendCallback(
                () => { asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.mapCupButtonSounds.star2Unlocked); }
                );
            s.Append(PlayUnlock (Star2));
			s.AppendCallback(
				delegate {
					pm.SetLevelBool(levelID, LevelInfoTokens.Star2Animated, true);
				} );
		}
		if ((int)stars > 2 && !pm.GetLevelBool(levelID, LevelInfoTokens.Star3Animated)) {
            s.AppendCallback(
                () => { asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.mapCupButtonSounds.star3Unlocked); }
                );
            s.Append(PlayUnlock (Star3));
			s.AppendCallback(delegate {
						pm.SetLevelBool(levelID, LevelInfoTokens.Star3Animated, true);
            });
		}

		// Appended even when no star was added, so the next level's cup reveal still runs; for
		// example, with all three stars animated the sequence holds only this event and the
		// raycaster re-enable.
		s.AppendCallback(RaiseStarUnlockEvent);
		s.AppendCallback(delegate {GetComponentInParent<GraphicRaycaster>().enabled = true; });
	
	}

	/// <summary>
	/// Sets zero scale at call time, while the sequence is being built, and returns a tween back to
	/// scale 1 over the common map animation time.
	/// </summary>
	private Tweener PlayUnlock(GameObject go){
		RectTransform rt = go.GetComponent<RectTransform> ();
		rt.localScale = new Vector3 (0, 0, 0);
		return rt.DOScale (1, Singleton<GameLogic>.Instance.GlobalDescriptor.mapAnimationTimes.common);
	}

	private void OnDistrictUnlocked(){
		UnlockStars ();
	}

	/// <summary>
	/// Runs when the previous level's star sequence ends, and does nothing once this cup has been
	/// revealed.
	/// </summary>
	private void OnStarsUnlocked(){
		ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
		if (!pm.GetLevelBool(levelID, LevelInfoTokens.AvailableAnimated)) {
            for (int i = 0; i < cup.transform.childCount; i++)
                cup.transform.GetChild(i).localScale = Vector3.zero;

			GetComponentInParent<GraphicRaycaster>().enabled = false;
			Sequence s = DOTween.Sequence ();
            s.AppendCallback(
                () => { asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.mapCupButtonSounds.cupAppear); }
                );
            s.Append (PlayUnlock (cup));
			for (int i = 0; i < cup.transform.childCount; i++) {
				Transform child = cup.transform.GetChild(i);
				// Join makes each child grow together with the cup instead of after it.
				s.Join(PlayUnlock(child.gameObject));
			}
			// Saved while the sequence is being built, before any of it has played.
			pm.SetLevelBool (levelID, LevelInfoTokens.AvailableAnimated, true);
			 
			GameObject Enc = GameObject.Find("ActivateEncyclopedia");

			if (Enc != null)
			{
				ActivateEncyclopedia ae = Enc.GetComponent<ActivateEncyclopedia>();
				s.AppendCallback(ae.ActivateEnc);
			}
            // Removing this object lets MapCupButton clicks through once the list is empty.
            s.AppendCallback(
                    () => {mapManager.RemoveAnimatedObject(gameObject);}
                );			
			s.AppendCallback(
				() => {GetComponentInParent<GraphicRaycaster>().enabled = true; });
            
		}

	}

    private void RaiseStarUnlockEvent()
    {
        if (starUnlockEvent != null)
            starUnlockEvent();
    }

    /// <summary>
    /// The handler is attached right after Instantiate, before the LoadingScreen's Start runs and
    /// reads it at the end of the fade; the level then loads.
    /// </summary>
    public void OnButtonClicked()
    {
		GameObject go = Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.fadeInPrefab);
        transform.parent.GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.globalButton);
        go.GetComponent<LoadingScreen>().fadeCompletedEvent +=
            () => { Singleton<GameLogic>.Instance.LoadLevel(levelID); };
    }

}
