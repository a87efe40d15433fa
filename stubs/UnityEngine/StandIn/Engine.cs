// The engine stand-in's own host-facing class (not part of the engine's API): scenes, frames, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Engine
    {
        static partial void BeginFrameInput();
        static partial void EndFrameInput();
        static partial void StepPhysics();
        static partial void StepAnimation(float dt);
        static partial void StepTweens(float dt);
        static partial void ResetInput();
        static partial void ResetPhysics();
        static partial void ResetAnimation();
        static partial void ResetTweens();

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static string pendingScene;
        static int deferDepth;
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; }
        static double fixedAccum;

        /// <summary>The loaded scene's name ("" before the first load).</summary>
        public static string CurrentScene { get; private set; } = "";
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }
        /// <summary>Exceptions thrown by the game's messages, coroutines and invokes (logged, then the frame goes on, as in the engine).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Registers a scene builder; registration order gives the build index for LoadLevel(int).</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static void RequestLoad(string name)
        {
            if (name == null || SceneIndex(name) < 0) { Debug.LogError($"Scene '{name}' is not registered."); return; }
            pendingScene = name;
        }

        /// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes (prefabs stay), the builder runs,
        /// then Awake/OnEnable of the new objects and SceneManager.sceneLoaded. Start comes with the next Step.</summary>
        public static void LoadScene(string name)
        {
            int i = SceneIndex(name);
            if (i < 0) throw new ArgumentException($"Scene '{name}' is not registered.");
            foreach (var g in GameObject.live.ToArray())
                if (!g.standInDestroyed && g.tr.parentT == null && !g.standInKeep && !g.standInAsset) DestroyNow(g);
            pendingScene = null;
            CurrentScene = name;
            Build(scenes[i].build);
            SceneManager.RaiseLoaded();
        }

        /// <summary>Runs build with Awake/OnEnable held back until it ends (as a scene's objects wake only once all are
        /// laid out), so the host can set fields after AddComponent.</summary>
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth > 0) return;
            var list = deferred.ToArray(); deferred.Clear();
            foreach (var mb in list) if (!mb.standInDestroyed && mb.go.activeInHierarchy) Activate(mb);
        }

        /// <summary>A prefab: an object that is never awake, updated or found, only instantiated. Children parented under it
        /// are prefab parts too (build them inside Build or LoadScene's builder so that nothing wakes before they are parented).</summary>
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            var g = new GameObject(name, typeof(Transform), false) { standInAsset = true };
            foreach (var t in components) g.AddComponent(t);
            return g;
        }

        public static void SetScreenSize(int w, int h) { Screen.width = w; Screen.height = h; }

        /// <summary>One frame: time, input, Starts, FixedUpdate, Update, physics, animation, coroutines and invokes,
        /// tweens, end of input, OnPreCull, deferred destroys, pending scene load.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.dt = dt * Time.scale; Time.now += Time.dt;
            BeginFrameInput();
            RunStarts();
            fixedAccum += Time.dt;
            Time.inFixed = true;
            try { while (fixedAccum >= Time.fixedDeltaTime - 1e-6) { fixedAccum -= Time.fixedDeltaTime; CallAll("FixedUpdate"); } }
            finally { Time.inFixed = false; }
            CallAll("Update");
            StepPhysics();
            StepAnimation(Time.deltaTime);
            RunCoroutines();
            StepTweens(Time.deltaTime);
            EndFrameInput();
            CallAll("OnPreCull");
            RunDestroys();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>Steps frames of dt (unscaled) until the given seconds have passed, or the game quits.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < n && !QuitRequested; i++) Step(dt);
        }

        /// <summary>Destroys every object (DontDestroyOnLoad and prefabs too), forgets the scenes, puts time back to 0,
        /// resets the other parts and reloads PlayerPrefs from their file.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.live.ToArray()) if (!g.standInDestroyed && g.tr.parentT == null) DestroyNow(g);
            foreach (var g in GameObject.live) { g.standInDestroyed = true; foreach (var c in g.components) c.standInDestroyed = true; }
            GameObject.live.Clear();
            scenes.Clear(); pendingScene = null; CurrentScene = ""; QuitRequested = false;
            deferred.Clear(); pendingStart.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); Errors.Clear();
            deferDepth = 0; fixedAccum = 0;
            Time.now = 0; Time.dt = 0; Time.scale = 1f; Time.frameCount = 0; Time.fixedDeltaTime = 0.02f;
            SetScreenSize(1920, 1080);
            SceneManager.ClearEvents();
            ResetInput(); ResetPhysics(); ResetAnimation(); ResetTweens();
            PlayerPrefs.Reload();
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>The method of that name on the most derived type, private ones too (null if none).</summary>
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (messages.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return messages[(t, name)] = m;
        }

        /// <summary>Calls the named method on mb (with arg when it takes one parameter); false if it has none.</summary>
        public static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }
        internal static void Report(Exception e) { Errors.Add(e); Debug.LogException(e); }

        static void CallAll(string name)
        {
            foreach (var g in GameObject.live.ToArray())
            {
                if (g.standInDestroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.standInStarted && mb.m_Enabled && !mb.standInDestroyed && g.activeInHierarchy
                        && FindMethod(mb.GetType(), name) != null) Send(mb, name);
            }
        }

        // ---- activation ----
        /// <summary>Awake (once), then OnEnable if enabled, and Start queued; deferred while a Build runs.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (deferDepth > 0 && !mb.standInAwoken) { if (!deferred.Contains(mb)) deferred.Add(mb); return; }
            if (!mb.standInAwoken) { mb.standInAwoken = true; Send(mb, "Awake"); }
            if (!mb.m_Enabled || mb.standInDestroyed || !mb.go.activeInHierarchy) return;
            Send(mb, "OnEnable");
            if (!mb.standInStarted && !mb.standInStartQueued) { mb.standInStartQueued = true; pendingStart.Add(mb); }
        }
        internal static void Deactivate(MonoBehaviour mb)
        {
            if (mb.standInAwoken) Send(mb, "OnDisable");
        }
        internal static void ActivateTree(GameObject root)
        {
            var list = new List<GameObject>(); root.Subtree(list, false);
            foreach (var g in list)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && g.activeInHierarchy) Activate(mb);
        }
        /// <summary>Runs change (activeSelf or parent) and sends Awake/OnEnable or OnDisable where activeInHierarchy changed.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            var list = new List<GameObject>(); root.Subtree(list, true);
            var was = list.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < list.Count; i++)
            {
                var g = list[i];
                if (g.activeInHierarchy == was[i] || g.standInDestroyed) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || c.standInDestroyed) continue;
                    if (was[i]) { if (mb.m_Enabled) Deactivate(mb); StopCoroutines(mb); }
                    else if (g.activeInHierarchy) Activate(mb);
                }
            }
        }
        static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (c.owner == mb) c.done = true; }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && pendingStart.Count > 0; round++)
            {
                var list = pendingStart.ToArray(); pendingStart.Clear();
                foreach (var mb in list)
                {
                    mb.standInStartQueued = false;
                    if (mb.standInStarted || mb.standInDestroyed || !mb.m_Enabled || !mb.go.activeInHierarchy) continue;
                    mb.standInStarted = true;
                    Send(mb, "Start");
                }
            }
        }

        // ---- coroutines, invokes ----
        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.go.activeInHierarchy) c.done = true;
                if (c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.now + 1e-6 || !invokes.Remove(inv)) continue;
                if (inv.owner != null) Send(inv.owner, inv.method);
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj)
        {
            if (obj == null || obj.standInDestroyQueued) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            obj.standInDestroyQueued = true;
            destroyQueue.Add(obj);
        }
        static void RunDestroys()
        {
            for (int round = 0; round < 100 && destroyQueue.Count > 0; round++)
            {
                var list = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        /// <summary>Destroys at once: OnDisable (if active and enabled) and OnDestroy (if awake), children too.</summary>
        public static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                var list = new List<GameObject>(); g.Subtree(list, true);
                foreach (var x in list)
                    if (x.activeInHierarchy)
                        foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb && mb.m_Enabled && !mb.standInDestroyed) Deactivate(mb);
                foreach (var x in list)
                    foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb && mb.standInAwoken && !mb.standInDestroyed) Send(mb, "OnDestroy");
                g.tr.parentT?.children.Remove(g.tr);
                foreach (var x in list)
                {
                    foreach (var c in x.components) { c.standInDestroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
                    x.standInDestroyed = true;
                    GameObject.live.Remove(x);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_Enabled && mb.go.activeInHierarchy) Deactivate(mb);
                    if (mb.standInAwoken) Send(mb, "OnDestroy");
                    StopCoroutines(mb);
                }
                c.go.components.Remove(c);
                c.standInDestroyed = true;
            }
            else obj.standInDestroyed = true;
        }
    }
}
