// Stand-in for the rest of the engine the game's scripts call: time, input, the platform, logs,
// saved prefs, attributes, coroutine waits, the camera, 2D colliders, and the parts that draw or
// sound, which hold their state and draw or sound nothing. AndroidJavaClass stands in for the
// game's Android activity and records what is asked of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The host sets the pointer, whether the button is held, and the touches before each frame;
    /// the button's down and up are true only in the frame where it changed.
    /// </summary>
    public static class Input
    {
        static bool held;
        static bool down;
        static bool up;

        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;

        internal static void BeginFrame()
        {
            down = mouseHeld && !held;
            up = !mouseHeld && held;
            held = mouseHeld;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Maps the screen, 1280 by 720 pixels, to the world at 64 pixels a unit around the camera's
    /// position, as an orthographic camera does.
    /// </summary>
    public class Camera : Behaviour
    {
        const float screenWidth = 1280f;
        const float screenHeight = 720f;
        const float pixelsPerUnit = 64f;

        public bool orthographic = true;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (Component component in Engine.ActiveComponents())
                {
                    if (component is Camera camera && camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - screenWidth / 2) / pixelsPerUnit, eye.y + (position.y - screenHeight / 2) / pixelsPerUnit, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * pixelsPerUnit + screenWidth / 2, (position.y - eye.y) * pixelsPerUnit + screenHeight / 2, position.z - eye.z);
        }
    }

    public enum CollisionDetectionMode2D
    {
        Discrete = 0,
        Continuous = 1
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of size × the object's scale, centred on its position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) < (HalfSize().x + other.HalfSize().x) && Math.Abs(a.y - b.y) < (HalfSize().y + other.HalfSize().y);
        }

        Vector2 HalfSize()
        {
            return new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public struct CombineInstance
    {
    }

    public class AndroidJavaObject
    {
        /// <summary>
        /// Each call made on the activity: the method's name and its arguments.
        /// </summary>
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)currentActivity : default(T);
        }
    }
}
