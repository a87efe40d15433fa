/*
 * A 2D physics raycaster that, while a key is held outside pause, collects any Collectable under
 * the pointer before normal raycasting. It also lends out a single priority token. While a caller
 * holds it, hits on the token's mask are returned first, and the normal mask is tried only if
 * those miss. When nothing is hit on a fresh press, UIEventManager still receives the pointer
 * down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One instance lives in each raycaster, and its mask picks the layers tried first.
/// </summary>
public sealed class PriorityToken
{
    public LayerMask mask;
}

public class Custom2DRaycaster : Physics2DRaycaster
{
    public LayerMask collectableLayers;

    public delegate void EventHandler(object caller, PointerEventData eventData);

    public event EventHandler collectableEvent;

    private object priorityHolder = null;

    PriorityToken priorityToken = new PriorityToken();

    public PriorityToken TakePriority(object caller)
    {
        // Only one caller holds priority at a time. Others get null until the holder calls
        // ReturnPriority.
        if (priorityHolder == null)
        {
            priorityHolder = caller;
            return priorityToken;
        }
        return null;
    }

    public void ReturnPriority(object caller)
    {
        if (caller == priorityHolder)
        {
            priorityHolder = null;
        }
    }

    public object GetCurrentPriorityHolder()
    {
        return priorityHolder;
    }

    public LayerMask GetCurrentPriority()
    {
        return priorityToken.mask;
    }

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
	
		if(Input.anyKey && ! Singleton<GameLogic>.Instance.pauseManager.IsPaused)
		{
			RaycastHit2D[] itHit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(eventData.position), Vector2.zero, 0f, collectableLayers);
			foreach (RaycastHit2D hit in itHit)
			{
				if (hit.collider != null)
				{
					Collectable col = hit.transform.GetComponent<Collectable>();

					if(col != null)
					{
						col.UIHandler();
					}
					
					if (collectableEvent != null)
						collectableEvent(this, eventData);
				}
			}
		}

        if (priorityHolder == null)
        {
            base.Raycast(eventData, resultAppendList);

            if (resultAppendList.Count == 0 && Input.anyKeyDown)
                Singleton<UIEventManager>.Instance.OnPointerDown(null, eventData);
            return;
        }

        // eventMask is swapped only for this pass and then restored, so the fallback raycast uses
        // the normal mask.
        LayerMask backup = eventMask;
        eventMask = priorityToken.mask;
        var tempList = new List<RaycastResult>();
        base.Raycast(eventData, tempList);
        eventMask = backup;
        if (tempList.Count > 0)
        {
            resultAppendList.AddRange(tempList);
            return;
        }

        base.Raycast(eventData, resultAppendList);

        if (resultAppendList.Count == 0 && Input.anyKeyDown)
            Singleton<UIEventManager>.Instance.OnPointerDown(null, eventData);
    }
}
