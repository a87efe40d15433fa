/*
 * Lets a UI event destroy the window object carrying this component.
 */
using UnityEngine;

public class ARDestroyWindow : MonoBehaviour 
{
    public void DestroyWindow()
    {
        Destroy(gameObject);
    }
}
