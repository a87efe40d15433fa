/*
 * On start, shows or hides the hint animation and image for every PowerHint whose parent power
 * slot holds powerupType. It then removes this component but keeps its game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateSlotHint : MonoBehaviour
{
    public bool activate;
    public PowerupTypes powerupType;
    // Use this for initialization
    void Start()
    {

        GameObject[] hints = Helpers.FindGameObjectsWithTag(Tags.PowerHint);

        foreach (GameObject hint in hints)
        {
            PowerSlot slot = hint.transform.parent.GetComponent<PowerSlot>();

            if (slot != null && slot.powerup.powerupType == powerupType)
            {
                hint.GetComponent<Animator>().enabled = activate;
                hint.GetComponent<Image>().enabled = activate;
            }
        }

        Destroy(this);
    }
}
