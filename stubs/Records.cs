// A stand-in for the Unity engine: rendering, sound, particles, animation and UI as plain records that
// the host can read. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        // What Graphics.Blit drew into this texture with.
        public Texture source;
        public Material material;
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Material : Object
    {
        public Color color;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 offset) ? offset : default;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            dest.source = source;
            dest.material = mat;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) => Host.Gizmos.Add((center, radius, color));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;

        /// <summary>
        /// The getter makes one material on first use and returns that same one after; Unity
        /// instead gives the renderer its own copy of the shared material.
        /// </summary>
        public Material material { get => shared ??= new Material(); set => shared = value; }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public float startWidth;
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>() is Camera c && c.enabled)?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        internal bool emitting = true;

        public EmissionModule emission => new EmissionModule { system = this };

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        /// <summary>
        /// Since nothing plays, isPlaying stays true until Stop; in Unity it turns false once the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        // The clips the host gives (Host.Clip), the one playing, how long it has played and how many
        // of its events are sent.
        internal readonly Dictionary<(string, int), (float time, string method)[]> clips = new Dictionary<(string, int), (float, string)[]>();
        internal (float time, string method)[] playing;
        internal float played;
        internal int sent;

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) != value && clips.TryGetValue((name, value), out var clip))
            {
                playing = clip;
                played = 0f;
                sent = 0;
            }
            integers[name] = value;
        }

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
    }

    public class GUIStyle
    {
    }

    public static class GUILayout
    {
        public static bool Button(string text) => Host.Clicked == text;
        public static void Label(string text, GUIStyle style) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1f;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        /// <summary>
        /// The switch is immediate and timeToReach is ignored, whereas Unity blends to the snapshot
        /// over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) => Host.ActiveSnapshot = this;
    }
}
