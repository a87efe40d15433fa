/*
 * When the window starts, it fills a pre-built list of rows from the current achievement database.
 * Each row is styled as completed or not according to its profile flag. The window registers
 * itself on the parent BackKeyManager stack, and the back key closes it through
 * TitleCanvasManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsWindow : OptionWindow 
{

    public Sprite entryBackCompleted;
    public Sprite entryBackEmpty;
    public Sprite entryTick;

    public Color entryDescCompleted;
    public Color entryDescEmpty;

    public Color entryNameCompleted;
    public Color entryNameEmpty;

    public Transform cellParent;

	// Use this for initialization
	void Start () 
	{
        GetComponentInParent<BackKeyManager>().windowStack.Add(this);
        PopulateAchievementWindow();
	}

    void PopulateAchievementWindow()
    {
        var ad = Singleton<GameLogic>.Instance.CurrentAchievementDatabase;

        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
        TextManager tm = Singleton<GameLogic>.Instance.textManager;

        for (int i = 0; i< ad.achievements.Length; i++)
        {
            Achievement achievement = ad.achievements[i];

            bool isCompleted = pm.GetBool(achievement.profileToken);

            // Rows are matched by index, so cellParent needs at least as many children as there
            // are achievements.
            AchievementEntry entry = cellParent.GetChild(i).GetComponent<AchievementEntry>();

            entry.achievementName.text = tm.GetString(achievement.nameToken);
            entry.achievementDescription.text = tm.GetString(achievement.descToken);
            entry.achievementImage.sprite = isCompleted ? achievement.imgYes : achievement.imgNo;

            entry.achievementName.color = isCompleted ? entryNameCompleted : entryNameEmpty;
            entry.achievementDescription.color = isCompleted ? entryDescCompleted : entryDescEmpty;
            entry.achievementBackground.sprite = isCompleted ? entryBackCompleted : entryBackEmpty;

            // Incomplete rows lose their text outlines and shadows, while completed rows keep the
            // prefab's effects. Outline derives from Shadow, so the second search also finds
            // outlines.
            if (!isCompleted)
            {
                Outline[] outlines = entry.GetComponentsInChildren<Outline>();
                foreach (Outline o in outlines)
                {
                    o.enabled = false;
                }

                Shadow[] shadows = entry.GetComponentsInChildren<Shadow>();
                foreach (Shadow s in shadows)
                {
                    s.enabled = false;
                }
            }
        }
    }

    public override void OnBackKeyPressed()
    {
        GetComponentInParent<TitleCanvasManager>().CloseWindow();

    }
}
