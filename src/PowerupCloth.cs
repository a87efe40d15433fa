/*
 * Silences a tower for the powerup's duration. It disables the tower's TowerShoot components, lays
 * a randomly tilted cloth over it and grays its renderers. OnStart records exactly what it changed
 * so that OnStop can undo only that. OnStop then destroys the cloth and asks the powerup manager
 * to destroy this powerup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerupCloth : PowerupWithDuration {
    public Shader grayShader;
    public GameObject clothPrefab;

    private List<TowerShoot> towerGuns = new List<TowerShoot>();
    private GameObject cloth;

    public float minAngle;
    public float maxAngle;

    private Dictionary<Renderer, Shader> materials;

    protected override void OnStart() {
        // Only guns that were enabled are recorded, so OnStop does not switch on guns that were
        // already off.
        foreach (var tg in target.GetComponentsInChildren<TowerShoot>()) {
            if (tg.enabled) {
                tg.enabled = false;
                towerGuns.Add(tg);
            }
        }

        float angle = Random.Range(minAngle, maxAngle);

        cloth = GameObject.Instantiate(clothPrefab);
        cloth.transform.Translate(0, 0, 1);
        cloth.transform.Rotate(Vector3.forward, angle);
        // With worldPositionStays false, the translation and tilt applied above become the cloth's
        // local pose relative to the target.
        cloth.transform.SetParent(target.transform, false);

        var rs = target.GetComponentsInChildren<Renderer>();
        materials = new Dictionary<Renderer, Shader>();
        foreach (var r in rs) {
            materials[r] = r.material.shader;
            r.material.shader = grayShader;
        }  
    }

    protected override void OnStop() {
        foreach (var tg in this.towerGuns) {
            tg.enabled = true;
        }

        foreach (var md in materials) {
            md.Key.material.shader = md.Value;
        }
        
        GameObject.Destroy(cloth);

        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }

    public override bool Engage(GameObject go, Vector3 targetPos) {
        var tss = go.GetComponent<TowerSpecial>();
        // The cloth needs a TowerSpecial whose special is not active. Otherwise this powerup object
        // is destroyed and it fails without calling base.Engage and without raising the engaged
        // event, so no money is taken.
        if (tss == null || tss.SpecialActivated) {
            Destroy(gameObject);
            return false;
        }

        var succeeded = base.Engage(go, targetPos);
        RaiseEngagedEvent(succeeded);
        return succeeded;
    }
}
