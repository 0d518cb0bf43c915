// A stand-in for the Unity editor: menu items, windows and the few GUI calls the editor scripts make,
// answered by the host (Host.RunMenuItem, Host.Click, Host.PickedFile).
using System;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MenuItem : Attribute
    {
        public readonly string menuItem;

        public MenuItem(string itemName) { menuItem = itemName; }
    }

    public class EditorWindow : UnityEngine.Object
    {
        public static EditorWindow GetWindow(Type t)
        {
            EditorWindow window = UnityEngine.Host.Windows.Find(w => w.GetType() == t);
            if (window == null) UnityEngine.Host.Windows.Add(window = (EditorWindow)Activator.CreateInstance(t, true));
            return window;
        }

        public void Show() => UnityEngine.Host.Shown = this;
    }

    public static class EditorUtility
    {
        public static string OpenFilePanel(string title, string directory, string extension) => UnityEngine.Host.PickedFile ?? "";
    }

    public static class EditorGUILayout
    {
        public static string TextField(string label, string text) => UnityEngine.Host.Typed ?? text;
    }

    public static class EditorStyles
    {
        public static UnityEngine.GUIStyle boldLabel = new UnityEngine.GUIStyle();
    }
}
