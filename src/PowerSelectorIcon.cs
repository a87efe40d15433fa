/*
 * Shows a power's image and price on an icon next to a PowerSelector, and opens that power's info
 * panel when tapped. Start takes the descriptor from the PowerSelector found under this object's
 * parent. OnPointerDown plays the select sound and passes the localized name, description and
 * image to the TowerSelection three parents up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerSelectorIcon : MonoBehaviour {
    AudioSource asource;
    PowerupDescriptor powerDescriptorPrefab;


    // Use this for initialization
    void Start()
    {
        // GetComponentInChildren searches the parent and its descendants and takes the first
        // PowerSelector it finds.
        PowerSelector ps=transform.parent.GetComponentInChildren<PowerSelector>();
        GetComponent<Image>().sprite = ps.descriptorPrefab.UIImage;
        Transform price = transform.Find("PowerSlotPriceText");
        price.GetComponent<Text>().text = ps.descriptorPrefab.price.ToString() + " $";

        string pt = Singleton<GameLogic>.Instance.textManager.GetString(ps.descriptorPrefab.PowerName);
        string pd = Singleton<GameLogic>.Instance.textManager.GetString(ps.descriptorPrefab.PowerDescription);

        powerDescriptorPrefab = ps.descriptorPrefab;
        asource = transform.parent.transform.parent.gameObject.GetComponent<AudioSource>();

    }

    public void OnPointerDown()
    {
        asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.powerSelect);
        // Stays null if Start has not run, so a tap only plays the sound.
        if (powerDescriptorPrefab != null)
        {

            string pt = Singleton<GameLogic>.Instance.textManager.GetString(powerDescriptorPrefab.PowerName);
            string pd = Singleton<GameLogic>.Instance.textManager.GetString(powerDescriptorPrefab.PowerDescription);

            transform.parent.parent.parent.GetComponent<TowerSelection>().SetSelection(
                GetComponent<RectTransform>().position,
                pt,
                pd,
                powerDescriptorPrefab.PowerImage);
        }
    }
}
