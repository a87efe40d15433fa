/*
 * Controls when the encyclopedia button and its first-time hints appear, based on the
 * owned-upgrade flag and the "_shown" flag. Start settles the owned-and-seen case and the
 * not-owned case at once. Only when the upgrade is owned but not yet shown does the object stay
 * alive for ActivateEnc. ActivateEnc shows the tutorial and hints once, sets the flag and destroys
 * this object.
 */
using UnityEngine;

public class ActivateEncyclopedia : MonoBehaviour 
{
    public GameObject encyclopediaButton;

    public GameObject canvasTutorialMapPrefab;

    bool showHints = false;
	// Use this for initialization

	void Start () 
    {
        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;

        if (Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Encyclopedia))
        {
            string key = TokenTypes.Upgrade_Encyclopedia.ToString() + "_shown";

            if (pm.GetBool(key))
            {
                GameObject encButton = Helpers.FindGameObjectWithTag(Tags.UI_Tween_Button_Enc);

                if (encButton != null)
                {
                    // Moves the button to the anchored position of its next sibling. The parent
                    // must hold at least two children after the button for both lookups.
                    int myIdx = encButton.transform.GetSiblingIndex();
                    Transform first = encButton.transform.parent.GetChild(myIdx + 1);
                    Transform second = encButton.transform.parent.GetChild(myIdx + 2);

                    encButton.GetComponent<RectTransform>().anchoredPosition = first.GetComponent<RectTransform>().anchoredPosition;

                }

                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(encyclopediaButton);
            Destroy(gameObject);
        }
    }
	
    public void ActivateEnc()
    {
        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;

        if (pm.GetBool(TokenTypes.Upgrade_Encyclopedia))
        {
            string key = TokenTypes.Upgrade_Encyclopedia.ToString() + "_shown";

            if (!pm.GetBool(key))
            {
                showHints = true;
                GameObject tut = Instantiate(canvasTutorialMapPrefab);

                GameObject canvas = Helpers.FindGameObjectWithTag(Tags.Canvas);

                // Parents the tutorial under the Canvas-tagged object without keeping its world
                // placement, then resets its scale to one.
                tut.GetComponent<RectTransform>().SetParent(canvas.transform,false);
                tut.GetComponent<RectTransform>().localScale = Vector3.one;

                //show hints
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString());
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(true, Tags.UI_Tween_Button_Enc.ToString(), 0);

                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(true, Tags.UI_Tween_Button_Enc.ToString(), 1);
                // Because the flag is set after the hints are shown, later calls to ActivateEnc or
                // Start skip the hints.
                pm.SetBool(key, true);
            }
        }
        else
        {
            Destroy(encyclopediaButton);
        }

        Destroy(gameObject);
    }
}
