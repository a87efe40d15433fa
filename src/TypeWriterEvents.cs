/*
 * Each time the sibling Health raises hitEvent, replays the attached AudioSource from its start;
 * the handler is wired in Start.
 */
using UnityEngine;
using DG.Tweening;

public class TypeWriterEvents : MonoBehaviour
{
    private AudioSource asource;

	private void Start ()
    {
        asource = GetComponent<AudioSource>();

        Health health = GetComponent<Health>();

        health.hitEvent += OnHit;
    }

    private void OnHit(object caller)
    {
        asource.time = 0;
        asource.Play();
    }
}
