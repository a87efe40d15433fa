/*
 * Sets the truck animator's Index to 3 when the bumper touches a tower, a table or a boss enemy. A
 * boss also loses 50 health and gets its hit reaction. Enemies without BossLogic and all other
 * tags are ignored.
 */
using UnityEngine;

public class TruckBumper : MonoBehaviour
{
    int index = Animator.StringToHash("Index");
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == Tags.Tower.ToString() || col.tag == Tags.Table.ToString())
        {
            Animator anim = transform.parent.GetComponentInChildren<Animator>();
            anim.SetInteger(index, 3);
        }
        else if (col.tag == Tags.Enemy.ToString())
        {
            BossLogic boss = col.GetComponent<BossLogic>();
            if (boss != null)
            {
                Animator anim = transform.parent.GetComponentInChildren<Animator>();
                anim.SetInteger(index, 3);

                Health colHealth = col.GetComponent<Health>();
                colHealth.ConsumeHealth(50);
                colHealth.OnHit();
            }
        }
    }
}
