// Stand-in of the Unity engine (not Unity): values, components and static services that the game's scripts call.
// Nothing is drawn or played: an AudioSource only keeps whether it plays, a Sprite is blank placeholder art,
// PlayerPrefs are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        /// <summary>
        /// Prints full float values in this stub, unlike Unity, which rounds each component to a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public enum KeyCode { Escape = 27 }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public class Camera : Behaviour
    {
        // The camera whose GameObject is tagged "MainCamera".
        public static Camera main
        {
            // Ignores whether the Camera component is enabled in this stub, unlike Unity, which
            // returns only an enabled camera.
            get { return PlayerLoop.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class BoxCollider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string text ? text : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int number ? number : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void Save() { }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable and fixed at 1920 in this stub, unlike Unity, where Screen.height is read-only
        /// and gives the real screen.
        /// </summary>
        public static int height { get; set; } = 1920;
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return PlayerLoop.activeScene; } }

        public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = PlayerLoop.activeScene }; }

        public static void LoadScene(string sceneName) { PlayerLoop.RequestLoad(sceneName); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1;
        public Sprite sprite;
        public Color color;
        public bool preserveAspect;

        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Has a parameterless constructor here, unlike Unity, where one needs an EventSystem.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
