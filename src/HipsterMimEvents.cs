/*
 * Adds an empty MimeWallOn handler to the hipster event receiver.
 */
using UnityEngine;

public class HipsterMimEvents: HipsterBasicEvents
{
    void MimeWallOn()
    {

    }
}
