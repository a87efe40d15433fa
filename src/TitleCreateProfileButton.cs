/*
 * Labels one profile slot, chosen by profileIndex, on the profile window. If a profile sits at
 * that position, the slot shows its name and gets an edit button; otherwise it reads "Create new
 * profile" and the edit button is removed. It refreshes at start and whenever the profile manager
 * raises its renamed or deleted events, and it unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleCreateProfileButton : MonoBehaviour
{
    public int profileIndex;

    private Text text;
    private ProfileWindow pw;

    private GameObject editButtonInstance;

    // Use this for initialization
    void Start()
    {
        pw = GetComponentInParent < ProfileWindow >();
        UpdateProfile();

        ProfileManager pm = Singleton < GameLogic >.Instance.profileManager;
        pm.profileRenamedEvent += UpdateProfile;
        pm.profileDeletedEvent += UpdateProfile;
    }

    void UpdateProfile()
    {
        text = GetComponentInChildren < Text >();
        ProfileManager pm = Singleton < GameLogic >.Instance.profileManager;
        ObscuredInt amount = pm.GetNumProfiles();
        // Profiles are scanned by list index and matched by position index. For example, if
        // profile 1 sits at position 2, the slot with profileIndex 2 shows profile 1's name.
        for (int i = 0; i < (int)amount; ++i)
        {
            if (profileIndex == (int)pm.GetProfilePositionIndex(pm.GetProfileToken((ObscuredInt)i)))
            {
                text.text = pm.GetProfileName((ObscuredInt)i);

                // The edit button is created only once per slot and parented to it, keeping the
                // prefab's local layout.
                if (editButtonInstance == null)
                {
                    editButtonInstance = Instantiate(pw.editButtonPrefab);
                    editButtonInstance.transform.SetParent(transform, false);
                }

                return;
            }
        }

        text.text = "Create new profile";

        if (editButtonInstance != null)
        {
            Destroy(editButtonInstance);
        }
    }

    private void OnDestroy()
    {
        // The GameLogic singleton can be gone by the time this runs, and then there is nothing to
        // unsubscribe from.
        if (Singleton < GameLogic >.Instance != null)
        {
            ProfileManager pm = Singleton < GameLogic >.Instance.profileManager;
            pm.profileRenamedEvent -= UpdateProfile;
            pm.profileDeletedEvent -= UpdateProfile;
        }
    }
}
