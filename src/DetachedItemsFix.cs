/*
 * Watches for this object losing its parent. The first time that happens, it fires the Detachment
 * trigger and sets _OverlayColor2 to transparent black on child materials that have it.
 */
using UnityEngine;

public class DetachedItemsFix : MonoBehaviour
{
	private bool detached = false;

	private void Update()
	{
		if (transform.parent == null && !detached)
		{
			detached = true;
			GetComponent<Animator>().ResetTrigger("Detachment");
			GetComponent<Animator>().SetTrigger("Detachment");

            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach(Renderer r in renderers)
            {
                if(r.material.HasProperty("_OverlayColor2"))
                {
                    Color c = Color.black;
                    c.a = 0;
                    r.material.SetColor("_OverlayColor2", c);
                }
            }
		} 
	}
}
