using UnityEngine;

/// <summary>
/// A table (tag Table) that an enemy reaching it takes: the enemy stays there, at the table, and is
/// no longer one the waves wait for (untagged).
/// </summary>
public class TableTaken : MonoBehaviour
{
    public bool isTaken;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != Tags.Enemy.ToString())
            return;
        EnemyDamage ed = col.GetComponent<EnemyDamage>();
        if (ed == null)
            return;

        isTaken = true;
        ed.atTable = true;
        col.GetComponent<EnemyMove>().canMove = false;
        col.tag = Tags.Untagged.ToString();
    }
}
