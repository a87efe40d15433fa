/*
 * Shrinks the paper once on Start so its widest direct child fits. Each child's world width is
 * taken as a fraction of the paper's width, and if the largest fraction exceeds 0.9375 the paper's
 * scale is multiplied by 0.9375 divided by it. For example, a child at 1.25 gives a scale of 0.75.
 * Because the maximum starts at 0.9375, the paper never grows.
 */
using UnityEngine;

public class EncyclopediaTextScaler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        RectTransform paperRect = GetComponent<RectTransform>();

        Vector3[] paperCorners = new Vector3[4];
        Vector3[] cornerHolder = new Vector3[4];

        paperRect.GetWorldCorners(paperCorners);

        float perfectRatio = 0.9375f;

        float maxRatio = perfectRatio;

        foreach(Transform t in transform) {
            RectTransform childRt = t.GetComponent<RectTransform>();
            childRt.GetWorldCorners(cornerHolder);
            float childRatio = (cornerHolder[2].x - cornerHolder[0].x) / (paperCorners[2].x - paperCorners[0].x);
            if(childRatio > maxRatio) {
                maxRatio = childRatio;
            }
        }

        float toScale = perfectRatio / maxRatio;

        paperRect.localScale *= toScale;
    }
}
