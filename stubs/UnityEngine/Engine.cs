// A plain stand-in for the Unity engine, written for the scripts in src/: the members that they
// call, and, in Engine, the engine's own part that the host drives (scenes, frames, messages).
// There is no renderer, no audio and no real physics engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>False for null and for a destroyed object, as in the engine.</summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (!obj.destroyed) Engine.doomed[obj] = Engine.doomed.TryGetValue(obj, out var left) ? Math.Min(left, t) : t;
        }

        /// <summary>A copy of the GameObject with its tag and each component's fields, in the active scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            (copy.scene = SceneManager.GetActiveScene()).objects.Add(copy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
            foreach (var b in copy.components.OfType<MonoBehaviour>()) { b.awake = true; b.Send("Awake"); }
            return copy;
        }

        /// <summary>The components of type T on the active objects of the loaded scenes.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.loaded.SelectMany(s => s.objects).Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal Scene scene;
        bool active = true;

        /// <summary>Made while a scene loads, it belongs to that scene; else it is an asset (a prefab).</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            (scene = Engine.loading)?.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        /// <summary>Calls the message by name, private ones included, as the engine does.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parent_;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>A child's position follows its parent's; rotation is not inherited.</summary>
        public Transform parent
        {
            get => parent_;
            set { var p = position; parent_ = value; position = p; }
        }

        public Vector3 position
        {
            get => parent_ is null ? local : parent_.position + local;
            set => local = parent_ is null ? value : value - parent_.position;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Transform target)
        {
            if (target is null) return;
            var d = target.position - position;
            const float deg = 180f / MathF.PI;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
        }
    }

    public class Animator : Component
    {
        /// <summary>The bools set so far, for the host to show.</summary>
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public enum KeyCode { None, Space, Escape, M, Q, W }

    public static class Input
    {
        /// <summary>The keys held in the last frame, by name; the host clears it to release them.</summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        internal static void Next(string[] keys)
        {
            down = keys.Where(k => !held.Contains(k)).ToHashSet();
            held.Clear();
            held.UnionWith(keys);
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static float GetAxisRaw(string axisName) => (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        /// <summary>Set by Quit, for the host to read; nothing ends the process.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SerializeFieldAttribute : Attribute { }

    /// <summary>The engine's own part: scenes by build index, and one frame at a time.</summary>
    public static class Engine
    {
        /// <summary>The code that makes each scene's objects, by build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<Scene> loaded = new List<Scene>();
        internal static Scene active, loading;
        internal static readonly List<Action> sceneChanges = new List<Action>();
        internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();

        internal static Scene Load(int buildIndex)
        {
            var scene = new Scene { buildIndex = buildIndex };
            loaded.Add(scene);
            loading = scene;
            scenes[buildIndex]();
            loading = null;
            return scene;
        }

        internal static void Unload(Scene scene)
        {
            loaded.Remove(scene);
            scene.objects.ForEach(go => go.destroyed = true);
        }

        /// <summary>
        /// One frame of the given length with those keys held: Awake and Start of what is new, FixedUpdate
        /// and a physics step unless time is frozen, Update, the due destroys, then the scene changes.
        /// </summary>
        public static void Frame(float length, params string[] keys)
        {
            Input.Next(keys);
            Time.deltaTime = length * Time.timeScale;
            var behaviours = Behaviours();
            behaviours.ForEach(b => Call(b, null));
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(b => Call(b, "FixedUpdate"));
                Physics.Step(Time.deltaTime);
            }
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (var go in doomed.Keys.ToList())
            {
                if ((doomed[go] -= Time.deltaTime) > 0) continue;
                doomed.Remove(go);
                go.destroyed = true;
                go.scene?.objects.Remove(go);
            }
            sceneChanges.ForEach(change => change());
            sceneChanges.Clear();
            Behaviours().ForEach(b => Call(b, null));
        }

        static List<MonoBehaviour> Behaviours() => loaded.SelectMany(s => s.objects).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Sends a message to a behaviour of an active object, after its Awake and Start.</summary>
        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (b.gameObject.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.started)
            {
                b.started = true;
                if (!b.awake) { b.awake = true; b.Send("Awake"); }
                b.Send("Start");
            }
            if (message != null) b.Send(message, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        public int buildIndex;
        internal readonly List<GameObject> objects = new List<GameObject>();
    }

    /// <summary>Each change takes effect between frames, at the end of the current one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.sceneChanges.Add(() =>
            {
                if (mode == LoadSceneMode.Single) Engine.loaded.ToList().ForEach(Engine.Unload);
                var scene = Engine.Load(sceneBuildIndex);
                if (mode == LoadSceneMode.Single) Engine.active = scene;
            });

        public static void UnloadSceneAsync(int sceneBuildIndex) =>
            Engine.sceneChanges.Add(() => Engine.loaded.Where(s => s.buildIndex == sceneBuildIndex).ToList().ForEach(Engine.Unload));

        public static Scene GetActiveScene() => Engine.active;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public void SetText(string format, float arg0) => text = string.Format(CultureInfo.InvariantCulture, format, arg0);
    }
}
