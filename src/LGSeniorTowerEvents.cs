using UnityEngine;

public class LGSeniorTowerEvents : TowerEvents {
    public GameObject shootEffectPrefab;

    /// <summary>
    /// The effect is parented to the tower's parent, so it does not follow this object's own
    /// transform.
    /// </summary>
    void ShootEffect() {
        if(shootEffectPrefab != null) {
            var go = Instantiate<GameObject>(shootEffectPrefab);
            go.transform.SetParent(transform.parent);
        }
    }
}
