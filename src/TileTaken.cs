using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tile of the field: whether a tower (or a trap) holds it, and the relay of taps and drops on
/// it to UIEventManager, with the tile itself as the selection target.
/// </summary>
public class TileTaken : MonoBehaviour, IPointerDownHandler, IDropHandler, ISelectable
{
    public bool isTaken;
    public GameObject tower;
    public int columnIndex;

    public GameObject SelectionTarget
    {
        get { return gameObject; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Singleton<UIEventManager>.Instance.OnPointerDown(this, eventData);
    }

    public void OnDrop(PointerEventData eventData)
    {
        Singleton<UIEventManager>.Instance.OnDrop(this, eventData);
    }
}
