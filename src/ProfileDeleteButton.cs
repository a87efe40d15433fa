using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Controla el botón de borrar los datos del perfil
/// </summary>
public class ProfileDeleteButton: MonoBehaviour, IPointerClickHandler {

	/// <summary>
	/// Lets the button work both from a pointer click and when OnButtonClick is called directly.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{
		OnButtonClick();
	}
		
	public void OnButtonClick(){
		ProfileWindow pWindow = GetComponentInParent<ProfileWindow>();
		// Deletes the profile at the window's stored position before closing the window.
		pWindow.DeleteProfile(GetComponentInParent<NewProfileWindow>().profilePositionIndex);
		GetComponentInParent<NewProfileWindow>().CloseNewProfileWindow();
	}
}
