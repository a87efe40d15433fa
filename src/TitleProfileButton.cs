/*
 * Shows the current profile's name in the child Text. It refreshes at start and on each
 * profileSwitchedEvent, and removes the handler on destroy if GameLogic still exists.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleProfileButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UpdateProfile();

        Singleton < GameLogic >.Instance.profileManager.profileSwitchedEvent += UpdateProfile;
    }

    void UpdateProfile()
    {
        ObscuredInt id = Singleton < GameLogic >.Instance.profileManager.GetCurrentProfileIndex();
        ObscuredString text = Singleton < GameLogic >.Instance.profileManager.GetProfileName(id);
        // The obscured string is converted implicitly to a plain string for the label.
        GetComponentInChildren < Text >().text = text;
    }

    private void OnDestroy()
    {
        if (Singleton < GameLogic >.Instance != null)
        {
            Singleton < GameLogic >.Instance.profileManager.profileSwitchedEvent -= UpdateProfile;
        }
    }
}
