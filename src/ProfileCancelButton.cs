using UnityEngine;

/// <summary>
/// Representa el botón de cancelación del perfil; ya sea de creación o edición del mismo
/// </summary>
public class ProfileCancelButton : MonoBehaviour {

	public void OnClick(){
		// Needs a NewProfileWindow among its parents.
		GetComponentInParent<NewProfileWindow>().CloseNewProfileWindow();
	}
}
