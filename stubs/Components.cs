// Stand-in for the Unity engine (Unity can't run here): time, input, the application, resources and
// the components that the game's scripts use. There is no renderer, sound device, browser or phone:
// what they would show is kept in fields, and what they would do is printed.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // One finger, as on a phone; the host presses, moves and releases it between frames.
    public static class Input
    {
        static Touch touch;
        static bool present, pressed, moved, released, overUI;

        public static int touchCount => present ? 1 : 0;
        public static Touch GetTouch(int index) => touch;
        public static bool GetButtonDown(string buttonName) => present && touch.phase == TouchPhase.Began;
        /// <summary>
        /// The mouse is never reported here: the position is zero and every button call gives
        /// false, unlike Unity, which reads the real mouse.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        internal static bool pointerOverUI => present && overUI;

        public static void Press(Vector2 position, bool onButton = false)
        {
            touch.position = position;
            pressed = true;
            overUI = onButton;
        }

        public static void Move(Vector2 position)
        {
            touch.position = position;
            moved = true;
        }

        public static void Release() => released = true;

        internal static void Clear() => present = pressed = moved = released = false;

        internal static void NextFrame()
        {
            if (pressed)
            {
                pressed = false;
                present = true;
                touch.phase = TouchPhase.Began;
            }
            else if (!present) return;
            else if (touch.phase == TouchPhase.Ended) present = false;
            else if (released)
            {
                released = false;
                touch.phase = TouchPhase.Ended;
            }
            else touch.phase = moved ? TouchPhase.Moved : TouchPhase.Stationary;
            moved = false;
        }
    }

    public static class Application
    {
        public static bool isEditor => false;
        // PERSISTENT_DATA_PATH moves it; tests use a temporary folder.
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Engine.quitting = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080, unlike Unity, which gives the real screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // Reads the Resources folder beside the program; each file there is a sound clip.
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            return Directory.Exists(dir) && Directory.GetFiles(dir, file + ".*").Length > 0 ? new AudioClip { name = file } : null;
        }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "EnemyReady", "Enemy" };
        /// <summary>
        /// Only these three names are known, and EnemyReady gives 1 and Enemy 2, unlike Unity,
        /// where layers 1 and 2 are built in and added layers are numbered from 8.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public class SerializeField : Attribute { }
    public class AsyncOperation { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height,
            (p.y / Screen.height * 2 - 1) * orthographicSize);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Renderer
    {
        public int sortingOrder;
        public Vector2 size = Vector2.one;
        public Bounds bounds => new Bounds { size = new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y) };
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// isPlaying stays true until Stop or Pause, unlike Unity, where it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
            if (clip != null) Console.WriteLine("[Sound] " + clip.name + (loop ? " (loop)" : "") + " volume " + volume);
        }

        public void Stop() => isPlaying = paused = false;

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
