/*
 * Switches the view between the main, binoculars and AR cameras, all found by the MainCamera tag.
 * A switch works out which camera is active from which Camera component is enabled and tears that
 * one down, disabling its camera, raycasters and covers and destroying its tutorial canvas where
 * it has one. It then sets up the requested camera; for main and binoculars it also moves the
 * Canvas_Tutorial object under a canvas rendered by that camera. The public instance methods are
 * entry points for UI events, and the static ones take the camera array as an argument.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BinocularcsSwitch : MonoBehaviour {
    public enum CameraType {
        Main,
        Bino,
        AR
    }

    public float Yoffset = 0f;
    private GameObject[] _cameras;

    /// <summary>
    /// Searches the scene again on every access, so cameras created or destroyed since the last
    /// call are seen; the field only keeps the last result.
    /// </summary>
    GameObject[] cameras {
        get {
            _cameras = Helpers.FindGameObjectsWithTag(Tags.MainCamera);

            return _cameras;
        }
    }

    public void ToggleSkybox(GameObject sky) {
        sky.SetActive(!sky.activeSelf);
    }

    /// <summary>
    /// Expects every Canvas-tagged object to carry a Canvas with a world camera, and returns only
    /// those rendered by the given camera.
    /// </summary>
    static List<Canvas> GetCameraCanvases(GameObject camera) {
		var cameraCanvassesGo = Helpers.FindGameObjectsWithTag(Tags.Canvas);
		return cameraCanvassesGo.Select((cgo) => cgo.GetComponent<Canvas>()).Where((c) => c.worldCamera.gameObject == camera).ToList();
	}

    /// <summary>
    /// Does nothing when no Canvas_Tutorial exists. When several canvases match the camera, the
    /// tutorial ends up under the last one found. Passing false keeps its local position, rotation
    /// and scale rather than its world placement.
    /// </summary>
    static void ParentCanvasToRequestedCamera(GameObject camera) {
        var tutorialCanvas = GameObject.Find("Canvas_Tutorial");
        if (tutorialCanvas != null) {
            var cameraCanvassesGo = Helpers.FindGameObjectsWithTag(Tags.Canvas);

            foreach (var item in cameraCanvassesGo) {
                var c = item.GetComponent<Canvas>();
                if (c.worldCamera.gameObject == camera) {                        
                    tutorialCanvas.transform.SetParent(c.transform, false);
                }
            }


        }
    }

    /// <summary>
    /// Switches on or off together what lets a camera render and take input: the Camera, the
    /// GraphicRaycasters of the canvases it renders, and its FlareLayer and Physics2DRaycaster
    /// where present.
    /// </summary>
    static void ToggleCameraComponents(GameObject camera, bool val) {
       
        camera.GetComponent<Camera>().enabled = val;

        var
        raycasters = (from c in
                          (from c in GetCameraCanvases(camera)
                              select c.GetComponent<GraphicRaycaster>())
                      select c).ToList();


        raycasters.ForEach((r) => {
            r.enabled = val;
        });

        var flareLayer = camera.GetComponent<FlareLayer>();
        if(flareLayer != null) {
            flareLayer.enabled = val;
        }

        var physics2dRaycaster = camera.GetComponent<UnityEngine.EventSystems.Physics2DRaycaster>();
        if(physics2dRaycaster != null) {
            physics2dRaycaster.enabled = val;
        }
    }

    /// <summary>
    /// Main is matched on the camera's own name, Bino and AR on the name of its root object. Main
    /// and Bino use First, which throws when no camera matches, while AR uses FirstOrDefault, so a
    /// missing AR camera gives null.
    /// </summary>
    static GameObject GetCameraByType(GameObject[] cameras, CameraType cameraType) {
        switch (cameraType) {
            case CameraType.Main: {
                    return cameras.First(c => c.transform.name.Contains(CameraType.Main.ToString()));
                }
            case CameraType.Bino: {
                    return cameras.First(c => c.transform.root.name.Contains(CameraType.Bino.ToString()));
                }
            case CameraType.AR: {
                    return cameras.FirstOrDefault(c => c.transform.root.name.Contains(CameraType.AR.ToString()));
                }
            default:
                return null;
        }

    }

    /// <summary>
    /// The binoculars UI lives under the camera's parent: all its Images, the first Canvas and the
    /// first GraphicRaycaster there are switched along with the camera, and the last step goes
    /// through toggler.
    /// </summary>
    static void ToggleBinoculars(GameObject binoCam, bool val, Action<GameObject, bool> toggler) {
        var imgs = binoCam.transform.parent.GetComponentsInChildren<Image>();

        foreach (var item in imgs) {
            item.enabled = val;
        }

        var cover = binoCam.transform.parent.GetComponentInChildren<Canvas>();
        cover.enabled = val;

        var binocularsDragArea = binoCam.transform.parent.GetComponentInChildren<GraphicRaycaster>();
        binocularsDragArea.enabled = val;
        toggler(binoCam, val);
    }

    public static void FindGameObjectAndDestroy(string name) {
        var go = GameObject.Find(name);
        if (go != null) {
            Destroy(go);
        }
    }

    /// <summary>
    /// Runs the binoculars tutorial step only the first time. It sets the profile flag keyed on
    /// Upgrade_Binoculars plus _shown, changes the tutorial text, and turns off the button hint
    /// glow and pointer.
    /// </summary>
    static void OnSwitchOnBinoculars() {
        var wasShown = Singleton<GameLogic>.Instance.profileManager.GetBool((TokenTypes.Upgrade_Binoculars + "_shown"));
        if (!wasShown) {
            Singleton<GameLogic>.Instance.profileManager.SetBool(TokenTypes.Upgrade_Binoculars + "_shown", true);
            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = Singleton<GameLogic>.Instance.textManager.GetString("tut_a12_2");
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(false, Tags.UI_Tween_Binoculars.ToString(), 0);
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(false, Tags.UI_Tween_Binoculars.ToString(), 1);
        }


    }

    static void ToggleAvatarCamera(bool val) {

        var avatarCamera = GameObject.Find("AvatarCamera").transform;
        avatarCamera.GetComponent<Camera>().enabled = val;
    }

    /// <summary>
    /// The current camera is found first, then torn down, then the requested one is set up.
    /// Returning early when both are the same avoids destroying the tutorial canvas of the camera
    /// in use.
    /// </summary>
    public static void SwitchCamera(GameObject[] cameras, CameraType requestedCameraType) {

        var current = GetActiveCameraType(cameras);

        if (current == requestedCameraType) {
            return;
        }

        var binoCam = GetCameraByType(cameras, CameraType.Bino);
        var mainCam = GetCameraByType(cameras, CameraType.Main);
        var arCam = GetCameraByType(cameras, CameraType.AR);



        
        switch (current) {
            case CameraType.Main: {
                    ToggleCameraComponents(mainCam.gameObject, false);
                    ToggleAvatarCamera(false);
                    FindGameObjectAndDestroy("Canvas_Tutorial");
                    break;
                }
            case CameraType.Bino: {
                    ToggleBinoculars(binoCam, false, ToggleCameraComponents);
					FindGameObjectAndDestroy("Canvas_Tutorial_Binoculars");
                    break;
                }
            case CameraType.AR: {
                    ToggleCameraComponents(arCam, false);
                    arCam.transform.parent.GetComponentInChildren<Canvas>().enabled = false;
                    break;
                }
        }
        switch (requestedCameraType) {
            case CameraType.Main: {

                    ToggleAvatarCamera(true);
                    ToggleCameraComponents(mainCam, true);
                    ParentCanvasToRequestedCamera(mainCam);
                    break;
                }
            case CameraType.Bino: {
                    ToggleBinoculars(binoCam, true, ToggleCameraComponents);
                    binoCam.transform.parent.GetComponentInChildren<CoverDragHandler>().Init();
                    OnSwitchOnBinoculars();
                    ParentCanvasToRequestedCamera(binoCam);
                    break;
                }
            case CameraType.AR: {
                    ToggleCameraComponents(arCam, true);
                    arCam.transform.parent.GetComponentInChildren<Canvas>().enabled = true;
                    break;
                }
        }
    }

    public static bool IsCamActive(GameObject[] cameras, CameraType cameraType) {
        GameObject cam = GetCameraByType(cameras, cameraType);
        if (cam != null) {
            return cam.GetComponent<Camera>().enabled;
        }
        return false;
    }

    /// <summary>
    /// Leaving AR goes back to the binoculars, and leaving any other view goes to main.
    /// </summary>
    public static CameraType GetEscapeCameraType(GameObject[] cameras) {
        if (IsCamActive(cameras, CameraType.AR)) {
            return CameraType.Bino;
        }
        return CameraType.Main;
    }

    /// <summary>
    /// Checks in enum order Main, Bino, AR and returns the first enabled camera, so Main wins when
    /// several are on. With none on, the result is Main.
    /// </summary>
    static CameraType GetActiveCameraType(GameObject[] cameras) {
        foreach (CameraType item in Enum.GetValues(typeof(CameraType))) {
            if (IsCamActive(cameras, item)) {
                return item;
            }
        }
        return CameraType.Main;
    }

    public void SwitchOnMain() {
        SwitchCamera(cameras, CameraType.Main);
    }
    public void SwitchOnBino() {
        SwitchCamera(cameras, CameraType.Bino);
    }
    public void SwitchOnAR() {
        SwitchCamera(cameras, CameraType.AR);
        SetARWorld();
    }

    /// <summary>
    /// Moves World_AR to the ARCamera's position raised by Yoffset, placing the AR world where the
    /// AR camera stands at the moment of switching.
    /// </summary>
    public void SetARWorld()
    {
        var cameraPos = GameObject.Find("ARCamera").transform.position;
        GameObject.Find("World_AR").transform.position = new Vector3(cameraPos.x, cameraPos.y + Yoffset, cameraPos.z);
    }

}
