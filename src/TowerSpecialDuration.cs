/*
 * Timed special: Engage starts it with cd set to duration. Update counts cd down on unpaused
 * frames and calls OnStop when it runs out. Starting makes the tower invincible and hides the
 * normal weapon. Stopping hides the special weapon.
 */
using UnityEngine;

public class TowerSpecialDuration : TowerSpecial
{
    protected float cd;
    public float duration;

    bool engaged;

    void Update()
    {
        if (paused) return;

        if (!engaged) return;
        
        // With duration 5, cd reaches 0 or below after about 5 unpaused seconds. OnStop then
        // clears engaged, so it runs only once.
        if (cd > 0) cd -= Time.deltaTime;
        else OnStop();
    }

    protected override void OnStart()
    {
        // Invincibility is switched on here and not switched off in this class.
        GetComponent<TowerHealth>().isInvincible = true;

        GameObject normObj = GetComponent<TowerTile>().WeaponNormal;
        normObj.SetActive(false);
        
        base.OnStart();

        engaged = true;
    }

    protected override void OnStop()
    {
        GameObject special = GetComponent<TowerTile>().WeaponSpecial;
        special.SetActive(false);
        
        base.OnStop();

        engaged = false;
    }

    public override void Engage() // should be in an interface
    {
        // OnStart runs before cd is set, which works because cd is read only in Update.
        OnStart();
        cd = duration;
    }
}
