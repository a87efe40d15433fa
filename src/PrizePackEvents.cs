using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Representa los eventos en los distintos estados del PrizePack
/// </summary>
public class PrizePackEvents : MonoBehaviour
{
	public GameObject     ceoPrefab;
	
	protected AudioSource asource;

    PrizeCeoEvents ceo;

    /// <summary>
    /// The first tap after the host exists triples game speed and mutes the host's spawned sound
    /// objects. The handler then unsubscribes, so it runs only once.
    /// </summary>
    private void TimeSpeedup(object caller, PointerEventData eventData)
    {
        if (ceo != null)
        {
            // timeScale is left at 3 here, so whatever follows must set it back.
            Time.timeScale = 3;
            ceo.audioEnabled = false;

            Singleton<UIEventManager>.Instance.pointerDownEvent -= TimeSpeedup;
        }
    }

    private void Start()
	{	
		asource = GetComponent<AudioSource> ();
        // Stops the level's own win sounds so they do not overlap the prize sequence.
        Singleton<GameLogic>.Instance.levelAudioManager.playWinSounds = false;
        
        Singleton<UIEventManager>.Instance.pointerDownEvent += TimeSpeedup;
    }

    // A pack gone before the tap lets go of the event too.
    private void OnDestroy()
    {
        if (Singleton<UIEventManager>.Instance != null)
            Singleton<UIEventManager>.Instance.pointerDownEvent -= TimeSpeedup;
    }

    /// <summary>
    /// Crea la instancia del ceo
    /// </summary>
    public void CreateCEO ()
	{
        GameObject instance = Instantiate(ceoPrefab);
        ceo = instance.GetComponentInChildren<PrizeCeoEvents> ();

        // Hides the end-level UI part; which tag is used depends on the localMoney flag.
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Singleton<GameLogic>.Instance.localMoney ? Tags.UI_EndLevel_Center : Tags.UI_EndLevel);

        // destroy existing towers
        GameObject[] towerObjects = Helpers.FindGameObjectsWithTag(Tags.Tower);
        // The tower array can hold null entries, so each one is checked before it is destroyed.
        foreach (GameObject tower in towerObjects)
        {
            if (tower != null)
            {
                Destroy(tower);
            }
        }
	}

	public void PlaySound(AudioClip sound)
	{
		if (asource != null)
			asource.PlayOneShot(sound);
	}
}
