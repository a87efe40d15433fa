/*
 * Keeps a renderer's main texture offset in step with the public u and v. Each frame it compares
 * them with the last applied pair and pushes any change to the material.
 */
using UnityEngine;

public class UVHandler : MonoBehaviour {

	public float u;
	public float v;
	private float _u;
	private float _v;

	private Renderer _renderer;

	// Use this for initialization
	void Start () {
		_renderer = GetComponent<Renderer>();

		// Seeding the cache from the starting values means those values are not applied until u or
		// v changes.
		_u = u;
		_v = v;
	}

	private void OnOffsetChange()
	{
		_u = u;
		_v = v;
		// Renderer.material returns this renderer's own material instance, so other objects are
		// left alone.
		_renderer.material.SetTextureOffset("_MainTex", new Vector2(u, v));
	}

	private bool HasChanged()
	{
		if(!Mathf.Approximately(u, _u))
		{
			return true;
		}

		if(!Mathf.Approximately(v, _v))
		{
			return true;
		}

		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if (HasChanged())
		{
			OnOffsetChange ();
		}
	
	}
}
