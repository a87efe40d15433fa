/*
 * On Awake, destroys itself when the token reads as visited. It reads the profile, or the level's
 * override prefs instead when overridePrefs is set. Otherwise it disables every active Text under
 * its parent, its own included.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnseenLock : MonoBehaviour {
    public TokenTypes token;
	void Awake ()
    {
        bool hasVisited = Singleton<GameLogic>.Instance.profileManager.GetBool(token);

        if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePrefs)
            hasVisited = (bool)Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridedPrefs.GetBool(token);                

        if(hasVisited)
        {
            Destroy(gameObject);
        }
        else
        {
            Text[] newTexts = transform.parent.GetComponentsInChildren<Text>();

            foreach(Text t in newTexts)
            {
                t.enabled = false;
            }
        }
	}
}
