/*
 * Runs the title screen's modal windows. The public Create methods open one kind of window from
 * its prefab, and CloseWindow removes it. Only one window exists at a time, tracked by
 * currentWindowinstance and currentWindowinstanceType, so opening another window first destroys
 * the current one. The shared blackPanel is shown while a window is open; it is moved under
 * windowHolder as the first sibling so it draws behind the window. On start, if the profile
 * manager reports no profiles, the first-profile window opens and is told to create profile 0.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleCanvasManager : MonoBehaviour
{

    /// <summary>
    /// Kind of window currently open. None is the default field value and is also what HideWindow
    /// resets to, so after a close the Create guards let any window open again.
    /// </summary>
    private enum WindowType
    {
        None,
        Option,
        Profile,
        FirstProfile,
        Credits,
        Achievements
    }

    public GameObject optionWindowPrefab;
    public GameObject profileWindowPrefab;
    public GameObject firstProfileWindowPrefab;
    public GameObject creditsWindowPrefab;
    public GameObject achievementsWindowPrefab;

    public GameObject blackPanel;

    public Transform windowHolder;

    private GameObject currentWindowinstance;
    private WindowType currentWindowinstanceType;

    // Use this for initialization
    void Start()
    {
        if (blackPanel != null)
        {
            blackPanel.SetActive(false);
        }

        // With no profiles, the player goes straight into creating slot 0.
        // CreateFirstProfileWindow sets currentWindowinstance synchronously, so GetComponent can
        // run on it right away.
        if (Singleton<GameLogic>.Instance.profileManager.GetNumProfiles() <= 0)
        {
            CreateFirstProfileWindow();
            currentWindowinstance.GetComponent < ProfileWindow >().CreateOrSwitchProfile(0);
        }
    }




    #region Button Presses

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the object lingers until then. Only the
    /// type is reset here, and that reset is what lets the Create guards open a window again.
    /// </summary>
    private void HideWindow(GameObject window)
    {
        Destroy(window);
        currentWindowinstanceType = WindowType.None;
    }

    private void CreateWindow(WindowType wt)
    {
        blackPanel.SetActive(true);

        // HideWindow must run before the switch because it resets the type to None; in the other
        // order, the new type would be overwritten.
        if (currentWindowinstance != null)
        {
            HideWindow(currentWindowinstance);
        }

        GameObject windowPrefabTemp = null;
        switch (wt)
        {
            case (WindowType.Option):
                {
                    windowPrefabTemp = optionWindowPrefab;
                    currentWindowinstanceType = WindowType.Option;
                    break;
                }
            case (WindowType.Profile):
                {
                    windowPrefabTemp = profileWindowPrefab;
                    currentWindowinstanceType = WindowType.Profile;
                    break;
                }
            case (WindowType.FirstProfile):
                {
                    windowPrefabTemp = firstProfileWindowPrefab;
                    currentWindowinstanceType = WindowType.FirstProfile;
                    break;
                }
            case WindowType.Credits:
                {
                    windowPrefabTemp = creditsWindowPrefab;
                    currentWindowinstanceType = WindowType.Credits;
                    break;
                }
            case WindowType.Achievements:
                {
                    windowPrefabTemp = achievementsWindowPrefab;
                    currentWindowinstanceType = WindowType.Achievements;
                    break;
                }
        }

        currentWindowinstance = Instantiate < GameObject >(windowPrefabTemp);
        // Passing false keeps the prefab's local layout values when it is attached to
        // windowHolder.
        currentWindowinstance.transform.SetParent(windowHolder, false);

        // Moving the panel under windowHolder at index 0 places it before the new window in draw
        // order, so it covers the screen behind the window.
        blackPanel.transform.SetParent(windowHolder, false);
        blackPanel.transform.SetAsFirstSibling();
    }

    public void CreateOptionWindow()
    {
        // Asking for the window that is already open does nothing, so a repeated click neither
        // recreates it nor loses its state.
        if (currentWindowinstanceType == WindowType.Option)
        {
            return;
        }
        CreateWindow(WindowType.Option);
    }

    public void CreateProfileWindow()
    {
        if (currentWindowinstanceType == WindowType.Profile)
        {
            return;
        }
        CreateWindow(WindowType.Profile);
    }

    public void CreateFirstProfileWindow()
    {
        if (currentWindowinstanceType == WindowType.FirstProfile)
        {
            return;
        }
        CreateWindow(WindowType.FirstProfile);
    }


    public void CreateCreditsWindow()
    {
        if (currentWindowinstanceType == WindowType.Credits)
        {
            return;
        }
        CreateWindow(WindowType.Credits);
    }

    public void CreateAchievementsWindow()
    {
        if (currentWindowinstanceType == WindowType.Achievements)
        {
            return;
        }
        CreateWindow(WindowType.Achievements);
    }

    public void CloseWindow()
    {
        HideWindow(currentWindowinstance);
        blackPanel.SetActive(false);
    }
    #endregion

    public void Exit()
    {
        Application.Quit();
    }
}
