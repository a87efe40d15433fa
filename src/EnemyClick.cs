/*
 * Forwards pointer-down and drop events on an enemy to the UIEventManager singleton, which
 * subscribes in Start. SelectionTarget hands the parent object out as the selectable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnemyClick : MonoBehaviour, IPointerDownHandler, IDropHandler, ISelectable {

    public event UIEventManager.UIEventHandler enemyClickEvent;
    public event UIEventManager.UIEventHandler enemyDropEvent;

    // Use this for initialization
    void Start () {
        enemyClickEvent += Singleton<UIEventManager>.Instance.OnPointerDown;
        enemyDropEvent += Singleton<UIEventManager>.Instance.OnDrop;
    }
	
    public virtual void OnPointerDown(PointerEventData eventData) {
        // Handlers are added in Start, so the events have subscribers only after Start has run.
        enemyClickEvent(this, eventData);
    }

    public virtual GameObject SelectionTarget
    {
        get { return transform.parent.gameObject; }
    }

    public void OnDrop(PointerEventData eventData)
    {
        enemyDropEvent(this, eventData);
    }
}
