using UnityEngine;

//This prefab spawns the enemy avatar prefab and can make it sit

public class EnemyAvatarSpawn : MonoBehaviour {

    public GameObject prefab;

    public bool isSitting;
    // Use this for initialization
    void Start () {
        // The hash is computed the same way as EnemyAvatar's "Sit" trigger, so both hit the same
        // animator parameter.
        int t = Animator.StringToHash("Sit");
        GameObject avatar = Instantiate(prefab);
        // false keeps the prefab's local transform rather than its world position.
        avatar.transform.SetParent(transform,false);

        StateMachine sm = avatar.GetComponent<StateMachine>();
        if(isSitting)
            sm.SetTrigger(t);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
