/*
 * Drives an options window. While alive it sits on the BackKeyManager stack, and it shows the
 * record or no-record controls from recordManager's availability. It toggles recording and the mic
 * setting. Cursor shape and size are saved in PlayerPrefs, after which the window switches to its
 * PC settings panel and the scene's SetCursor object applies the cursor again.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionWindow : MonoBehaviour, IBackKeyListener
{
    public GameObject withRecord;
    public GameObject noRecord;
    public GameObject PCSettings;
    public GameObject buttonStartRec;
    public GameObject buttonStopRec;
    public Image cursor1;
    public Image cursor2;
    public Sprite cursorBackOn;
    public Sprite cursorBackOff;

    /// <summary>
    /// Virtual so other windows can change what the back key does; by default it closes through
    /// TitleCanvasManager.
    /// </summary>
    public virtual void OnBackKeyPressed()
    {
        GetComponentInParent<TitleCanvasManager>().CloseWindow();
    }

    void UpdateCursor()
    {
        SetPCSettingsWindow();
        // Needs a SetCursor object in the scene; without one, FindObjectOfType returns null and
        // this line throws.
        FindObjectOfType<SetCursor>().UpdateCursor();
    }

    public void SetCursorShape(int shape)
    {
        PlayerPrefs.SetInt("CursorShape", shape);
        UpdateCursor();
    }

    public void SetCursorSize(int size)
    {
        PlayerPrefs.SetInt("CursorSize", size);
        UpdateCursor();
    }

    void SetPCSettingsWindow()
    {
        noRecord.SetActive(false);
        withRecord.SetActive(false);
        PCSettings.SetActive(true);

        // GetInt gives 0 for an unset key, and any value other than 1 or 2 leaves both cursor
        // sprites as they were.
        switch (PlayerPrefs.GetInt("CursorShape"))
        {
            case 1:
                cursor1.sprite = cursorBackOn;
                cursor2.sprite = cursorBackOff;
                break;
            case 2:
                cursor1.sprite = cursorBackOff;
                cursor2.sprite = cursorBackOn;
                break;
        }

        return;
    }

    // Use this for initialization
    void Start()
    {
        GetComponentInParent<BackKeyManager>().windowStack.Add(this);

        // Hides whichever group doesn't apply; the null checks let a window leave either group
        // unassigned.
        if (Singleton<GameLogic>.Instance.recordManager.isAvailable)
        {
            if (noRecord != null)
                noRecord.SetActive(false);
        }
        else
        {
            if (withRecord != null)
                withRecord.SetActive(false);
        }

        // The start and stop buttons always show opposite states, matching whether recording is
        // running now.
        if (buttonStopRec != null)
            buttonStopRec.SetActive(Singleton<GameLogic>.Instance.recordManager.isRecording);

        if (buttonStartRec != null)
            buttonStartRec.SetActive(!Singleton<GameLogic>.Instance.recordManager.isRecording);
    }

    void OnDestroy()
    {
        GetComponentInParent<BackKeyManager>().windowStack.Remove(this);
    }

    /// <summary>
    /// Unlike Start, this uses both buttons without null checks, so both must be assigned.
    /// </summary>
    public void Record(bool start)
    {
        buttonStartRec.SetActive(!start);
        buttonStopRec.SetActive(start);

        if (start)
            Singleton<GameLogic>.Instance.recordManager.StartRecording();
        else
            Singleton<GameLogic>.Instance.recordManager.StopRecording();
    }

    public void SetRecordWithMic(bool b)
    {
        Singleton<GameLogic>.Instance.recordManager.recordWithMic = b;
    }
}
