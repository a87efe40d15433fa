/*
 * Each OnHit rewinds the inherited audio source and plays it, so overlapping hits restart the
 * clip.
 */
using UnityEngine;


public class MimeWallEvents : Hipster_Events_Empty
{

    public void OnHit(object caller)
    {
        asource.time = 0;
        asource.Play();
    }
}
