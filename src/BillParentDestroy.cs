/*
 * Chains destruction up a hierarchy: each instance subscribes to the nearest ancestor instance and
 * raises destroyEvent when destroyed. That ancestor removes itself once it is down to one child,
 * which in turn notifies its own ancestor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BillParentDestroy : MonoBehaviour {
    public event DestroyHandler destroyEvent;
    public delegate void DestroyHandler();

    void Start() {
        // The search starts at the parent, since GetComponentInParent also searches this object.
        var parentBillParentDestroy = transform.parent != null ? transform.parent.GetComponentInParent<BillParentDestroy>() : null;
        if (parentBillParentDestroy != null) {
            destroyEvent += parentBillParentDestroy.OnChildDestroyed;
        }
    }

    public void OnChildDestroyed() {
        if (transform.childCount == 1) {
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        if (destroyEvent != null) {
            destroyEvent();
        }
    }
}
