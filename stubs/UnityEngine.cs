// Stand-in for the Unity engine (with UnityEngine.UI, Events and Audio), which can't be had here: the
// members the scripts call, plus the host side that plays the engine's part (Engine, input, contacts).
using System;
using System.Collections;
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

        // False for null or destroyed.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // A component leaves its GameObject; a GameObject goes with its components and children.
        public static void Destroy(Object obj)
        {
            // Unlike Unity, which destroys an object at the end of the frame, this marks it
            // destroyed at once, so it tests false straight away.
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (obj is GameObject gameObject)
                foreach (var part in gameObject.GetComponentsInChildren<Component>())
                    part.destroyed = part.gameObject.destroyed = true;
        }

        /// <summary>
        /// Inactive objects are searched too, unlike Unity's FindObjectOfType, which skips them by
        /// default; only destroyed ones are left out.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake on a component added to an active object within AddComponent; here
            // Awake waits for the next Engine.Step.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Host side: contacts arrive as SendMessage("OnCollisionEnter2D", new Collision2D(other)).
        public void SendMessage(string methodName, object value)
        {
            // When no script has the method, nothing happens, whereas Unity's SendMessage by
            // default logs an error for a missing receiver.
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                behaviour.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Runs to the first yield at once; the frame loop resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.After(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }

        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are plain world values: moving a parent does not move its children, unlike
        /// Unity's Transform.
        /// </summary>
        public Vector3 position, eulerAngles;
        internal readonly List<Transform> children = new();
        Transform parentTransform;

        // Host side.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // (1,0,0) turned about z, then about y.
        public Vector3 right
        {
            get
            {
                double z = eulerAngles.z * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
                // eulerAngles.x is ignored here, though Unity's right turns with it too.
                return new Vector3((float)(Math.Cos(z) * Math.Cos(y)), (float)Math.Sin(z), (float)(-Math.Cos(z) * Math.Sin(y)));
            }
        }

        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
        public void Rotate(Vector3 axis, float angle) => eulerAngles = eulerAngles + axis * angle;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<int> buttons = new(), down = new(), up = new();
        static readonly HashSet<KeyCode> keys = new();

        // Settable on the host side, as are keys and buttons.
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key); else keys.Remove(key);
        }

        // Down or Up holds for the next frame.
        public static void SetMouseButton(int button, bool held)
        {
            if (held ? buttons.Add(button) : buttons.Remove(button))
                (held ? down : up).Add(button);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttons.Clear();
            keys.Clear();
            mousePosition = default;
        }
    }

    // Kept in a text file, one "key TAB value" a line, for the next start to read.
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        // Host side: tests give each their own file.
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        public static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public bool allowDynamicResolution;
        public float orthographicSize = 5;
    }

    // No physics is simulated: the forces of a frame are summed for the host side to read.
    public class Rigidbody2D : Component
    {
        public Vector2 totalForce;
        public void AddForce(Vector2 force) => totalForce = totalForce + force;
    }

    public class FixedJoint2D : Component
    {
        public Rigidbody2D connectedBody;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class ScriptableObject : Object { }
    public class AudioClip : Object { }
    public class AudioSource : Component { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    // Host side: the frame loop. Step runs one frame: for every script of an active object, Awake once
    // (all before any Start), Start once, FixedUpdate, Update; then what is due of coroutines and delayed
    // calls. Reset forgets all, and the input, for a next start; PlayerPrefs stay.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        static readonly List<(Object owner, float due, Action call)> calls = new();
        static float now;

        public static void Step(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (var body in Live<Rigidbody2D>())
                body.totalForce = default;
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Send("Awake");
            }
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in Live<MonoBehaviour>())
                script.Send("FixedUpdate");
            foreach (var script in Live<MonoBehaviour>())
                script.Send("Update");
            foreach (var due in calls.Where(c => c.due <= now).ToList())
            {
                calls.Remove(due);
                if (due.owner == null || due.owner)
                    due.call();
            }
            Input.EndFrame();
        }

        public static void Reset()
        {
            objects.Clear();
            calls.Clear();
            now = 0;
            Input.Reset();
        }

        internal static void After(Object owner, float delay, Action call) => calls.Add((owner, now + delay, call));

        /// <summary>
        /// Only each object's own activeSelf is checked, so scripts under an inactive parent still
        /// run, unlike in Unity.
        /// </summary>
        static List<T> Live<T>() => objects.Where(o => o && o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToList();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component { }
    public class Image : Component { }
    public class Slider : Component { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        event UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
