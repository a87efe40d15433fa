using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The test scene X01 (held Button_TestScene on the map loads it): the level's field and waves with, in place of the
    /// HUD, the test tools, so that only "Button_Start" (OptMenu.setStart) starts wave 0; the progress bar and black
    /// screen; "UnlockAchievementTest"; "XboxControllerInput" (logs the gamepad) and the gamepad cursor "XboxCursor"
    /// (sticks XboxLSH, XboxLSV).
    /// </summary>
    public static class TestScene
    {
        public static void Build()
        {
            // The canvas lies in the camera's world (a pixel is 0.01 units), where XboxCursor keeps its corners in view.
            GameObject canvas = Scenes.Canvas();
            canvas.GetComponent<Canvas>().worldCamera = Camera.main;
            canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            OptMenu menu = Scenes.UI("OptMenu", canvas.transform, typeof(Image), typeof(OptMenu)).GetComponent<OptMenu>();
            ((RectTransform)menu.transform).anchoredPosition = new Vector2(0f, 300f);
            Scenes.Button("Button_Start", menu.transform, "Start", menu.setStart);
            // What the running waves and a lost level reach for: the progress bar and the black screen.
            ProgressTool progress = Scenes.UI("Canvas_Progress", canvas.transform, typeof(ProgressTool)).GetComponent<ProgressTool>();
            progress.bar = Scenes.UI("ProgressBar", progress.transform, typeof(Image)).GetComponent<Image>();
            GameObject black = Scenes.UI("Canvas_Black_Screen", canvas.transform, typeof(Image), typeof(CanvasBlackScreen));
            black.GetComponent<Image>().color = Color.clear;
            black.GetComponent<Image>().raycastTarget = false;
            XboxCursor cursor = Scenes.UI("XboxCursor", canvas.transform, typeof(Image), typeof(XboxCursor)).GetComponent<XboxCursor>();
            ((RectTransform)cursor.transform).sizeDelta = new Vector2(64f, 64f);
            cursor.GetComponent<Image>().raycastTarget = false;
            cursor.horizontalAxis = "XboxLSH";
            cursor.verticalAxis = "XboxLSV";
            cursor.horizontalSpeed = cursor.verticalSpeed = 10f;
            Scenes.Obj("XboxControllerInput", null, typeof(XboxControllerInput));
            Scenes.Obj("UnlockAchievementTest", null, typeof(UnlockAchievementTest));
        }
    }
}
