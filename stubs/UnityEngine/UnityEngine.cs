// A plain stand-in of the Unity engine, which these machines lack: only the members that src/ and
// the start call, and a frame loop (Engine) that plays the engine's part. No renderer, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => this * (1 / magnitude);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    // Holds the Euler angles that the scripts give.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        /// <summary>
        /// Keeps the angles exactly as given, so a negative or over-360 angle reads back unchanged;
        /// Unity turns them into a rotation, and its eulerAngles read back between 0 and 360.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum KeyCode { R }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static HashSet<KeyCode> keys = new();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    /// <summary>
    /// Only Engine.Frame sets these: deltaTime is fixed at 1/60 and time grows by it each frame,
    /// unlike Unity, where deltaTime follows the real frame rate.
    /// </summary>
    public static class Time { public static float deltaTime, time; }
    public static class Cursor { public static bool visible = true; }
    public static class Screen { public static int width, height; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
            // Each component is a member-wise copy, so its reference fields still point where the
            // original's did, and the original's children are not cloned; Unity also clones the
            // children and points references inside the copied hierarchy at their copies.
            g.components.AddRange(original.components.Select(c => c.CopyTo(g)));
            g.transform.position = position;
            g.transform.rotation = rotation;
            return g;
        }

        /// <summary>
        /// Takes only a GameObject: a component passed here throws on the cast, whereas Unity
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
    }

    public class Sprite : Object { }

    // A child keeps its place relative to its parent, so it moves with it.
    public class Transform
    {
        Vector3 local;
        Transform parentTransform;
        /// <summary>
        /// Unlike Unity, this rotation is not combined with the parent's, so a child turns only
        /// when its own rotation is set.
        /// </summary>
        public Quaternion rotation;
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            set { var p = position; parentTransform = value; position = p; }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new();
        public List<Component> components = new();
        public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component CopyTo(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            return c;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true for good once set, whereas Unity's turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class SpringJoint2D : Behaviour { }

    // The start gives one to the objects that take mouse presses.
    public class CircleCollider2D : Component { public float radius = 0.5f; }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
    }

    // Orthographic: the screen's height spans 2 * orthographicSize units around the camera.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.objects.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
        }
    }

    // The engine's part: the start and the tests drive it, one Frame() a frame.
    public static class Engine
    {
        public static List<GameObject> objects = new();
        internal static List<GameObject> doomed = new();
        internal static string next;
        static List<(MonoBehaviour b, IEnumerator r, float t)> routines = new();
        static List<(GameObject g, string m, object[] a)> events = new();
        static GameObject pressed;

        // The left button: down picks the object whose collider is under the mouse, up goes to that same one.
        public static void Press(bool down)
        {
            if (down)
            {
                Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = objects.Find(g => g.GetComponent<CircleCollider2D>() is { } c
                    && (p - (Vector2)g.transform.position).magnitude <= c.radius);
            }
            if (pressed != null) events.Add((pressed, down ? "OnMouseDown" : "OnMouseUp", null));
            if (!down) pressed = null;
        }

        // A collision at that relative speed, reported to both objects in the next frame.
        public static void Hit(GameObject a, GameObject b, float speed)
        {
            foreach (var (g, other) in new[] { (a, b), (b, a) })
                events.Add((g, "OnCollisionEnter2D", new object[] { new Collision2D { gameObject = other, relativeVelocity = new Vector2(speed, 0) } }));
        }

        public static void Frame()
        {
            Time.deltaTime = 1 / 60f;
            Time.time += Time.deltaTime;
            foreach (var b in Scripts().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Scripts()) if (b.enabled) Call(b, "FixedUpdate");
            foreach (var (g, m, a) in events) Send(g, m, a);
            events.Clear();
            foreach (var b in Scripts()) if (b.enabled) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.t <= Time.time && routines.Remove(r)) Step(r.b, r.r);
            }
            Input.keys.Clear();
            doomed.ForEach(Drop);
            doomed.Clear();
            if (next != null)
            {
                objects.ToList().ForEach(Drop);
                pressed = null;
                var scene = next;
                next = null;
                SceneManagement.SceneManager.scenes[scene]();
            }
        }

        // Runs a coroutine to its next yield and, if it goes on, schedules it after its wait.
        internal static void Step(MonoBehaviour b, IEnumerator r)
        {
            if (r.MoveNext()) routines.Add((b, r, Time.time + ((r.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Drop(GameObject g)
        {
            if (objects.Remove(g)) Send(g, "OnDestroy", null);
            routines.RemoveAll(r => r.b.gameObject == g);
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Send(GameObject g, string m, object[] a)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, m, a);
        }

        static void Call(MonoBehaviour b, string m, object[] a = null) =>
            b.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, a);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes that can be loaded by name, as the build settings list them; the start registers lvl1.
        public static Dictionary<string, Action> scenes = new();

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) Engine.next = sceneName;
            else Console.WriteLine($"error: scene \"{sceneName}\" is not registered; nothing loaded");
        }
    }
}
