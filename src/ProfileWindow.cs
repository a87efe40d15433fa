using UnityEngine;

/// <summary>
/// The profile window: slots by position index, whose buttons call CreateOrSwitchProfile; the
/// new-profile, edit and delete windows open as its children; the back key closes it.
/// </summary>
public class ProfileWindow : MonoBehaviour, IBackKeyListener
{
    public GameObject editButtonPrefab;
    public GameObject newProfileWindowPrefab;
    public GameObject editProfileWindowPrefab;
    public GameObject deleteProfileWindowPrefab;

    void Start()
    {
        GetComponentInParent<BackKeyManager>().windowStack.Add(this);
    }

    void OnDestroy()
    {
        GetComponentInParent<BackKeyManager>().windowStack.Remove(this);
    }

    public void OnBackKeyPressed()
    {
        GetComponentInParent<TitleCanvasManager>().CloseWindow();
    }

    /// <summary>
    /// A free slot opens the new-profile window, an occupied one makes its profile current.
    /// </summary>
    public void CreateOrSwitchProfile(int position)
    {
        int index = FindProfile(position);
        if (index < 0)
            OpenWindow(newProfileWindowPrefab, position);
        else
            SwitchProfile(index);
    }

    public int FindProfile(int position)
    {
        return Singleton<GameLogic>.Instance.profileManager.FindProfile(position);
    }

    public void SwitchProfile(int index)
    {
        Singleton<GameLogic>.Instance.profileManager.SwitchProfile(index);
    }

    public void InitializeNewProfile()
    {
        Singleton<GameLogic>.Instance.profileManager.InitializeNewProfile();
    }

    public void SaveProfile(int position, string name)
    {
        Singleton<GameLogic>.Instance.profileManager.SaveProfile(position, name);
    }

    /// <summary>
    /// Opens the edit window (rename, delete) for the slot.
    /// </summary>
    public void EditProfile(int position)
    {
        OpenWindow(editProfileWindowPrefab, position);
    }

    /// <summary>
    /// Asks first through the delete-confirm window, whose ProfileDeleteButton calls DeleteProfile;
    /// without that prefab it deletes at once.
    /// </summary>
    public void TryDeleteProfile(int position)
    {
        if (deleteProfileWindowPrefab != null)
            OpenWindow(deleteProfileWindowPrefab, position);
        else
            DeleteProfile(position);
    }

    /// <summary>
    /// When the last profile goes, the new-profile window opens for the freed slot, since the game
    /// needs a profile.
    /// </summary>
    public void DeleteProfile(int position)
    {
        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
        pm.DeleteProfile(position);
        if (pm.GetNumProfiles() <= 0)
            CreateOrSwitchProfile(position);
    }

    void OpenWindow(GameObject prefab, int position)
    {
        GameObject window = Instantiate(prefab);
        window.transform.SetParent(transform, false);
        window.GetComponent<NewProfileWindow>().profilePositionIndex = position;
    }
}
