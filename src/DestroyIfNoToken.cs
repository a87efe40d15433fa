/*
 * On awake, if the profile lacks the token flag, shrinks the grandparent RectTransform to
 * shorterHeight and removes this object.
 */
using UnityEngine;

public class DestroyIfNoToken : MonoBehaviour {
	public TokenTypes token;
	public float shorterHeight;
	public float temporaryHeight;

    private void Awake ()
	{
		if(!Singleton<GameLogic>.Instance.profileManager.GetBool(token))
		{
			Vector2 sizeDelta = transform.parent.transform.parent.GetComponent<RectTransform>().sizeDelta;
			sizeDelta.y = shorterHeight;
			transform.parent.transform.parent.GetComponent<RectTransform>().sizeDelta = sizeDelta;
			Destroy(gameObject);
		}
	}
}
