// Stand-in for the Unity engine, with no physics and no rendering: only the members that the
// scripts and the example call. The host registers its scenes with Application and runs
// Engine.Frame; the scene's objects answer by name, tag and component as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        /// <summary>
        /// False for null and for a destroyed object, as in `if (obj)`.
        /// </summary>
        public static implicit operator bool(Object value)
        {
            return value != null && !value.destroyed;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame; until then it is still found.
        /// </summary>
        public static void Destroy(GameObject value)
        {
            value.destroyed = true;
            value.components.ForEach(part => part.destroyed = true);
        }

        /// <summary>
        /// Clones a GameObject, or the GameObject of a Component, into the scene, copying the
        /// public fields that Unity's serialiser would; for a Component, the clone's component of
        /// that type is returned.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            foreach (Component part in source.components)
            {
                Component made = part is Transform ? copy.transform : copy.AddComponent(part.GetType());
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!field.Attributes.HasFlag(FieldAttributes.NotSerialized))
                    {
                        field.SetValue(made, field.GetValue(part));
                    }
                }
            }
            copy.transform.position = position;
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    /// <summary>
    /// A new GameObject joins the scene with a Transform.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public Renderer renderer => GetComponent<Renderer>();

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public Component AddComponent(Type type)
        {
            Component part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Calls the method of that name on every component that has one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component part in components.ToList())
            {
                Engine.Call(part, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(found => found.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(found => found.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(found => found.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public Renderer renderer => gameObject.renderer;

        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();

        public Collider collider => gameObject.GetComponent<Collider>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Unity's log, written to standard error.
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class Renderer : Component
    {
        public Material material;

        public Bounds bounds;

        internal bool visible;
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Forces and torque add to a velocity and a spin that can be read; nothing moves by itself.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;

        public Vector3 velocity;

        public Vector3 angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(float x, float y, float z)
        {
            velocity = velocity + new Vector3(x, y, z);
        }

        /// <summary>
        /// Nothing rotates here, so a relative force is a world force.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z)
        {
            AddForce(x, y, z);
        }

        public void AddTorque(Vector3 torque)
        {
            angularVelocity = angularVelocity + torque;
        }
    }

    /// <summary>
    /// Orthographic, at the origin: orthographicSize world units from the centre to the top of
    /// the screen.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.Select(found => found.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        private float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            return new Vector3(point.x * PixelsPerUnit + Screen.width / 2f, point.y * PixelsPerUnit + Screen.height / 2f, point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return new Vector3((point.x - Screen.width / 2f) / PixelsPerUnit, (point.y - Screen.height / 2f) / PixelsPerUnit, point.z);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 onScreen = WorldToScreenPoint(point);
            return onScreen.x >= 0 && onScreen.x <= Screen.width && onScreen.y >= 0 && onScreen.y <= Screen.height;
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class GUISkin : Object
    {
        public GUISkin(string name)
        {
            this.name = name;
        }
    }

    public class Collision
    {
        public GameObject gameObject;

        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point;

        public Collider thisCollider;

        public Collider otherCollider;
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// Nothing is laid out here, so a rectangle holds nothing.
    /// </summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Screen
    {
        public static int width => 800;

        public static int height => 600;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// The host presses keys for the next frame and holds the axes.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> keysDown = new HashSet<string>();

        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }

        public static float GetAxis(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }
    }

    /// <summary>
    /// The host clicks a caption or types a text for the next frame; what each frame drew is kept
    /// in drawn.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static string clicked;

        public static string typed;

        public static readonly List<string> drawn = new List<string>();

        public static void Label(Rect position, string text)
        {
            drawn.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("[" + text + "]");
            return text == clicked;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (typed != null)
            {
                text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            }
            drawn.Add("|" + text + "|");
            return text;
        }
    }

    /// <summary>
    /// Kept in a text file, a key and its value a line, so that they outlast a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string file = "playerprefs.txt";

        private static Dictionary<string, string> Load()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        private static void Set(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static int GetInt(string key)
        {
            return int.TryParse(Load().GetValueOrDefault(key), out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return Load().GetValueOrDefault(key, "");
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// The host registers scene n as levels[n], the code that sets it up.
    /// </summary>
    public static class Application
    {
        public static readonly List<Action> levels = new List<Action>();

        internal static int pending = -1;

        public static int loadedLevel { get; private set; }

        public static int levelCount => levels.Count;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            pending = index;
        }

        internal static void LoadPending()
        {
            if (pending >= 0)
            {
                Engine.objects.Clear();
                loadedLevel = pending;
                pending = -1;
                levels[loadedLevel]();
            }
        }
    }

    /// <summary>
    /// The engine's frame, as Unity runs it.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Start once before a script's first Update, then Update and OnGUI; OnBecameInvisible
        /// once for a renderer that has left the camera's view; then destroyed objects go, the
        /// one-frame input is cleared and a pending level loads.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> live = objects.SelectMany(found => found.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in live.Where(found => !found.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            live.ForEach(script => Call(script, "Update"));
            GUI.drawn.Clear();
            live.ForEach(script => Call(script, "OnGUI"));
            Camera camera = Camera.main;
            foreach (GameObject shown in objects.Where(found => found.renderer != null).ToList())
            {
                bool seen = camera.Sees(shown.transform.position);
                if (shown.renderer.visible && !seen)
                {
                    shown.SendMessage("OnBecameInvisible");
                }
                shown.renderer.visible = seen;
            }
            objects.RemoveAll(found => found.destroyed);
            Input.keysDown.Clear();
            GUI.clicked = GUI.typed = null;
            Application.LoadPending();
        }

        internal static void Call(Component part, string methodName, object value = null)
        {
            MethodInfo method = part.GetType().GetMethod(methodName);
            method?.Invoke(part, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}
