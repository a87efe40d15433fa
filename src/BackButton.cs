/*
 * Plays the fade-in prefab and loads the _TITLE scene only after that fade reports completion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour 
{

    public void OnClick()
    {
        GameObject fadeIn = Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.fadeInPrefab);

        fadeIn.GetComponent<LoadingScreen>().fadeCompletedEvent += () =>
        {
            Application.LoadLevel("_TITLE");
        };
    }
}
