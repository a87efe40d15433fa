/*
 * setStart marks the menu started, initializes and starts wave level 0, then destroys the menu
 * three seconds later through Invoke.
 */
using UnityEngine;

public class OptMenu : MonoBehaviour
{
    public bool start = false;


    public void setStart()
    {
        start = true;
        Singleton<GameLogic>.Instance.waveManager.OnInitLevel(0);
        Singleton<GameLogic>.Instance.waveManager.OnStartLevel();

        Invoke("DestroyThisMenu", 3.0f);
    }

    public void DestroyThisMenu()
    {
        Destroy(this.gameObject);
    }
}
