/*
 * A static icon beside a TowerSelector that copies that selector's icon and price and opens the
 * same description panel on tap, without selecting anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerSelectorIcon : MonoBehaviour {
  void Start () {
    // Uses the first TowerSelector found under this icon's parent, reading its assigned
    // descriptorPrefab.
    TowerSelector towerSelector = transform.parent.GetComponentInChildren<TowerSelector>();
    GetComponent<Image>().sprite = towerSelector.descriptorPrefab.UIIcon;
    towerDescriptorPrefab = towerSelector.descriptorPrefab;
    // The price label is found by tag here, not by child name as TowerSelector does.
    Transform t = Helpers.FindChildWithTag(transform, Tags.PriceText);
    t.GetComponent<Text>().text = towerSelector.descriptorPrefab.price.ToString();
    asource = transform.parent.parent.gameObject.GetComponent<AudioSource>();
  }

  TowerDescriptor towerDescriptorPrefab;
  AudioSource asource;

  public void OnPointerDown() {
    asource.PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.towerSelect);

    // The descriptor is only set in Start. Until then a tap plays the sound and shows nothing.
    if (towerDescriptorPrefab != null)
    {
      string title = Singleton<GameLogic>.Instance.textManager.GetString(towerDescriptorPrefab.TowerName);
      string text = Singleton<GameLogic>.Instance.textManager.GetString(towerDescriptorPrefab.TowerDescription);
      transform.parent.parent.parent.GetComponent<TowerSelection>().SetSelection(GetComponent<RectTransform>().position, title, text, towerDescriptorPrefab.TowerAvatar);
    }
  }
}
