using System;
using UnityEngine;

/// <summary>
/// Body parts of a hipster model that effects attach to.
/// </summary>
[Serializable]
public class HipsterBodyParts
{
    public GameObject torso;
}
