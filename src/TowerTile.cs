/*
 * Holds the tile a tower stands on and its two weapon objects. TowerShootSelectableCleaningLady
 * reassigns WeaponNormal at runtime, and TowerSpecialDuration hides whichever objects these fields
 * hold at that time.
 */
using UnityEngine;

public class TowerTile : MonoBehaviour
{
    public TileTaken currentTile;

    public GameObject WeaponNormal;
    public GameObject WeaponSpecial;
}
