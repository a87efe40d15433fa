/*
 * Forwards pointer-down and drag events from this area to the CoverDragHandler on the cover, which
 * is cached at Start. Drags are passed on only while the pointer is over this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class BinocularsDragArea : MonoBehaviour, IPointerDownHandler, IDragHandler {
    public GameObject cover;

    IPointerDownHandler ipdh;
    IDragHandler idh;

    void Start() {
        var c = cover.GetComponent<CoverDragHandler>();
        ipdh = c;
        idh = c;
    }

    public void OnDrag(PointerEventData eventData) {
        if (eventData.hovered.Contains(gameObject))
            idh.OnDrag(eventData);
    }

    public void OnPointerDown(PointerEventData eventData) {
        ipdh.OnPointerDown(eventData);
    }
}
