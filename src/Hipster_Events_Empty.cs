using UnityEngine;

/// <summary>
/// Animation-event receiver of a hipster model with no events of its own; it holds the model's
/// AudioSource for subclasses.
/// </summary>
public class Hipster_Events_Empty : MonoBehaviour
{
    protected AudioSource asource;

    void Start()
    {
        asource = GetComponent<AudioSource>();
    }
}
