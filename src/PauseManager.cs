/*
 * Keeps a paused flag and applies it by sending Pause or Resume through SendMessage to every
 * active GameObject that has a Pausable component. Because Pausable counts calls, each
 * SetPause(true) adds one pause level to every such object.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour, ILevelManager
{
    bool paused;

    public bool IsPaused
    {
        get
        {
            return paused;
        }
    }

    public void OnInitLevel(int level)
    {
        paused = false;
    }

    public void OnStartLevel()
    {
    }

    void PauseObjects(GameObject[] objects)
    {
        foreach (GameObject toPause in objects)
        {
            // GetComponent<Pausable> also matches subclasses such as PauseObject. SendMessage then
            // calls the method on every component of that object that has it.
            if (toPause.GetComponent<Pausable>())
                toPause.SendMessage("Pause");
        }

        paused = true;
    }

    void ResumeObjects(GameObject[] objects)
    {
        foreach (GameObject toPause in objects)
        {
            if (toPause.GetComponent<Pausable>())
                toPause.SendMessage("Resume");
        }

        paused = false;
    }

    /// <summary>
    /// Scans all active objects on every call, so objects created after a pause are not paused
    /// until the next call.
    /// </summary>
    public void SetPause(bool value)
    {
        GameObject[] objects = FindObjectsOfType<GameObject>();

        if (!value)
        {
            ResumeObjects(objects);
        }
        else
        {
            PauseObjects(objects);
        }
    }

    public void TogglePause()
    {
        SetPause(!paused);
    }
}
