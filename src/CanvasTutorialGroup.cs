/*
 * Holds Inspector-assigned references to the tutorial and continue objects and has no behavior.
 */
using UnityEngine;

public class CanvasTutorialGroup : MonoBehaviour {

	public GameObject tutorialObject;
	public GameObject continueObject;
}
