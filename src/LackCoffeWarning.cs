using UnityEngine;

public class LackCoffeWarning : MonoBehaviour {
    public SelectScreenContinue sscont;

    public void OnBack() {
        //erro: canvas parent is not enabled, but need its full scripts... allow cameras only
        var avatarCam = GameObject.Find("AvatarCamera");
        if(avatarCam != null)
            avatarCam.GetComponent<Camera>().enabled = true;
        Destroy(gameObject);
    }

    public void OnYes() {
        sscont.OnPointerDown();
        Destroy(gameObject);
    }
}
