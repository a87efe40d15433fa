using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's progress bar. Each wave with enemies counts as one equal part: a wave after which
/// another has been activated counts in full, any other with its current damage (0..1).
/// Lives in the level scene; GameLogic finds it after each load.
/// </summary>
public class ProgressTool : MonoBehaviour
{
    public Image bar;

    public void UpdateWaveProgress(Wave wave)
    {
        float done = 0f;
        int total = 0;
        bool laterActivated = false;
        Transform waves = wave.transform.parent;
        for (int i = waves.childCount - 1; i >= 0; i--)
        {
            Wave w = waves.GetChild(i).GetComponent<Wave>();
            if (w == null)
                continue;
            if (w.enemyTypes != null && w.enemyTypes.Length > 0)
            {
                total++;
                done += laterActivated ? 1f : w.currentDemage;
            }
            laterActivated |= w.isActivated;
        }
        bar.fillAmount = total > 0 ? done / total : 0f;
    }
}
