// A stand-in for the Unity engine: objects, components, transforms, coroutines, time, input and the
// application, written from the scripts' calls. The frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public string name { get; set; }

        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && exists.alive;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)Engine.Clone(source, position, rotation)[original];
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (!isPrefab) Engine.Awake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
            foreach (Component c in components) if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also takes a path through the hierarchy
        /// written with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

        /// <summary>
        /// A tag that no object carries gives null here, even one the project never defined, unlike
        /// Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        internal override bool alive => !destroyed && owner != null && !owner.destroyed;

        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public bool CompareTag(string tag) => owner.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>
        /// Setting this only stores the flag, unlike Unity, which also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get => isEnabled; set => isEnabled = value; }
        public bool isActiveAndEnabled => isEnabled && alive;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs to its first yield at once; the frame loop resumes it after Update.
            if (routine.MoveNext()) coroutines.Add(routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
    }

    public class Transform : Component
    {
        Vector3 local;
        Quaternion localTurn = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // Unlike Unity, the parent's scale is left out: a child at local (1,0,0) under an
            // unrotated parent at the origin scaled by 2 sits one unit away here and two in Unity.
            get => parentTransform == null ? local : parentTransform.position + parentTransform.rotation * local;
            set => local = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        internal Quaternion localRotation { get => localTurn; set => localTurn = value; }

        public Quaternion rotation
        {
            get => parentTransform == null ? localTurn : parentTransform.rotation * localTurn;
            set => localTurn = parentTransform == null ? value.normalized : Quaternion.Inverse(parentTransform.rotation) * value.normalized;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps the world position and rotation, as Unity does.
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (value != null && value.gameObject.isPrefab) Engine.MakePrefab(gameObject);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped, unlike Unity's attribute, which keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        static float scale = 1f;

        public static float timeScale { get => scale; set => scale = value; }
        public static float deltaTime => Host.FrameTime * scale;
        // The physics step setting: one frame at the default frame time, as the stand-in steps once a
        // frame. Unlike deltaTime it does not follow the frame time.
        public static float fixedDeltaTime { get; } = 1f / 60f;
        public static float time { get; internal set; }
        internal static float realtimeSinceStartup { get; set; }
    }

    public enum KeyCode
    {
        None, Space, Escape, Delete, A, D, E, P, Q, R, S, W, UpArrow, DownArrow, Keypad4, Keypad5, KeypadEnter,
        Mouse0, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));

        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis not set up in the input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        // "joystick button 5" is KeyCode.JoystickButton5.
        static KeyCode Key(string name) => Enum.Parse<KeyCode>(name.Replace(" ", ""), true);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath { get; internal set; } = ".";

        public static void Quit() => Host.Quitting = true;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
