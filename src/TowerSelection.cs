/*
 * Shows the chosen tower in a selection panel. It moves the frame, fills the sibling texts named
 * "Name" and "Description", and swaps the avatar shown by the "AvatarCamera" camera. The new
 * avatar is centred on the "PhotoAnchor" UI rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerSelection : MonoBehaviour
{
    public RectTransform selectionFrame;
    public GameObject avatarParent;

    public void SetSelection(Vector3 destPosition, string _towerName, string _towerDescription, GameObject avatarPrefab)
    {
        // The field is looked up by name on every call, replacing any value assigned in the
        // Inspector.
        avatarParent = GameObject.Find("AvatarCamera");
        if(avatarParent != null)
        {   
            avatarParent.GetComponent<Camera>().enabled = true;
        }
        selectionFrame.position = destPosition;
        Text[] texts = transform.parent.GetComponentsInChildren<Text>();
        foreach(Text t in texts)
        {
            if(t.name == "Name")
            {
                t.text = _towerName;
            }
            else if(t.name == "Description")
            {
                t.text = _towerDescription;
            }
        }
        //DISTRUGGO L'AVATAR DELLA TORRE PRECEDENTE
        if(avatarParent != null && avatarParent.transform.childCount > 0)
        {
            // Only the first child is removed. Destroy takes effect at the end of the frame.
            Destroy(avatarParent.transform.GetChild(0).transform.gameObject);
        }
        //INIZIALIZZO L'AVATAR PER LA TORRE SELEZIONATA
        if(avatarParent != null && avatarPrefab != null)
        {
            GameObject avatar;
            avatar = Instantiate(avatarPrefab);
            // Passing false keeps the prefab's local transform relative to the camera object.
            avatar.transform.SetParent(avatarParent.transform, false);
            
            GameObject avatarHolder = GameObject.Find("PhotoAnchor");
            
            Vector3[] corners = new Vector3[4];
            RectTransform rt = avatarHolder.GetComponent<RectTransform>();
            rt.GetWorldCorners(corners);
            // The mean of the four world corners is the rect's centre.
            Vector3 averageCorners = 0.25f * (corners[0] + corners[1] + corners[2] + corners[3]);
            
            Camera cam = avatarParent.GetComponent<Camera>();
            

            // The centre is projected to the screen through the main camera, then back into the
            // avatar camera's world space. Only x and y are copied, so the avatar keeps its own
            // depth.
            averageCorners = RectTransformUtility.WorldToScreenPoint(Camera.main, averageCorners);

            averageCorners = cam.ScreenToWorldPoint(averageCorners);

            Vector3 newPosition = avatar.transform.position;
            newPosition.x = averageCorners.x;
            newPosition.y = averageCorners.y;

            
            avatar.transform.position = newPosition;
        }
    }
}
