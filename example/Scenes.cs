using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The build list (registration order = build index) and the small layout helpers the scene builders share.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("_TITLE", () => { GameLogicObject.Ensure(); TitleScene.Build(); });
            Engine.RegisterScene("_MAP", () => { GameLogicObject.Ensure(); MapScene.Build(); });
            foreach (LevelIDs id in Enum.GetValues(typeof(LevelIDs)))
            {
                string name = id.ToString();
                Engine.RegisterScene(name, () => { GameLogicObject.Ensure(); LevelScene.Build(name); });
            }
            Engine.RegisterScene("_OUTRO", () => { GameLogicObject.Ensure(); OutroScene.Build(); });
        }

        /// <summary>A scene object (or a prefab part, under a prefab) with a plain Transform.</summary>
        public static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A UI object (RectTransform, no size: the host points at it directly).</summary>
        public static GameObject UI(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            foreach (Type t in components)
                go.AddComponent(t);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A prefab asset with a RectTransform (never awake or found, only instantiated).</summary>
        public static GameObject UIPrefab(string name, params Type[] components)
        {
            GameObject go = Engine.NewPrefab(name, typeof(RectTransform));
            foreach (Type t in components)
                go.AddComponent(t);
            return go;
        }

        public static Text Label(Transform parent, string text, string name = "Text")
        {
            Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A button with an Image and a label; onClick (if given) is its listener.</summary>
        public static Button Button(string name, Transform parent, string label = null, UnityAction onClick = null)
        {
            Button b = UI(name, parent, typeof(Image), typeof(UnityEngine.UI.Button)).GetComponent<Button>();
            if (label != null)
                Label(b.transform, label);
            if (onClick != null)
                b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>Wires the button to target.method(arg), as the engine's saved call with an argument does.</summary>
        public static Button Call(Button b, MonoBehaviour target, string method, object arg)
        {
            PersistentCall c = b.gameObject.AddComponent<PersistentCall>();
            c.target = target;
            c.method = method;
            c.arg = arg;
            b.onClick.AddListener(c.Invoke);
            return b;
        }

        /// <summary>"Main Camera" tagged MainCamera, orthographic, with the game's Custom2DRaycaster.</summary>
        public static Camera MainCamera(float size = 5f)
        {
            GameObject go = Obj("Main Camera", null, typeof(Camera), typeof(Custom2DRaycaster));
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -100);
            Camera cam = go.GetComponent<Camera>();
            cam.orthographicSize = size;
            return cam;
        }

        /// <summary>The event system and a canvas tagged Canvas with a GraphicRaycaster.</summary>
        public static GameObject Canvas(string name = "Canvas")
        {
            if (UnityEngine.Object.FindObjectOfType<EventSystem>() == null)
                Obj("EventSystem", null, typeof(EventSystem));
            GameObject canvas = UI(name, null, typeof(Canvas), typeof(GraphicRaycaster));
            canvas.tag = Tags.Canvas.ToString();
            return canvas;
        }

        /// <summary>A one-shot sound object (what buttons instantiate as their sound).</summary>
        public static GameObject SoundPrefab(string name)
        {
            GameObject go = Engine.NewPrefab(name, typeof(AudioSource));
            go.GetComponent<AudioSource>().clip = Blank.Clip(name);
            return go;
        }
    }

    /// <summary>
    /// A button's saved call with an argument (the engine keeps target, method and argument with the button), so a
    /// cloned window's button calls the clone's own component.
    /// </summary>
    public class PersistentCall : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;
        public object arg;

        public void Invoke()
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            m.Invoke(target, new[] { arg });
        }
    }
}
