/*
 * Sends the Escape key to the top window on a stack of back-key listeners, or quits the
 * application when the stack is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackKeyManager : MonoBehaviour
{
    private List<IBackKeyListener> windows;

    private event Action escPressedEvent;

    public List<IBackKeyListener> windowStack
    { 
        get
        {
            return windows;
        }
    }

    // Use this for initialization
    void Start()
    {
        windows = new List<IBackKeyListener>();

        escPressedEvent += () =>
        {
            if (windows.Count == 0)
            {
                Application.Quit();
            }
            else
            {
                windows[windows.Count - 1].OnBackKeyPressed();
            }
        };

        // The component disables itself after setup, so Escape is ignored until it is enabled
        // again.
        this.enabled = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (escPressedEvent != null)
                escPressedEvent();
        }
    }
}
