/*
 * Relays UI pointer-down and drop calls to subscribers through two events. On pointer down it also
 * records the caller's selection target when the caller implements ISelectable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class UIEventManager : Singleton<UIEventManager> {
    public delegate void UIEventHandler(object caller, PointerEventData eventData);
    public event UIEventHandler pointerDownEvent;
    public event UIEventHandler dropEvent;
    public  GameObject Selected
    {
        get; set;
    }
    public GameObject draggedObject;

    public void OnPointerDown(object caller, PointerEventData eventData)
    {
        if (pointerDownEvent != null)
            pointerDownEvent(caller,eventData);
        // Subscribers run before this update, so they still see the previous Selected. A caller
        // that is not ISelectable leaves Selected unchanged.
        if(caller is ISelectable)
        {
            ISelectable s = caller as ISelectable;
            Selected = s.SelectionTarget;
        }
    }


    public void OnDrop(object caller, PointerEventData eventData)
    {
        if(dropEvent != null)
        {
            dropEvent(caller, eventData);
        }
    }
}
