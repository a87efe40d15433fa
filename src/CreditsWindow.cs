/*
 * A credits window whose back key reopens the options window.
 */
using UnityEngine;

public class CreditsWindow : OptionWindow {

    public override void OnBackKeyPressed()
    {
        GetComponentInParent<TitleCanvasManager>().CreateOptionWindow();
    }
}
