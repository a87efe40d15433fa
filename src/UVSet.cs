/*
 * On request, rewrites the mesh UVs so each vertex gets its local x and y shifted by uv, and logs
 * every result.
 */
using UnityEngine;

public class UVSet : MonoBehaviour {

	public Vector2 uv;

	public void SetUV()
	{
		Mesh _mesh = GetComponent<MeshFilter>().sharedMesh;
		Vector3[] vertices = _mesh.vertices;
		Vector2[] _uv = new Vector2[vertices.Length];
		for (int i = 0; i < _uv.Length; i++) {
			_uv[i] = new Vector2(vertices[i].x + uv.x, vertices[i].y + uv.y);
			Debug.Log(_uv[i]);
		}
		// This is the shared mesh, so every object using it sees the new UVs.
		_mesh.uv = _uv;
	}
}
