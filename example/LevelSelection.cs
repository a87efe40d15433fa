/*
 * Fills an existing selection screen with the info box, one item per owned tower and power type,
 * and the warning prefab the Continue component holds. Build walks each enum, looks up the
 * descriptor prefab at the enum's integer value, and adds an item only when that prefab exists and
 * the profile flag for the type's token is true. Tower and Power share Item for naming and
 * placement, then each adds a selector and an info icon whose pointer-down calls go through
 * PointerDownTrigger.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The selection screen's contents (J12): under "Canvas_SelectionScreen" (SelectionScreen, TowerSelection) the
    /// "Towers" and "Powers" rows (each with an AudioSource) hold an item per tower or power type the player owns,
    /// with its selector ("Selector_HR_Junior", "Selector_Statue": tap to put it in the first free slot, tap again
    /// to take it back) and its info icon ("Icon_HR_Junior"); the info box ("SelectionFrame", "Name",
    /// "Description", "PhotoAnchor"); and the warning the Continue button shows when no Coffee Express was chosen
    /// ("Button_Yes" goes on, "Button_Back" closes it).
    /// </summary>
    public static class LevelSelection
    {
        public static void Build(GameObject ss, SelectScreenContinue cont)
        {
            // Find returns null when ss has no such child, and the .gameObject access then throws,
            // so ss must already hold this canvas.
            GameObject screen = ss.transform.Find("Canvas_SelectionScreen").gameObject;
            TowerSelection info = screen.AddComponent<TowerSelection>();
            info.selectionFrame = (RectTransform)Scenes.UI("SelectionFrame", screen.transform, typeof(Image)).transform;
            Scenes.Label(screen.transform, "", "Name");
            Scenes.Label(screen.transform, "", "Description");
            Scenes.UI("PhotoAnchor", screen.transform);

            GameLogic gl = Singleton<GameLogic>.Instance;
            Transform towers = Scenes.UI("Towers", screen.transform, typeof(AudioSource)).transform;
            // Each item's index is the row's child count at that moment, so owned types pack left
            // to right without gaps: if only the first and third tower types are owned, they take
            // slots 0 and 1.
            foreach (TowerTypes type in Enum.GetValues(typeof(TowerTypes)))
            {
                // Indexing by the enum's integer value assumes the descriptor array lines up with
                // TowerTypes; a null slot is a type with no descriptor and is skipped.
                GameObject d = Prefabs.TowerDescriptors[(int)type];
                if (d != null && gl.profileManager.GetBool(TokenHandler.GetToken(type)))
                    Tower(towers, d.GetComponent<TowerDescriptor>(), towers.childCount);
            }
            Transform powers = Scenes.UI("Powers", screen.transform, typeof(AudioSource)).transform;
            foreach (PowerupTypes type in Enum.GetValues(typeof(PowerupTypes)))
            {
                GameObject d = Prefabs.PowerDescriptors[(int)type];
                // PowerupTypes.None is skipped even when a descriptor exists at its index.
                if (d != null && type != PowerupTypes.None && gl.profileManager.GetBool(TokenHandler.GetToken(type)))
                    Power(powers, d.GetComponent<PowerupDescriptor>(), powers.childCount);
            }

            cont.GetComponentInChildren<Button>().interactable = false;
            // The warning is built as a prefab, not under the screen, and is only stored on cont;
            // its two buttons call the LackCoffeWarning on that prefab's root.
            GameObject warning = Scenes.UIPrefab("CanvasLackCoffeeExpress", typeof(LackCoffeWarning));
            Scenes.Label(warning.transform, "No Coffee Express chosen: go on without coffee?", "WarningText");
            LackCoffeWarning w = warning.GetComponent<LackCoffeWarning>();
            Scenes.Button("Button_Yes", warning.transform, "Yes", w.OnYes);
            Scenes.Button("Button_Back", warning.transform, "Back", w.OnBack);
            cont.CanvasLackCoffeeExpressPrefab = warning;
        }

        static GameObject Item(Transform row, string name, int i)
        {
            // Slots are 150 apart starting at x -825, so slot 0 sits at -825 and slot 3 at -375;
            // rows are told apart by name, with Towers at y 100 and every other row at -100.
            GameObject item = Scenes.UI("Item_" + name, row);
            ((RectTransform)item.transform).anchoredPosition = new Vector2(-825f + i * 150f, row.name == "Towers" ? 100f : -100f);
            return item;
        }

        static void Tower(Transform row, TowerDescriptor td, int i)
        {
            GameObject item = Item(row, td.towerType.ToString(), i);
            GameObject sel = Scenes.UI("Selector_" + td.towerType, item.transform, typeof(Image), typeof(Button), typeof(TowerSelector));
            sel.tag = Tags.TowerSelector.ToString();
            // The selector's Button gets no click listener here; taps reach TowerSelector through
            // the PointerDownTrigger wired below.
            sel.GetComponent<Button>().interactable = false;
            TowerSelector ts = sel.GetComponent<TowerSelector>();
            ts.descriptorPrefab = td;
            ts.duration = 0.3f;
            Scenes.Label(sel.transform, "", "TowerSlotPriceText");
            PointerDownTrigger.Wire(sel, ts.OnPointerDown);
            GameObject icon = Scenes.UI("Icon_" + td.towerType, item.transform, typeof(Image), typeof(TowerSelectorIcon));
            Scenes.Label(icon.transform, "", "PriceText").gameObject.tag = Tags.PriceText.ToString();
            PointerDownTrigger.Wire(icon, icon.GetComponent<TowerSelectorIcon>().OnPointerDown);
        }

        static void Power(Transform row, PowerupDescriptor pd, int i)
        {
            GameObject item = Item(row, pd.powerupType.ToString(), i);
            // Unlike Tower, the power selector gets no tag and keeps its Button's default
            // interactability, and its icon label reuses the name PowerSlotPriceText without a
            // tag.
            GameObject sel = Scenes.UI("Selector_" + pd.powerupType, item.transform, typeof(Image), typeof(Button), typeof(PowerSelector));
            PowerSelector ps = sel.GetComponent<PowerSelector>();
            ps.descriptorPrefab = pd;
            ps.duration = 0.3f;
            Scenes.Label(sel.transform, "", "PowerSlotPriceText");
            PointerDownTrigger.Wire(sel, ps.OnPointerDown);
            GameObject icon = Scenes.UI("Icon_" + pd.powerupType, item.transform, typeof(Image), typeof(PowerSelectorIcon));
            Scenes.Label(icon.transform, "", "PowerSlotPriceText");
            PointerDownTrigger.Wire(icon, icon.GetComponent<PowerSelectorIcon>().OnPointerDown);
        }
    }
}
