/*
 * On each click, closes the current title window through the TitleCanvasManager found among its
 * parents at start, then spawns the prefab s.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TitleCloseButton : MonoBehaviour, IPointerClickHandler
{


    private TitleCanvasManager tcm;

    public GameObject s;


    public void OnPointerClick(PointerEventData eventData)
    {
        tcm.CloseWindow();
        Instantiate(s);


    }

    // Use this for initialization
    void Start()
    {
        tcm = GetComponentInParent<TitleCanvasManager>();
    }
}
