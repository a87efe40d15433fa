/*
 * Works like the plain close button, but unless noOptionWindow is set it then reopens the option
 * window through the parent TitleCanvasManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TitleCloseCreditsButton : MonoBehaviour, IPointerClickHandler
{

    public bool noOptionWindow;

    private TitleCanvasManager tcm;

    public GameObject s;


    public void OnPointerClick(PointerEventData eventData)
    {
        tcm.CloseWindow();
        Instantiate(s);
        // CloseWindow has already reset the window type to None, so CreateOptionWindow is not
        // skipped even when the closed window was the option window.
        if (!noOptionWindow)
        {

            tcm.CreateOptionWindow();
        }

    }

    // Use this for initialization
    void Start()
    {
        tcm = GetComponentInParent<TitleCanvasManager>();
    }
}
