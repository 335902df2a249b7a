// Stand-in for the Unity engine's value types and static services that src/ calls; the records
// they keep (what OnGUI drew, the level loaded, the URL opened, preferences) are in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            // The angles are kept exactly as given; Unity reports eulerAngles in 0 to 360, so -90
            // reads as 270 there but stays -90 here.
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum KeyCode { None, Escape }

    public enum RigidbodyConstraints { None = 0, FreezeRotationY = 32 }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)System.Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Input
    {
        /// <summary>The key set down for this frame; the frame step clears it.</summary>
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class PlayerPrefs
    {
        public static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Application
    {
        public static string loadedLevelName, openedURL;

        /// <summary>Scenes are not written: the name of the level asked for is kept.</summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }
        public static void OpenURL(string url) { openedURL = url; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, where Unity reports the real screen.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class GUI
    {
        /// <summary>What the last OnGUI pass drew: label texts and texture names.</summary>
        public static List<string> labels = new List<string>(), textures = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
        public static void DrawTexture(Rect position, Texture2D image) { textures.Add(image == null ? "" : image.name); }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Texture2D : Object { }

    public class Font : Object { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour { }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last faded to.</summary>
        public string playing;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // An unknown clip name makes a new state here, where Unity returns null.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
        public void CrossFade(string animation) { playing = animation; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The camera of the object tagged "MainCamera".</summary>
        public static Camera main
        {
            // With no object tagged MainCamera this throws, where Unity's Camera.main gives null.
            get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
        }
    }
}
