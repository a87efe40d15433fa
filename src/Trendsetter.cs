/*
 * On start, moves the parent up by yOffset and rescales it. Unless this object is named
 * "Character", it also fires BalloonStart and disables the nearest Collider2D going up.
 */
using UnityEngine;

public class Trendsetter : MonoBehaviour
{
    int baloon_trg = Animator.StringToHash("BalloonStart");

    public float yOffset;
    public float scale;
    void Start()
    {
        StateMachine sm = GetComponentInParent<StateMachine>();
        if (name != "Character")
        {
            sm.SetTrigger(baloon_trg);
            this.GetComponentInParent<Collider2D>().enabled = false;
        }

        transform.parent.Translate(0, yOffset, 0);
        // The parent's scale becomes this object's local scale times scale; for example, (1,1,1)
        // and 2 give (2,2,2).
        transform.parent.localScale = transform.localScale * scale;
    }
}
