// Stand-in for the Unity engine: Debug, Application, PlayerPrefs, Input, Camera, scenes, audio and 2D physics components as plain data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        // One line per call: Log to stdout, errors to stderr.
        static string Line(object message) => (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace('\n', ' ');

        public static void Log(object message) { Console.WriteLine(Line(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Line(message)); }

        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            LogError(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer, IPhonePlayer, Android, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, WP8Player
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static List<string> openedURLs = new List<string>();
        public static string loadedLevelName = "";

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }

    // In memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class Input
    {
        // Set by the host before it drives a drag.
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;

        public static Camera main
        {
            get
            {
                if (mainCamera == null)
                    mainCamera = new GameObject("Main Camera", false).AddComponent<Camera>();
                return mainCamera;
            }
        }

        // Screen and world share one plane here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    // Records what would play; there is no sound.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
        }

        public void Stop() { }
    }

    // No physics: the host sends the OnTrigger...2D messages a physics engine would.
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // Destroys what the last scene load brought and brings the scene registered under
    // "Scenes/<name>", if any; objects made outside a scene load stay.
    public static class SceneManager
    {
        static GameObject loaded;

        public static void LoadScene(string sceneName)
        {
            Object.Destroy(loaded);
            Application.loadedLevelName = sceneName;
            Console.WriteLine("LoadScene: " + sceneName);
            GameObject scene = Resources.Load("Scenes/" + sceneName) as GameObject;
            loaded = scene != null ? Object.Instantiate(scene) : null;
            if (loaded != null)
                loaded.name = sceneName;
        }
    }
}
