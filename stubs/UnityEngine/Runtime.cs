// Stand-in for the Unity 4 engine: time, touch input, camera, screen, level loading, log, rendering parts, particles, sound clips, PlayerPrefs and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
        public static float unscaledDeltaTime = Engine.Step;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> current = new List<Touch>();

        public static Touch[] touches { get { return current.ToArray(); } }

        public static int touchCount { get { return current.Count; } }

        public static Touch GetTouch(int index) { return current[index]; }
    }

    // An orthographic camera; orthographicSize is half the height of the view in world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 10f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            // Ignores the camera's rotation; Unity's projection turns with the camera.
            float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * width, c.y + (position.y / Screen.height - 0.5f) * height, c.z + position.z);
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        // The level is loaded at the end of the frame, by the host's loader.
        public static void LoadLevel(string name) { Engine.levelRequest = name; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop with no argument act only on this system here; in Unity they also play or
        /// stop the children.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void Stop(bool withChildren)
        {
            Stop();
            if (!withChildren) return;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.particleSystem != null) child.gameObject.particleSystem.Stop(true);
            }
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public class AudioClip : Object
    {
    }

    // Kept in memory for the life of the program, across level loads.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent here adds only the one component; Unity also adds
        /// the required one.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
