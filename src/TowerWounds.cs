/*
 * Shows damage on a tower by swapping renderer materials on groups of wound objects as health
 * falls. The wound groups split the 0..1 health range evenly. ActivateWound switches on each group
 * up to the one matching the lost health, and currentWoundIndex keeps any group from being
 * switched twice. While switching, the org_ fields take the replaced material, and
 * DeactivateWounds puts those back on every group and resets the index.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerWounds : MonoBehaviour
{
    /// <summary>
    /// Each entry holds Hurt and Hurt_O object lists and an isTorso flag that selects torso or
    /// wound materials.
    /// </summary>
    public Wound[] Wounds;

    List<Wound> listWounds;

    /// <summary>
    /// Share of normalized health covered by one wound group, 1 / Wounds.Length.
    /// </summary>
    float stepWound;

    /// <summary>
    /// Index of the last activated group; -1 means none.
    /// </summary>
    int currentWoundIndex;

    public Material woundMaterial;
    public Material woundMaterial_O;

    public Material torsoMaterial;
    public Material torsoMaterial_O;

    /// <summary>
    /// Each activation overwrites these with the material it just replaced, and DeactivateWounds
    /// restores them.
    /// </summary>
    public Material org_woundMaterial;
    public Material org_woundMaterial_O;

    public Material org_torsoMaterial;
    public Material org_torsoMaterial_O;

    private void Start()
    {
        stepWound = 1.0f / Wounds.Length;
        currentWoundIndex = -1;
    }

    public void DeactivateWounds()
    {
        stepWound = 1.0f / Wounds.Length;
        currentWoundIndex = -1;
        // Restores every group, whether activated or not, and skips the restore when the stored
        // material is null.
        for (int i = 0; i < Wounds.Length; i++)
        {
            foreach (GameObject hurt in Wounds[i].Hurt)
            {
                if (hurt != null)
                {
                    if (!Wounds[i].isTorso)
                    {
                        if (org_woundMaterial != null)
                        {
                            hurt.GetComponent<Renderer>().material = org_woundMaterial;
                        }
                    }
                    else if (Wounds[i].isTorso)
                    {
                        if (org_torsoMaterial)
                        {
                            hurt.GetComponent<Renderer>().material = org_torsoMaterial;
                        }
                    }
                }


            }

            // The same restore runs for the Hurt_O objects, using the _O materials.
            foreach (GameObject hurt in Wounds[i].Hurt_O)
            {
                if (hurt != null)
                {
                    if (!Wounds[i].isTorso)
                    {
                        if (org_woundMaterial_O != null)
                        {
                            hurt.GetComponent<Renderer>().material = org_woundMaterial_O;
                        }
                    }
                    else if (Wounds[i].isTorso)
                    {
                        if (org_torsoMaterial_O)
                        {
                            hurt.GetComponent<Renderer>().material = org_torsoMaterial_O;
                        }
                    }
                }


            }
        }
    }

    public void RactivateWounds(float normalizedHealth)
    {
        // Resets progress without restoring materials, then reapplies groups 0 through the index
        // for this health.
        stepWound = 1.0f / Wounds.Length;
        currentWoundIndex = -1;
        ActivateWound(normalizedHealth);
    }

    public void ActivateWound(float normalizedHealth)
    {
        // With 4 wounds (step 0.25), health 1.0 gives -1 (no wounds), 0.5 gives 2 - 1 = 1 (groups
        // 0 and 1), and 0.0 gives 3 (all groups).
        int idx = (int)((1.0f - normalizedHealth) / stepWound) - 1;
        // A health below zero would index past the array; for example, -0.25 with 4 wounds gives
        // 4, which returns here.
        if (idx >= Wounds.Length)
        {
            return;
        }

        // The index only moves forward, so a rise in health never removes wounds and groups
        // already applied are skipped.
        while (currentWoundIndex < idx)
        {
            currentWoundIndex += 1;
            foreach (GameObject hurt in Wounds[currentWoundIndex].Hurt)
            {
                if (hurt != null)
                {
                    if (!Wounds[currentWoundIndex].isTorso)
                    {
                        Renderer rend = hurt.GetComponent<Renderer>();
                        // The replaced material is kept so DeactivateWounds can put it back.
                        org_woundMaterial = rend.material;
                        rend.material = woundMaterial;
                    }
                    else if (Wounds[currentWoundIndex].isTorso)
                    {
                        Renderer rend = hurt.GetComponent<Renderer>();
                        org_torsoMaterial = rend.material;
                        rend.material = torsoMaterial;
                    }
                }


            }

            foreach (GameObject hurt in Wounds[currentWoundIndex].Hurt_O)
            {
                if (hurt != null)
                {
                    if (!Wounds[currentWoundIndex].isTorso)
                    {
                        Renderer rend = hurt.GetComponent<Renderer>();
                        org_woundMaterial_O = rend.material;
                        rend.material = woundMaterial_O;
                    }
                    else if (Wounds[currentWoundIndex].isTorso)
                    {
                        Renderer rend = hurt.GetComponent<Renderer>();
                        org_torsoMaterial_O = rend.material;
                        rend.material = torsoMaterial_O;
                    }
                }


            }
        }
    }
}
