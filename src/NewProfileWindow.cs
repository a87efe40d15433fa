/*
 * Runs a window for creating or deleting the profile at profilePositionIndex. On Start it moves
 * the title screen's black panel under its own parent, placed directly before itself in sibling
 * order so the panel draws behind it, and registers on the BackKeyManager stack. Closing returns
 * the panel to its old parent and index and destroys the window, whose OnDestroy unregisters it.
 * SaveNewProfile saves a name, then finds the saved slot through the enclosing ProfileWindow and
 * switches to it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class NewProfileWindow : MonoBehaviour, IBackKeyListener
{
    public int profilePositionIndex;

    /// <summary>
    /// Together with blackPanelParent, this lets CloseNewProfileWindow put the panel back exactly
    /// where it was.
    /// </summary>
    int blackPanelSibilingIdx;
    Transform blackPanelParent;

	// Use this for initialization
	void Start () 
	{
        TitleCanvasManager titleWindowManager = GetComponentInParent<TitleCanvasManager>();
        blackPanelParent = titleWindowManager.blackPanel.transform.parent;
        blackPanelSibilingIdx = titleWindowManager.blackPanel.transform.GetSiblingIndex();
        titleWindowManager.blackPanel.transform.SetParent(transform.parent, true);
        titleWindowManager.blackPanel.transform.SetSiblingIndex(transform.GetSiblingIndex());

        GetComponentInParent<BackKeyManager>().windowStack.Add(this);
	}

    public void CloseNewProfileWindow()
    {
        TitleCanvasManager titleWindowManager = GetComponentInParent<TitleCanvasManager>();
        titleWindowManager.blackPanel.transform.SetParent(blackPanelParent, false);
        titleWindowManager.blackPanel.transform.SetSiblingIndex(blackPanelSibilingIdx);
        Destroy(this.gameObject);
    }

    public void SaveNewProfile()
    {
        // SaveProfile already closes this window, but Destroy takes effect at the frame's end, so
        // the GetComponentInParent call below still finds the ProfileWindow.
        SaveProfile();

        ProfileWindow profileWindow = GetComponentInParent<ProfileWindow>();
        int profileIndex = profileWindow.FindProfile(profilePositionIndex);
        // A negative index means the slot was not found; a warning is logged and no switch
        // happens.
        if (profileIndex < 0)
        {
            Debug.LogWarning("Saving new profile failed.");
            return;
        }

        profileWindow.SwitchProfile(profileIndex);
        profileWindow.InitializeNewProfile();
    }

    public void SaveProfile()
    {
        ProfileWindow profileWindow = GetComponentInParent<ProfileWindow>();
        string name = GetComponentInChildren<InputField>().text;

        // Only ASCII letters and digits pass. An empty name or any other character falls back to
        // "player" plus the slot, e.g. "player2" for slot 2.
        Regex regex = new Regex("^[a-zA-Z0-9]*$");
        if (name == string.Empty || !regex.IsMatch(name))
        {
            name = "player" + profilePositionIndex;
        }

        profileWindow.SaveProfile(profilePositionIndex, name);
        CloseNewProfileWindow();
    }

    public void TryDeleteProfile()
    {
        ProfileWindow profileWindow = GetComponentInParent<ProfileWindow>();
        profileWindow.TryDeleteProfile(profilePositionIndex);
        CloseNewProfileWindow();
    }

    public void OnBackKeyPressed()
    {
        // The back key closes the window only when at least one profile exists, so a first profile
        // can't be skipped this way.
        if (Singleton<GameLogic>.Instance.profileManager.GetNumProfiles() > 0)
            CloseNewProfileWindow();
    }

    void OnDestroy()
    {
        GetComponentInParent<BackKeyManager>().windowStack.Remove(this);
    }
}
