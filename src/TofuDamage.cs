using UnityEngine;

/// <summary>
/// The tofu thrower does not hit a tower itself: it stops in front of it and, every cooldown,
/// plays Attack; the clip's Attack event throws a tofu projectile at the tower.
/// </summary>
public class TofuDamage : EnemyDamage
{
    public GameObject projectilePrefab;

    GameObject target;

    protected override bool HandleHit(GameObject hitObject)
    {
        movescr.canMove = false;
        if (cd <= 0)
        {
            target = hitObject;
            state_machine.SetTrigger(attack_trg);
            cd = cooldown;
        }
        return true;
    }

    /// <summary>
    /// Animation event at the throw.
    /// </summary>
    public void Attack()
    {
        if (target == null)
            return;

        GameObject go = Instantiate(projectilePrefab, transform.position, Quaternion.identity);
        go.GetComponent<Projectile>().Engage(target, target.transform.position);
    }

    /// <summary>
    /// Animation event at the end of the throw clip; a new throw needs a new Attack trigger.
    /// </summary>
    public void EndClip()
    {
        target = null;
    }
}
