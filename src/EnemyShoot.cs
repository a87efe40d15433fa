using UnityEngine;

/// <summary>
/// An enemy's gun: the generic loop with the enemy animator's "Shoot" trigger.
/// </summary>
public class EnemyShoot : GenericShoot
{
    readonly int _attack_trg = Animator.StringToHash("Shoot");

    protected override int attack_trg
    {
        get { return _attack_trg; }
    }
}
