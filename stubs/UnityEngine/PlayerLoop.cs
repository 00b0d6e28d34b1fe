// Stand-in for the game engine: the frame loop and scene loading that the engine runs.
// Not an engine API: the host (the example or a test) drives the game through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;

        /// <summary>Scene names in build order: the index is Application.loadedLevel.</summary>
        public static List<string> scenes = new List<string>();
        /// <summary>Builds the named scene's objects; Awake runs once it returns.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>Every object in the scene, inactive ones included, for the host to look at.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.asset).ToList();

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var mb in Scripts())
                if (Live(mb) && !mb.started) { mb.started = true; mb.Call("Start", null); }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var mb in Scripts())
                    if (Live(mb) && mb.started) mb.Call(message, null);
            foreach (var mb in Scripts())
            {
                foreach (var inv in mb.invokes.ToList())
                {
                    if (mb.destroyed || inv.due > Time.time || !mb.invokes.Remove(inv)) continue;
                    if (inv.repeat >= 0) mb.invokes.Add((inv.method, inv.due + Math.Max(inv.repeat, 1e-3f), inv.repeat));
                    mb.Call(inv.method, null);
                }
                foreach (var r in mb.routines.ToList())
                    if (!mb.destroyed && r.resume <= Time.time && mb.routines.Remove(r)) mb.Step(r.routine);
            }
            foreach (var mb in Scripts())
                if (Live(mb) && mb.started) mb.Call("OnGUI", null);
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length for that many seconds.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Marks a built object as a prefab: an asset out of the scene, used only to clone.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.asset = true;
            return go;
        }

        /// <summary>Destroys every object and clears the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Object.Destroy(go);
            objects.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            AudioListener.volume = 1;
            Screen.width = 1280;
            Screen.height = 800;
        }

        internal static void LoadLevel(string name)
        {
            foreach (var go in objects.ToList())
                if (go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
            Application.loadedLevel = scenes.IndexOf(name);
            Application.loadedLevelName = name;
            loading = true;
            try { sceneBuilder?.Invoke(name); }
            finally { loading = false; }
            for (int i = 0; i < objects.Count; i++) Wake(objects[i], true);
        }

        static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;

        /// <summary>Awake and OnEnable for the object's scripts; onlyNew skips those already awake.</summary>
        internal static void Wake(GameObject go, bool onlyNew)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (loading || mb.destroyed || !go.activeInHierarchy || (onlyNew && mb.awoken)) continue;
                if (!mb.awoken) { mb.awoken = true; mb.Call("Awake", null); }
                if (mb.enabled && !mb.destroyed && go.activeInHierarchy) mb.Call("OnEnable", null);
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                mb.routines.Clear();
                if (mb.awoken && mb.enabled) mb.Call("OnDisable", null);
            }
        }
    }
}
