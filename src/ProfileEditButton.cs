using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Controla el evento del botón de editar el perfil
/// </summary>
public class ProfileEditButton: MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick (PointerEventData eventData)
	{
		// The index comes from the enclosing title button, so this must sit under both it and a
		// ProfileWindow.
		int profileIndex = GetComponentInParent<TitleCreateProfileButton>().profileIndex;
		GetComponentInParent<ProfileWindow>().EditProfile(profileIndex);
	}
}
