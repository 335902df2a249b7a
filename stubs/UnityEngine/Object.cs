// Stand-in for the Unity engine, which is not here: the object model that src/ calls, plus the
// engine's own part that runs the scripts (Engine), which the example and the tests call.
// No physics, rendering, rotation maths or hierarchy transforms.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }
        public static void Destroy(Object obj)
        {
            // The object is removed at once, where Unity waits until the end of the frame; passing
            // a component makes the cast throw, where Unity destroys just that component.
            Engine.Remove((GameObject)obj);
        }
        public static void Destroy(Object obj, float t)
        {
            Engine.pending.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }

        /// <summary>Binds the component to this object, then sends Awake and OnEnable.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            c.Send("Awake", null);
            c.Send("OnEnable", null);
            return c;
        }
        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T) return (T)c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T) found.Add((T)c);
            return found.ToArray();
        }
        /// <summary>Calls the named method, private ones too, on each component that has it; a removed
        /// object gets none.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (destroyed) return;
            // A name that no component has is skipped without a word, unlike Unity, which by
            // default logs an error when there is no receiver.
            foreach (Component c in components.ToArray()) c.Send(methodName, value);
        }
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.active && o.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.active && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

        internal void Send(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        public Transform FindChild(string name)
        {
            GameObject child = Engine.objects.Find(o => o.transform.parent == this && o.name == name);
            return child == null ? null : child.transform;
        }
        /// <summary>Moves along the world axes.</summary>
        public void Translate(float x, float y, float z)
        {
            // Unity's Translate(x, y, z) moves in the transform's own space by default.
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
        /// <summary>No rotation maths here: facing is left as it is.</summary>
        public void LookAt(Vector3 target) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield; the frame step resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }
        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    /// <summary>The engine's part that runs the scripts: scenes, the frame step and its records.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<GameObject, float>> pending = new List<KeyValuePair<GameObject, float>>();
        static List<Routine> routines = new List<Routine>();

        /// <summary>Ends the old scene as a scene change does and clears time, prefs and records.</summary>
        public static void NewScene()
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            pending.Clear();
            routines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            GUI.labels.Clear();
            GUI.textures.Clear();
            Application.loadedLevelName = null;
            Application.openedURL = null;
            Input.keyDown = KeyCode.None;
        }

        /// <summary>One frame of step seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                // Start is sent even to a disabled behaviour, unlike Unity, which waits until the
                // behaviour is enabled.
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start", null);
                }
            }
            Broadcast("Update");
            foreach (Routine r in routines.ToArray())
            {
                // A routine on an inactive object waits here and goes on once the object is active
                // again, where Unity stops an object's coroutines when the object is deactivated.
                if (!r.owner.gameObject.destroyed && r.owner.gameObject.active && Time.time >= r.resumeAt)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            Broadcast("LateUpdate");
            GUI.labels.Clear();
            GUI.textures.Clear();
            Broadcast("OnGUI");
            foreach (KeyValuePair<GameObject, float> p in pending.ToArray())
            {
                if (Time.time >= p.Value)
                {
                    pending.Remove(p);
                    Remove(p.Key);
                }
            }
            Input.keyDown = KeyCode.None;
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        internal static void Remove(GameObject o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            foreach (Component c in o.components)
            {
                c.destroyed = true;
                c.Send("OnDisable", null);
                c.Send("OnDestroy", null);
            }
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.active) live.AddRange(o.GetComponents<MonoBehaviour>());
            return live;
        }

        static void Broadcast(string methodName)
        {
            foreach (MonoBehaviour b in Live())
                if (!b.destroyed && b.gameObject.active && b.enabled) b.Send(methodName, null);
        }
    }
}
