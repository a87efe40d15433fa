/*
 * A component with an OpenSettings method whose body is empty.
 */
using UnityEngine;

public class ARTipOpenSettings : MonoBehaviour 
{
    public void OpenSettings()
    {
    }

}
