/*
 * Freezes a tower into a shrunken gray photo for the powerup's duration and then animates it back,
 * using DOTween. OnStart pauses every Pausable in the target, disables its 2D colliders and locks
 * its overlay. It also saves each renderer's shader before graying it, and tweens the scale down
 * while the photo and border rotate by a random angle. OnStop reverses the tweens. Only when the
 * scale tween completes does OnDestroyComplete restore the colliders, pausables, shaders and
 * overlay, destroy the photo and border, and release the powerup.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class PowerupFreezeTower : PowerupWithDuration {
    public Shader grayShader;

    public GameObject photoPrefab;
    public GameObject borderPrefab;
    private GameObject photo;
    private GameObject border;

    public float minAngle;
    public float maxAngle;

    private Pausable[] pausables;
    private Dictionary<Renderer, Shader> materials;

    private float angle;

    protected override void OnStart() {
        pausables = target.GetComponentsInChildren<Pausable>();
        foreach (var p in pausables) {
            p.Pause();
        }

        var cs = target.GetComponentsInChildren<Collider2D>();
        foreach (var c in cs) {
            c.enabled = false;
        }

        var overlay = target.GetComponent<ShaderOverlayAnim>();
        if (overlay != null) {
            overlay.LockOverlay(true);
        }

        // The angle is stored so that OnStop can rotate back by exactly minus angle; with
        // LocalAxisAdd the two rotations cancel out.
        angle = UnityEngine.Random.Range(minAngle, maxAngle);

        photo = GameObject.Instantiate(photoPrefab);
        photo.transform.Translate(0, 0.05f, 1);
        photo.transform.SetParent(target.transform, false);

        border = GameObject.Instantiate(borderPrefab);
        border.transform.Translate(0, 0, -1);
        border.transform.SetParent(target.transform, false);

        var rs = target.GetComponentsInChildren<Renderer>();
        materials = new Dictionary<Renderer, Shader>();
        foreach (var r in rs) {
            materials[r] = r.material.shader;
            r.material.shader = grayShader;
        }

        target.transform.DOScale(0.5f, 0.5f);
        photo.transform.DORotate(new Vector3(0, 0, this.angle), 0.5f, RotateMode.LocalAxisAdd);
        border.transform.DORotate(new Vector3(0, 0, this.angle), 0.5f, RotateMode.LocalAxisAdd);
    }

    protected override void OnStop() {
        var t = target.transform.DOScale(1f, 0.5f);
        photo.transform.DORotate(new Vector3(0, 0, -this.angle), 0.5f, RotateMode.LocalAxisAdd);
        border.transform.DORotate(new Vector3(0, 0, -this.angle), 0.5f, RotateMode.LocalAxisAdd);
        t.OnComplete(OnDestroyComplete);
    }

    void OnDestroyComplete() {
        var cs = target.GetComponentsInChildren<Collider2D>();
        foreach (var c in cs) {
            c.enabled = true;
        }

        foreach (var p in pausables) {
            p.Resume();
        }
        foreach (var md in materials) {
            // A renderer destroyed while frozen compares equal to null in Unity, so it is skipped
            // instead of being written to.
            if (md.Key != null) {
                md.Key.material.shader = md.Value;
            }
        }

        var overlay = target.GetComponent<ShaderOverlayAnim>();
        if (overlay != null) {
            overlay.LockOverlay(false);
        }

        Destroy(photo);
        Destroy(border);
        
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }

    public override bool Engage(GameObject go, Vector3 targetPos) {
        var tss = go.GetComponent<TowerSpecial>();
        // A target without a TowerSpecial is still accepted. Only an active special rejects it,
        // which destroys this powerup without raising the engaged event.
        if (tss != null && tss.SpecialActivated) {
            Destroy(gameObject);
            return false;
        }

        var succeeded = base.Engage(go, targetPos);
        RaiseEngagedEvent(succeeded);
        return succeeded;
    }
}
