using UnityEngine;

/// <summary>
/// Encyclopedia data on an enemy prefab: the enemy's type (its Enemy_* unlock token), the avatar
/// shown on the encyclopedia TV and the avatar hidden in the binoculars view.
/// </summary>
public class EnemyEncyclopediaDescriptor : MonoBehaviour
{
    public EnemyTypes enemyType;
    public GameObject enemyAvatar;
    public GameObject binocularAvatar;
}
