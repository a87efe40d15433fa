/*
 * On start, makes the Button of every active TowerButton in the scene interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivateTowerButtonFix : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        TowerButton[] towerButtons = FindObjectsOfType<TowerButton>();

        foreach(TowerButton tb in towerButtons)
        {
            tb.GetComponent<Button>().interactable = true;
        }

    }
}
