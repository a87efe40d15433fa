using UnityEngine;

public class ButtonCloseCreateNewProfile : MonoBehaviour 
{

    private void Start()
    {
		//if there's no profile, remove the close button.
        if (Singleton<GameLogic>.Instance.profileManager.GetNumProfiles() <= 0)
        {
            // Checked only once at Start, so profiles added later do not bring the button back.
            Destroy(gameObject);
        }
    }


    public GameObject s;
    public void PlaySoundObject() {
        Instantiate(s);
    }
}
