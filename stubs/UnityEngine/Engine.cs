// A plain stand-in for the Unity engine: the frame loop, scene loading, input, time, files and logs.
// EngineStandIn holds the few members that Unity lacks, for the player and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineStandIn
    {
        public const int ScreenWidth = 600, ScreenHeight = 960;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<GameObject> covers = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static bool building;
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrefectureGame");

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; set; }
        /// <summary>Names of the clips that started playing since the list was last cleared.</summary>
        public static readonly List<string> SoundsStarted = new List<string>();

        public static string DataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static bool HasScene(string name) => name != null && scenes.ContainsKey(name);

        /// <summary>Every object of the scene, kept ones too, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        /// <summary>The object takes the whole screen for UI raycasts while it is active.</summary>
        public static void CoverScreen(GameObject go) => covers.Add(go);

        /// <summary>Takes the object out of the scene, as a prefab asset is.</summary>
        public static void MakePrefab(GameObject go) => go.prefab = true;

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void Tap(Vector3 screenPoint)
        {
            Input.mouseDown = true;
            Input.mousePosition = screenPoint;
        }

        internal static void LoadScene(string name)
        {
            if (!HasScene(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        /// <summary>One frame: Start for new behaviours, Update for all active ones, then destroys and a pending scene load.</summary>
        public static void RunFrame()
        {
            var behaviours = Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled) continue;
                b.started = true;
                call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started))
                if (b.isActiveAndEnabled) call(b, "Update");
            Input.keys.Clear();
            Input.mouseDown = false;
            destroyPending();
            if (pendingScene != null)
            {
                SceneName = pendingScene;
                pendingScene = null;
                foreach (var go in roots.Where(go => !go.kept).ToList()) Object.Destroy(go);
                destroyPending();
                covers.RemoveAll(go => go.gone);
                building = true;
                try { scenes[SceneName](); } finally { building = false; }
                foreach (var go in roots.ToList()) AwakeNew(go);
                destroyPending();
            }
        }

        static void destroyPending()
        {
            foreach (var go in destroyed.OfType<GameObject>().ToList())
            {
                if (go.transform.parent == null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
                markGone(go);
            }
            destroyed.Clear();
        }

        static void markGone(GameObject go)
        {
            go.gone = true;
            foreach (var child in go.transform.children) markGone(child.gameObject);
        }

        // Awake for each behaviour of the object and its children that has just become active.
        internal static void AwakeNew(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                call(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) AwakeNew(child.gameObject);
        }

        // The most derived method of that name, private ones too, as Unity calls it; an error is logged.
        static void call(MonoBehaviour b, string method)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(b, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 30;
    }

    public enum KeyCode
    {
        None, Escape, Return, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // One frame's input: keys and mouse button 0; there are no touches.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => keys.Count > 0 || mouseDown;
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath => EngineStandIn.DataPath;
        public static void Quit() => EngineStandIn.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    // Kept in a file of the data folder, written on each change, so settings last between runs.
    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) =>
            read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = read();
            prefs[key] = value.ToString();
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
        public string text => Encoding.UTF8.GetString(bytes);
    }

    // Reads the Resources folder beside the program: PATH.txt as a TextAsset, PATH.png as a Sprite.
    public static class Resources
    {
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt")) return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file + ".txt") };
            if (File.Exists(file + ".png")) return new Sprite { name = Path.GetFileName(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame; an unknown name is logged and nothing changes.</summary>
        public static void LoadScene(string sceneName) => EngineStandIn.LoadScene(sceneName);
    }
}
