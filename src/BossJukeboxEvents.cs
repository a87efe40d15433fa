/*
 * Receives animation events for the jukebox boss model, whose parent holds BossLogic and a
 * KillCollider child. The events play sounds, shake the camera, fire the boss's shoot and fall
 * components, slow its movement for the rest of a slide, swap materials and spawn tanker enemies.
 * Tankers spawn around the boss's closest tile and join the active BossWave. In the outro, fixed
 * prefabs appear instead at the points held in OutroBoss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Spawn points and prefabs used by the three tanker events when the model plays the outro.
/// </summary>
[System.Serializable]
public class OutroBoss {
    public Transform tanker1;
    public Transform tanker2;
    public Transform tanker3;

    public GameObject tanker1Prefab;
    public GameObject tanker2Prefab;
    public GameObject tanker3Prefab;
}


public class BossJukeboxEvents : MonoBehaviour
{
    public EnemyTypes enemyType;
    public Material swapMaterial;

    public bool isOutro;
    public OutroBoss outro;

    public void ShakeCamera()
    {
        Singleton<GameLogic>.Instance.cameraManager.ShakeCamera();
    }

    public void PlaySound(GameObject s) {
        if(s != null) {
            Instantiate(s);
        }
    }

    /// <summary>
    /// QQ plays on this object's AudioSource and QQ2 on its first child's; both need that component
    /// present.
    /// </summary>
    public void QQ(AudioClip sound) {

        GetComponent<AudioSource>().PlayOneShot(sound);       
    }
    public void QQ2(AudioClip sound) {

        transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(sound);
    }

    public void EndIdle() {
    }


    public void ThrowApple()
    {
        transform.parent.GetComponentInChildren<BossJukeboxThrow>().ThrowApple();
    }

    public void SlideLeft()
    {
        var animator = GetComponent<Animator>();
        var state = animator.GetCurrentAnimatorStateInfo(0);
        // Seconds left in the current state on layer 0: a 2 s clip at normalized time 0.25 leaves
        // 1.5 s, so the boss slows for the rest of the slide.
        var timeLeft = (state.length) * (1.0f - state.normalizedTime);
        GetComponentInParent<EnemyBossMove>().SlowDown(timeLeft);
    }

    public void SlideRight()
    {
        var animator = GetComponent<Animator>();
        var state = animator.GetCurrentAnimatorStateInfo(0);
        var timeLeft = (state.length) * (1.0f - state.normalizedTime);
        GetComponentInParent<EnemyBossMove>().SlowDown(timeLeft);
    }

    public void ShootVinyl()
    {
        var logic = transform.parent.GetComponent<BossLogic>();
        logic.CurrentShootComponent.OnShoot();
    }

    public void SlideVertical()
    {
        var animator = GetComponent<Animator>();
        var state = animator.GetCurrentAnimatorStateInfo(0);
        var timeLeft = (state.length) * (1.0f - state.normalizedTime);
        GetComponentInParent<EnemyBossMove>().SlowDown(timeLeft);
    }

    public void FallColliderOn()
    {
    }

    public void FallColliderOff()
    {
    }

    public void KillColliderOn()
    {
        transform.parent.Find("KillCollider").GetComponent<Collider2D>().enabled = true;
    }

    public void KillColliderOff()
    {
        transform.parent.Find("KillCollider").GetComponent<Collider2D>().enabled = false;
    }

    public void GroundHit()
    {
        // Without a BossLogic in the parent chain, the ground hit does nothing.
        var parentBossLogic = GetComponentInParent<BossLogic>();
        if (parentBossLogic != null)
        {
            parentBossLogic.FallComponent.ResetShootCount();
            parentBossLogic.FallComponent.OnShoot();
        }
    }

    public void MaterialSwap() {
        // Every renderer in this model and its children takes swapMaterial.
        var renderers = GetComponentsInChildren<Renderer>();
        foreach (var item in renderers) {

            item.material = swapMaterial;
        }
    }

    public void Tanker1() {

        if (isOutro) {
            // In the outro, the tanker joins no wave and only appears at the OutroBoss point.
            Instantiate(outro.tanker2Prefab, outro.tanker1.position, Quaternion.identity);
            return;
        }
        EnemyBossMove ebm = GetComponentInParent<EnemyBossMove>();
        Transform closestTile = ebm.GetClosestTile();
        // Local tile coordinates are rounded to grid indices. GetTile takes y first, then x, so x
        // minus one places the tanker one tile left of the boss's closest tile.
        var closestTileX = Mathf.RoundToInt(closestTile.localPosition.x);
        var closestTileY = Mathf.RoundToInt(closestTile.localPosition.y);
        var tile = Singleton<GameLogic>.Instance.tileManager.GetTile(closestTileY, closestTileX - 1);
        // The prefab comes from the current enemy database, indexed by the integer value of
        // enemyType.
        GameObject prefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase.database.database[(int)enemyType];
        GameObject go = Instantiate(prefab, tile.position, Quaternion.identity);
        // Only a BossWave tracks the spawned tanker; in any other wave it stays untracked.
        var bossWave = Singleton<GameLogic>.Instance.waveManager.ActiveWave as BossWave;
        if (bossWave != null) {
            bossWave.AddToWave(go, prefab);
        }
    }
    public void Tanker2() {
        if (isOutro) {
            Instantiate(outro.tanker1Prefab, outro.tanker2.position, Quaternion.identity);
            return;
        }
        EnemyBossMove ebm = GetComponentInParent<EnemyBossMove>();
        Transform closestTile = ebm.GetClosestTile();
        GameObject prefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase.database.database[(int)enemyType];
        // This tanker spawns on the closest tile itself.
        GameObject go = Instantiate(prefab, closestTile.position, Quaternion.identity);
        var bossWave = Singleton<GameLogic>.Instance.waveManager.ActiveWave as BossWave;

        if (bossWave != null) {
            bossWave.AddToWave(go, prefab);
        }
    }

    public void Tanker3() {
        if (isOutro) {
            Instantiate(outro.tanker3Prefab, outro.tanker3.position, Quaternion.identity);
            return;
        }

        EnemyBossMove ebm = GetComponentInParent<EnemyBossMove>();
        Transform closestTile = ebm.GetClosestTile();
        // One tile width to the right of the closest tile, in world space rather than through tile
        // indices.
        var tile = closestTile.position + Vector3.right * Singleton<GameLogic>.Instance.tileManager.GetTileSize().x;
        GameObject prefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase.database.database[(int)enemyType];
        GameObject go = Instantiate(prefab, tile, Quaternion.identity);
       
        var bossWave = Singleton<GameLogic>.Instance.waveManager.ActiveWave as BossWave;

        if (bossWave != null) {
            bossWave.AddToWave(go, prefab);
        }
    }



    public void EnableFlashing()
    {
        // The outro model never starts flashing.
        if(isOutro) {
            return;
        }
        GetComponentInParent<Flashing>().enabled = true;
    }

    GameObject runRightDestination;

    public void RunRight()
    {
        Debug.Log("RunRight");
        // A new GameObject is made on every call to serve as the destination, 100 units to the
        // right of the parent; it goes with this model (OnDestroy).
        var newGo = new GameObject();
        runRightDestination = newGo;
        newGo.transform.position = transform.parent.position;
        newGo.transform.position += Vector3.right * 100.0f;
        transform.parent.GetComponent<BossLogic>().moveComponent.SetDestination(newGo.transform, false);
    }

    void OnDestroy()
    {
        // Removes the last destination made by RunRight together with this model.
        if (runRightDestination != null)
            Destroy(runRightDestination);
    }
}
