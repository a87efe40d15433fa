using UnityEngine;

/// <summary>
/// Puts a hipster's detachable items on at start and drops each one once health falls below its
/// threshold. The animator bool HasDetachment says whether any item is still on.
/// </summary>
public class RigAssembler : MonoBehaviour
{
    public RigEntry[] rig;

    GameObject[] attached;
    Health health;
    StateMachine sm;
    readonly int hasDetachment_bool = Animator.StringToHash("HasDetachment");

    void Start()
    {
        health = GetComponent<Health>();
        sm = GetComponent<StateMachine>();
        attached = new GameObject[rig.Length];
        for (int i = 0; i < rig.Length; i++)
        {
            attached[i] = Instantiate(rig[i].Attachment);
            attached[i].transform.SetParent(transform, false);
            attached[i].transform.localPosition = rig[i].Offset;
        }
        sm.SetBool(hasDetachment_bool, rig.Length > 0);
    }

    void Update()
    {
        bool dropped = false;
        bool anyLeft = false;
        for (int i = 0; i < attached.Length; i++)
        {
            if (attached[i] == null)
                continue;

            if (health.CurrentHealth < rig[i].HealthTreshold)
            {
                // The attachment plays its own fall animation before it goes.
                RigAttachment ra = attached[i].GetComponent<RigAttachment>();
                if (ra != null)
                    ra.DestroyAttachment();
                else
                    Destroy(attached[i]);
                attached[i] = null;
                dropped = true;
            }
            else
            {
                anyLeft = true;
            }
        }

        if (dropped)
            sm.SetBool(hasDetachment_bool, anyLeft);
    }
}
