using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's progress bar. Each wave with enemies counts as one equal part: a wave that was
/// activated counts in full, the wave being reported counts with its current damage (0..1).
/// Lives in the level scene; GameLogic finds it after each load.
/// </summary>
public class ProgressTool : MonoBehaviour
{
    public Image bar;

    public void UpdateWaveProgress(Wave wave)
    {
        float done = 0f;
        int total = 0;
        foreach (Transform t in wave.transform.parent)
        {
            Wave w = t.GetComponent<Wave>();
            if (w == null || w.enemyTypes == null || w.enemyTypes.Length == 0)
                continue;
            total++;
            done += w == wave ? w.currentDemage : (w.isActivated ? 1f : 0f);
        }
        bar.fillAmount = total > 0 ? done / total : 0f;
    }
}
