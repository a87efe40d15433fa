using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A01's tutorial steps, put before its own waves: "Tut_A01_Hire" (text tut_a01_1, pointer on the first tower
    /// slot, coffee spawner off; done when an HR junior is placed), "Tut_A01_Coffee" (text tut_a01_2, the coffee
    /// counter slides in through an ActivateGUIPart, coffee spawner on; done at 60 coffee) and "Tut_A01_Enemies",
    /// which leaves the pop-up "Popup_A01": its child "PauseObject" pauses the game when the first hipsters are near
    /// (parent Animator "ZoomIn", text tut_a01_3 with continue) and a tap on it resumes.
    /// </summary>
    public static partial class Prefabs
    {
        static TutorialWave Step(Transform waves, string name, string token)
        {
            TutorialWave t = WaveParts(Scenes.Obj(name, waves, typeof(TutorialWave)).GetComponent<TutorialWave>());
            t.tutorialToken = token;
            t.demageCondition = 1f;
            t.delayIn = 0.5f;
            return t;
        }

        /// <summary>An ActivateGUIPart prefab: on Start it slides the part in (childIdx -1: the whole panel).</summary>
        internal static GameObject ActivateGUIPartPrefab(GUIPartsActivation part)
        {
            GameObject go = Part("ActivateGUIPart_" + part, null, typeof(ActivateGUIPart));
            ActivateGUIPart a = go.GetComponent<ActivateGUIPart>();
            a.activateGUIPart = part;
            a.childIdx = -1;
            return go;
        }

        /// <summary>The pop-up's zoom controller: Hidden, ZoomIn (trigger), Shown; ZoomOut (trigger, from any state). A
        /// method given as shown is sent as the zoom-in begins.</summary>
        internal static AnimController PopupController(string name, string shown = null)
        {
            var c = new AnimController(name);
            c.State("Hidden", 1f, loop: true);
            AnimState zoomIn = c.State("ZoomIn", 0.5f);
            if (shown != null)
                zoomIn.Event(0f, shown);
            c.State("Shown", 1f, loop: true);
            c.State("ZoomOut", 0.5f);
            c.Transition("Hidden", "ZoomIn").Trigger("ZoomIn");
            c.Transition("ZoomIn", "Shown").ExitTime();
            c.AnyState("ZoomOut").Trigger("ZoomOut");
            c.Transition("ZoomOut", "Hidden").ExitTime();
            return c;
        }

        /// <summary>A pop-up: root with the zoom Animator, child "PauseObject" with a collider the player taps, off until
        /// the zoom-in shows it (the clip's curve, ColliderCurve).</summary>
        internal static GameObject PausePopup(string name, string token, float delay, Vector3 position)
        {
            GameObject root = Part(name, null, typeof(Animator), typeof(ColliderCurve));
            root.transform.position = position;
            Animated(root, PopupController(name, "ColliderOn"));
            GameObject po = Part("PauseObject", root.transform, typeof(PauseObject), typeof(SpriteRenderer));
            po.transform.localPosition = new Vector3(0f, 0f, -10f);
            root.GetComponent<ColliderCurve>().target = Box<BoxCollider2D>(po, 3f, 2f);
            root.GetComponent<ColliderCurve>().target.enabled = false;
            PauseObject p = po.GetComponent<PauseObject>();
            p.delay = delay;
            p.tutorialToken = token;
            p.showTapToContinue = true;
            return root;
        }

        static GameObject a01Coffee, a01Popup;

        public static void TutorialA01(Transform waves)
        {
            TutorialWave hire = Step(waves, "Tut_A01_Hire", "tut_a01_1");
            hire.canvasPointerHandActivation = PointerHandActivation.A01_TowerSlot1;
            hire.towerAmount = 1;
            hire.requiredTowerType = TowerTypes.HR_Junior;
            hire.coffeeLogic = CoffeeSpawnerLogic.Disable;

            TutorialWave coffee = Step(waves, "Tut_A01_Coffee", "tut_a01_2");
            coffee.coffeeLogic = CoffeeSpawnerLogic.Enable;
            coffee.coffeAmount = 60;
            if (a01Popup == null)
            {
                a01Coffee = ActivateGUIPartPrefab(GUIPartsActivation.CoffeeCounter);
                a01Popup = PausePopup("Popup_A01", "tut_a01_3", 4f, new Vector3(0f, -1f, 0f));
            }
            coffee.instantiatePrefabs = new[] { a01Coffee };

            TutorialWave enemies = Step(waves, "Tut_A01_Enemies", string.Empty);
            enemies.waveDuration = 0.5f;
            enemies.instantiatePrefabs = new[] { a01Popup };
        }
    }
}
