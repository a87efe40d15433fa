/*
 * Sets up a spawned enemy avatar on Start and feeds random values to its StateMachine. A parent
 * whose name contains "Sit" gets the Sit trigger after a random 0 to 1 second delay. The avatar is
 * mirrored with a 30% chance, and a parent named with "tire" gets a fixed local position and
 * scale. RandomizeIndex writes a random animation index.
 */
using UnityEngine;

//EnemyAvatar has duties of setting relevant states to the animator from gameplay logic to avoid coupling

public class EnemyAvatar : MonoBehaviour {

    public bool hasShooting;
    public bool hasSpecial;

    StateMachine sm;
    readonly int triggerSit = Animator.StringToHash("Sit");
    readonly int intIndex = Animator.StringToHash("RandomIndex");

    // Use this for initialization
    void Start () {
        sm = GetComponent<StateMachine>();
        if(transform.parent.gameObject.name.Contains("Sit")) {
            // Invoke calls by name, so the method must stay named Sit.
            Invoke("Sit",Random.Range(0, 1.0f));
        }

        float flipRand = Random.Range(0f, 1f);
        // Values from 0.7 to 1 flip the avatar, about a 30% chance, by negating the x scale.
        if(flipRand >= 0.7f) {
            Vector3 locScale = transform.localScale;
            locScale.x *= -1;
            transform.localScale = locScale;
        }

        if(transform.parent.gameObject.name.Contains("tire")) {
            Vector3 pos = transform.localPosition;
            pos.x = 0.029f;
            pos.y = -1.038f;
            pos.z = -0.12f;
            transform.localPosition = pos;

            Vector3 scale = transform.localScale;
            scale.x = 0.9f;
            scale.y = 0.9f;
            transform.localScale = scale;
        }
    }

    public void Sit() {
        sm.SetTrigger(triggerSit);
    }

    /// <summary>
    /// rand lies in [0,6). Above 4 (one third of rolls), it gives 6 for special without shooting
    /// and 4 for neither. Any avatar with shooting falls through to 3 because rand is also above 3,
    /// so 4.5 with shooting yields 3. Below that, each unit band maps to 2, 1 or 0.
    /// </summary>
    public void RandomizeIndex() {
        float rand = Random.Range(0f, 6f);
        if(rand > 4 && hasSpecial && !hasShooting)
            sm.SetInteger(intIndex, 6);
        else if(rand > 4 && !hasSpecial && !hasShooting)
            sm.SetInteger(intIndex, 4);
        else if(rand > 3)
            sm.SetInteger(intIndex, 3);
        else if(rand > 2)
            sm.SetInteger(intIndex, 2);
        else if(rand > 1)
            sm.SetInteger(intIndex, 1);
        else
            sm.SetInteger(intIndex, 0);
    }
}
