using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The binoculars (J27): the HUD panel "UI_Tween_Binoculars" (hint glow, hint pointer, "Button_Binoculars"),
    /// shown with Upgrade_Binoculars during the selection screen (built only then), and the rig "Binoculars" beside the field: its
    /// camera "BinoCamera" (tagged MainCamera, off), pivot and cover, the hipsters' hiding slots and the crabs, and
    /// "Canvas_Binoculars" with the overlay, the drag area ("BinocularsDragArea", drag it onto its children
    /// "Look_Left" or "Look_Right"), "Button_Back_Main" and "Button_AR" (removed by its CheckARSupport). The level canvas
    /// draws through the main camera.
    /// </summary>
    public static class LevelBinoculars
    {
        public static void Build(Transform canvas, Camera main)
        {
            // Nothing looks for the binoculars without the upgrade (and their hideouts would draw on the random numbers).
            if (!Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars))
                return;
            canvas.GetComponent<Canvas>().worldCamera = main;
            GameObject group = Scenes.UI("Group_UI_Tween_Binoculars", canvas);
            GameObject panel = Scenes.UI("UI_Tween_Binoculars", group.transform);
            panel.tag = Tags.UI_Tween_Binoculars.ToString();
            ((RectTransform)panel.transform).anchoredPosition = new Vector2(1820f, 1340f);
            ((RectTransform)Scenes.UI("UI_Tween_Binoculars_On", group.transform).transform).anchoredPosition = new Vector2(1820f, 940f);
            ((RectTransform)Scenes.UI("UI_Tween_Binoculars_Off", group.transform).transform).anchoredPosition = new Vector2(1820f, 1340f);
            MapScene.Hint("Glow", panel.transform);
            MapScene.Hint("Pointer", Scenes.UI("PointerHolder", panel.transform).transform);
            BinocularcsSwitch toBino = panel.AddComponent<BinocularcsSwitch>();
            Scenes.Button("Button_Binoculars", panel.transform, "Binoculars", toBino.SwitchOnBino);

            // The rig: BinoCamera's parent is the root, whose name picks it out. BinoCamera looks along the rig's x (the
            // view's right is -z); UpdateCamera keeps its x and sets it on the line from the pivot (behind it) through the
            // cover (in front, dragged at a fixed depth), so a drag pans the view as far as the pointer moved.
            GameObject rig = Scenes.Obj("Binoculars", null, typeof(Binoculars));
            rig.transform.position = new Vector3(0f, 20f, 0f);
            Binoculars b = rig.GetComponent<Binoculars>();
            GameObject cam = Scenes.Obj("BinoCamera", rig.transform, typeof(Camera));
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            cam.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
            cam.GetComponent<Camera>().orthographicSize = 3f;
            cam.GetComponent<Camera>().enabled = false;
            b.camera_attached = cam;
            b.pivot = Scenes.Obj("Pivot", rig.transform);
            b.pivot.transform.localPosition = new Vector3(-4f, -0.5f, 0f);
            b.cover = Scenes.Obj("Cover", rig.transform, typeof(CoverDragHandler));
            b.cover.transform.localPosition = new Vector3(4f, -0.5f, 0f);
            CoverDragHandler cover = b.cover.GetComponent<CoverDragHandler>();
            cover.camera_attached = cam.GetComponent<Camera>();
            cover.SmoothTime = 0.2f;

            GameObject avatars = Scenes.Obj("Hideouts", rig.transform, typeof(PlaceBinocularAvatars));
            for (int i = 0; i < 8; i++)
                Scenes.Obj("Hideout_" + i, avatars.transform).transform.localPosition = new Vector3(10f, (i % 3) - 1f, -6f + i * 1.7f);
            GameObject crabs = Scenes.Obj("Crabs", rig.transform, typeof(PlaceBinocularCrabs));
            for (int i = 0; i < 4; i++)
                Scenes.Obj("Crab_" + i, crabs.transform, typeof(SpriteRenderer)).transform.localPosition = new Vector3(10f, -2.5f, -5f + i * 3f);

            GameObject ui = Scenes.UI("Canvas_Binoculars", rig.transform, typeof(Canvas), typeof(GraphicRaycaster));
            ui.GetComponent<Canvas>().enabled = false;
            ui.GetComponent<GraphicRaycaster>().enabled = false;
            Scenes.UI("Overlay", ui.transform, typeof(Image)).GetComponent<Image>().enabled = false;
            GameObject area = Scenes.UI("BinocularsDragArea", ui.transform, typeof(Image), typeof(BinocularsDragArea));
            area.GetComponent<Image>().enabled = false;
            area.GetComponent<BinocularsDragArea>().cover = b.cover;
            ((RectTransform)area.transform).anchoredPosition = new Vector2(960f, 520f); // the screen's centre (the rig stands at y 20)
            ((RectTransform)Scenes.UI("Look_Left", area.transform).transform).anchoredPosition = new Vector2(-660f, 0f);
            ((RectTransform)Scenes.UI("Look_Right", area.transform).transform).anchoredPosition = new Vector2(660f, 0f);
            Scenes.Label(ui.transform, "Drag to look around", "Canvas_Tutorial_Binoculars");
            BinocularcsSwitch toMain = ui.AddComponent<BinocularcsSwitch>();
            Scenes.Button("Button_Back_Main", ui.transform, "Back", toMain.SwitchOnMain).GetComponent<Image>().enabled = false;
            // The button's CheckARSupport destroys it in Awake, whatever the AR state: the AR view is never offered.
            Button ar = Scenes.Button("Button_AR", ui.transform, "AR", toMain.SwitchOnAR);
            ar.GetComponent<Image>().enabled = false;
            ar.gameObject.AddComponent<CheckARSupport>();
        }
    }
}
