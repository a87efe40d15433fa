/*
 * Damages the target's Health each time dcd runs out in ProtectedUpdate and then resets dcd to
 * damageCooldown. It also shows a hot overlay for the duration, with an optional attached effect.
 */
using UnityEngine;

public class PowerupHot : PowerupWithDuration {
    
    public int damage;
    public GameObject attachPrefab;
    private GameObject attachPrefabInstance;

    public float damageCooldown;
    private float dcd;

    private Health eh;

    protected override void ProtectedUpdate() {
        if(dcd > 0) {
            dcd -= Time.deltaTime;
        } else {
            eh.ConsumeHealth(damage);
            eh.OnHit();
            dcd = damageCooldown;
        }
    }

    protected override void OnStart() {
        if(attachPrefab != null) {
            attachPrefabInstance = GameObject.Instantiate(attachPrefab);
            attachPrefabInstance.transform.SetParent(target.transform, false);
        }
        
        this.eh = this.target.GetComponent<Health>();
        this.target.GetComponent<ShaderOverlayAnim>().OnHot(duration);
        // Starting dcd at the full cooldown delays the first hit. For example, with damageCooldown
        // 1 the first damage lands after about one second, not on the first tick.
        this.dcd = this.damageCooldown;
    }

    protected override void OnStop() {
        GameObject.Destroy(gameObject);
        if(attachPrefabInstance != null) {
            Destroy(attachPrefabInstance);
        }
    }
}
