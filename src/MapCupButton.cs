/*
 * Forwards a click on the cup to the parent MapLevelButton and ignores it while the MapManager
 * still has reveal animations pending.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapCupButton : MonoBehaviour, IPointerClickHandler {
    private MapManager mapManager;

    void Start()
    {
        mapManager = GetComponentInParent<MapManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (mapManager.IsAnimating) return;

        GetComponentInParent<MapLevelButton>().OnButtonClicked();
    }
}
