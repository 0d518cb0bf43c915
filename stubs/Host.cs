// The host part of the engine stand-in: what the example and the tests use to do the engine's part
// (run frames, press keys, set the build list, the data folder and the scripts' order, make prefabs,
// give clips and UI events, use the editor, and reset the whole world between tests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 60f;
        public static bool Quitting;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<RenderTexture> Rendered = new List<RenderTexture>();
        public static readonly List<(Vector3 center, float radius, Color color)> Gizmos = new List<(Vector3, float, Color)>();
        public static AudioMixerSnapshot ActiveSnapshot;
        public static readonly List<EditorWindow> Windows = new List<EditorWindow>();
        public static EditorWindow Shown;
        public static string PickedFile;
        internal static string Clicked;
        internal static string Typed;
        // The script execution order by type, as the project's settings give it; 0 for the others.
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        static readonly Dictionary<GameObject, (Component target, string method)> wired = new Dictionary<GameObject, (Component, string)>();

        public static IEnumerable<GameObject> Objects => Engine.objects.ToList();

        public static void SetBuildList(params string[] scenes)
        {
            SceneManager.build.Clear();
            SceneManager.build.AddRange(scenes);
        }

        public static void SetDataPath(string path) => Application.persistentDataPath = path;

        // Loads a scene at once, as the engine does at start.
        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            SceneManager.Switch();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count && !Quitting; i++) Engine.Frame();
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.up.Add(key);
        }

        // Holds exactly these keys: presses the new ones and releases the others.
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            foreach (KeyCode key in Input.held.Except(keys).ToList()) Release(key);
            foreach (KeyCode key in keys) Press(key);
        }

        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        // An object kept out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            Engine.MakePrefab(prefab);
            return prefab;
        }

        // Gives the animator a clip for one value of an integer parameter: it starts when the parameter
        // is set to that value, and sends each event's method to the object's scripts once its time in
        // seconds has passed, as an animation event does.
        public static void Clip(Animator animator, string parameter, int value, params (float time, string method)[] events) =>
            animator.clips[(parameter, value)] = events;

        // Wires a UI element's click, or an input field's submit, to a script's method, as a scene does.
        public static void Wire(GameObject element, Component target, string method) => wired[element] = (target, method);

        // Clicks a UI element; false when the scene wires no click there.
        public static bool Click(GameObject element)
        {
            if (!element || !wired.TryGetValue(element, out var call)) return false;
            Engine.Send(call.target, call.method);
            return true;
        }

        // Types the text into the input field and submits it.
        public static bool Submit(InputField field, string text)
        {
            field.text = text;
            return Click(field.gameObject);
        }

        public static void DrawGizmos()
        {
            Gizmos.Clear();
            foreach (MonoBehaviour b in Engine.Behaviours()) Engine.Send(b, "OnDrawGizmos");
        }

        // Runs the [MenuItem] method of that path; false when there is none.
        public static bool RunMenuItem(string path)
        {
            MethodInfo item = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Host).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m.GetCustomAttribute<MenuItem>()?.menuItem == path);
            item?.Invoke(null, null);
            return item != null;
        }

        // Draws the shown window's GUI once with the label clicked.
        public static void Click(string label)
        {
            Clicked = label;
            MethodInfo onGui = Shown.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            onGui.Invoke(Shown, null);
            Clicked = null;
        }

        // Draws the shown window's GUI once with the text typed into its text field.
        public static void Type(string text)
        {
            Typed = text;
            Click((string)null);
            Typed = null;
        }

        public static void Reset()
        {
            Engine.Clear();
            SceneManager.Reset();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.axes.Clear();
            FrameTime = 1f / 60f;
            Time.timeScale = 1f;
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Screen.SetResolution(1920, 1080, true);
            Cursor.visible = true;
            Quitting = false;
            Errors.Clear();
            Gizmos.Clear();
            Windows.Clear();
            Shown = null;
            PickedFile = null;
            ActiveSnapshot = null;
            ExecutionOrder.Clear();
            wired.Clear();
        }
    }
}
