/*
 * Swaps between the main view and a binocular view by choosing which tagged cameras, avatar
 * camera, UI images and tutorial canvases are active. Start caches the MainCamera-tagged objects.
 * SwitchCameras picks main and binocular roles from them, then calls ToggleCameraComponents to
 * enable one side and disable the other. The first toggle also marks the binocular tutorial as
 * seen and clears its hints.
 */
using UnityEngine;
using UnityEngine.UI;


public class ARSwitch : MonoBehaviour 
{
    /// <summary>
    /// Filled in Start. SwitchCameras indexes entries 0 to 2, so at least three tagged objects must
    /// exist before it is called.
    /// </summary>
    GameObject[] cameras;

    int idle_trg = Animator.StringToHash("Idle");

    // Use this for initialization
    void Start () 
    {
        cameras = Helpers.FindGameObjectsWithTag(Tags.MainCamera);
	}

    /// <summary>
    /// Enables or disables the rendering parts of one camera object. The object must carry Camera,
    /// GUILayer and FlareLayer; a Physics2DRaycaster is optional.
    /// </summary>
    void ToggleCameraComponents(GameObject camera, bool val)
    {
        camera.GetComponent<Camera>().enabled = val;
        camera.GetComponent<GUILayer>().enabled = val;
        camera.GetComponent<FlareLayer>().enabled = val;

        UnityEngine.EventSystems.Physics2DRaycaster p2d = camera.GetComponent<UnityEngine.EventSystems.Physics2DRaycaster>();
        if (p2d != null)
        {
            p2d.enabled = val;
        }

        bool hasBinoculars = Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars);
        bool hasSeenBinoculars = Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars + "_shown");

        // The "_shown" flag makes this block run once per profile, on whichever toggle comes
        // first, whether val is true or false.
        if (!hasSeenBinoculars)
        {
            Singleton<GameLogic>.Instance.profileManager.SetBool(TokenTypes.Upgrade_Binoculars + "_shown", true);

            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = Singleton<GameLogic>.Instance.textManager.GetString("tut_a12_2");


            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(false, Tags.UI_Tween_Binoculars.ToString(), 0);

            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(false, Tags.UI_Tween_Binoculars.ToString(), 1);
        }



        // Only when enabling, the tutorial canvas moves under the canvas rendered by this camera,
        // so it shows in the view that is now active. Passing false keeps its local values.
        if (val)
        {
            GameObject canvasTut = GameObject.Find("Canvas_Tutorial");
            if (canvasTut != null)
            {
                GameObject[] canvasesF = Helpers.FindGameObjectsWithTag(Tags.Canvas);

                foreach (GameObject canv in canvasesF)
                {
                    Canvas c = canv.GetComponent<Canvas>();

                    if (c.worldCamera.gameObject == camera)
                    {
                        canvasTut.transform.SetParent(c.transform, false);
                    }
                }
            }
            
        }
    }

    public void SwitchCameras()
    {
        //main cam is cam index 0
        Camera main = cameras[0].GetComponent<Camera>();
        Camera binoc = cameras[1].GetComponent<Camera>();
        Camera avatar = cameras[2].GetComponent<Camera>();

        //are we activating binoculars or the main cam?
        if (main.GetComponentInParent<Binoculars>() != null)
        {
            // When cameras[0] sits under a Binoculars component, the roles below become main =
            // cameras[0] and binoc = cameras[2].
            Camera tmp = avatar;
            avatar = binoc;
            binoc = tmp;
        }
        else
        {
            //binoculars are active, replace binoculars with main (will e-switch previous part)
            Camera tmp = main;
            // Otherwise the roles become main = cameras[1] and binoc = cameras[0].
            main = binoc;
            binoc = tmp;
        }

        

        //if binopars are active..
        if (binoc.enabled)
        {
            // If binoc is rendering now, the code switches back: binoc off, main on, main's
            // sibling UI images shown, the cover drag handler re-initialised, the avatar camera
            // off and the tutorial canvas removed.
            ToggleCameraComponents(binoc.gameObject, false);
            ToggleCameraComponents(main.gameObject, true);

            Image[] imgs = main.transform.parent.GetComponentsInChildren<Image>();

            foreach (Image i in imgs)
            {
                i.enabled = true;
            }

            Transform avatarCam = GameObject.Find("AvatarCamera").transform;
            main.transform.parent.GetComponentInChildren<CoverDragHandler>().Init();

            avatarCam.GetComponent<Camera>().enabled = false;

            GameObject tutorialCanvas = GameObject.Find("Canvas_Tutorial");
            if (tutorialCanvas != null)
            {
                Destroy(tutorialCanvas);
            }
        }
        else
        {
            // Otherwise it enters the binocular view: it hides main's UI images, turns on
            // AvatarCamera, enables binoc and disables main, then removes the binocular tutorial
            // canvas if there is one.
            Transform avatarCam = GameObject.Find("AvatarCamera").transform;

            Image[] imgs = main.transform.parent.GetComponentsInChildren<Image>();

            foreach (Image i in imgs)
            {
                i.enabled = false;
            }

            avatarCam.GetComponent<Camera>().enabled = true;

            ToggleCameraComponents(binoc.gameObject, true);
            ToggleCameraComponents(main.gameObject, false);


            GameObject binocularsCanvas = GameObject.Find("Canvas_Tutorial_Binoculars");
            if (binocularsCanvas != null)
            {
                Destroy(binocularsCanvas);
            }
        }
    }

    public bool IsBinoCamActive()
    {
        bool res = false;
        foreach (GameObject cam in cameras)
        {
            // Cameras with no parent transform are skipped. The first enabled camera that has a
            // parent makes the result true; an empty array gives false.
            if (cam.transform.parent != null && cam.GetComponent<Camera>().enabled)
            {
                res = true;
                break;
            }
        }

        return res;
    }


}
