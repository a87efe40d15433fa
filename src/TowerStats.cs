/*
 * Unity component holding a tower's type value and a linked GameObject reference.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TowerStats : MonoBehaviour
{
    public TowerTypes towerType;
    public GameObject clickCollider;
}
