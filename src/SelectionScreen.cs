using UnityEngine;

/// <summary>
/// Part of the selection screen panel. Each time the panel has slid in (also after the
/// encyclopedia closed over it), the info box shows the first tower still to choose, or else the
/// first power, with its name, description and avatar.
/// </summary>
public class SelectionScreen : MonoBehaviour
{
    public void OnTweenCompleted()
    {
        GameObject[] towers = GameObject.FindGameObjectsWithTag(Tags.TowerSelector.ToString());
        if (towers.Length > 0)
        {
            TowerDescriptor td = towers[0].GetComponent<TowerSelector>().descriptorPrefab;
            Show(towers[0].transform, td.TowerName, td.TowerDescription, td.TowerAvatar);
            return;
        }

        PowerSelector ps = FindObjectOfType<PowerSelector>();
        if (ps != null)
            Show(ps.transform, ps.descriptorPrefab.PowerName, ps.descriptorPrefab.PowerDescription, ps.descriptorPrefab.PowerImage);
    }

    /// <summary>
    /// Same info box the selectors fill when pressed, three levels above the selector.
    /// </summary>
    void Show(Transform selector, string title, string description, GameObject avatar)
    {
        TextManager texts = Singleton<GameLogic>.Instance.textManager;
        selector.parent.parent.parent.GetComponent<TowerSelection>().SetSelection(
            selector.GetComponent<RectTransform>().position, texts.GetString(title), texts.GetString(description), avatar);
    }
}
