// Stand-in for Unity's engine: time, input, screen, camera, 2D colliders, renderers, sound, saved
// preferences and the small services the scripts call. What a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The host's step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>Scaled time since the start; Invoke, coroutines and WaitForSeconds run on it.</summary>
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public enum KeyCode { Escape = 27, R = 114 }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool held;
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButton(int button) => button == 0 && held;
        /// <summary>True in the one frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    /// <summary>An orthographic camera: world and screen points from its position, size and rect.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        float HalfWidth => orthographicSize * Screen.width * rect.width / (Screen.height * rect.height);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - .5f) * 2 * HalfWidth, p.y + (v.y - .5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            float vx = (w.x - p.x) / (2 * HalfWidth) + .5f, vy = (w.y - p.y) / (2 * orthographicSize) + .5f;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
            => ViewportToWorldPoint(new Vector3((s.x / Screen.width - rect.x) / rect.width, (s.y / Screen.height - rect.y) / rect.height, s.z));
    }

    /// <summary>A box of size and offset, scaled with its object.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Rect Box()
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y);
            return new Rect(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
        }
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>Stands as a thin box along the edge.</summary>
    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Art is a placeholder: a sprite is its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("Sound: " + name);
    }

    /// <summary>Nothing is drawn here; Play only marks the burst.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set, unlike a non-looping Unity system, which stops when its
        /// particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class CanvasGroup : Component
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Mathf.Clamp01(value); }
    }

    /// <summary>Kept in the file the host names; a missing key reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] kv = line.Split('\t', 2);
                if (kv.Length == 2) values[kv[0]] = kv[1];
            }
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            // Each Set rewrites the whole file at once, where Unity writes PlayerPrefs on Save or
            // when the application quits.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static int GetInt(string key) => values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0;
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static string GetString(string key) => values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : "";
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public properties and public fields but no private ones, unlike
        /// JsonUtility, which writes public and SerializeField fields and no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The required type is never added here, while Unity's AddComponent adds it when the object
    /// lacks it.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
