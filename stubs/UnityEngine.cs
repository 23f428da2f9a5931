// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which cannot be had here. It holds
// only the members the game scripts use, plus the part of the engine they rely on: a frame step
// (Engine), coroutines, messages, sphere colliders with trigger and collision messages, and scene
// loading through a host callback. Sound, animation and URL opening only print what would happen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public enum KeyCode { W, A, S, D, Escape, DownArrow }

    public enum WrapMode { Default, Loop, ClampForever }

    public enum Space { World }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public static class Input
    {
        /// <summary>What the host holds down: key names (KeyCode) and touch button names.</summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        /// <summary>
        /// Values live only in this process's memory and are lost when it ends, unlike Unity, which
        /// keeps PlayerPrefs between runs.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        /// <summary>The host's part of a scene load: builds the named scene's objects.</summary>
        public static Action<string> sceneBuilder;
        public static string loadedLevelName;
        static readonly List<string> scenes = new List<string>();
        /// <summary>
        /// This index follows the order in which scenes were first loaded in this run, not Unity's
        /// build index.
        /// </summary>
        public static int loadedLevel => scenes.IndexOf(loadedLevelName);

        public static void LoadLevel(int index) => LoadLevel(scenes[index]);

        /// <summary>
        /// The load happens at once: the current objects are destroyed and the new scene is built
        /// before this returns, while Unity finishes a scene load only at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("[scene] loading " + name);
            Engine.Unload();
            if (!scenes.Contains(name)) scenes.Add(name);
            loadedLevelName = name;
            sceneBuilder?.Invoke(name);
        }

        public static void OpenURL(string url) => Console.WriteLine("[url] would open " + url);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The frame loop and the scene's objects.</summary>
    public static class Engine
    {
        public static float step = 0.02f;
        /// <summary>Time.time kept in double, so that waits stay exact in long runs.</summary>
        static double clock;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double wakeAt; }

        internal static void Unload()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            routines.Clear();
            touching.Clear();
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            var r = new Routine { owner = owner, name = name, body = body };
            if (Advance(r)) routines.Add(r);
        }

        /// <summary>Ends the owner's coroutines started by this method name.</summary>
        internal static void StopRoutines(MonoBehaviour owner, string name) =>
            routines.RemoveAll(r => r.owner == owner && r.name == name);

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.wakeAt = clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time = (float)(clock += Time.deltaTime);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                b.started = true;
                b.gameObject.Call("Start", b);
            }
            Physics();
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToList())
                if (!b.gameObject.destroyed) b.gameObject.Call("Update", b);
            foreach (Routine r in routines.ToList())
                if (!r.owner.gameObject.destroyed && clock + 1e-6 >= r.wakeAt && !Advance(r)) routines.Remove(r);
        }

        internal static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        static void Physics()
        {
            var now = new HashSet<(Collider, Collider)>();
            Collider[] all = Live<Collider>().ToArray();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // A touch needs no Rigidbody here, while Unity sends trigger and collision
                    // messages only when one of the pair has a Rigidbody.
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in touching.Except(now).ToList())
                if (a.isTrigger || b.isTrigger) Both(a, b, "OnTriggerExit");
            foreach (var (a, b) in now)
            {
                bool began = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger) Both(a, b, began ? "OnTriggerEnter" : "OnTriggerStay");
                else if (began)
                {
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Both(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }

    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type) =>
            Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// A tag that no active object carries gives null, as in Unity; Unity also throws for a tag
        /// missing from its tag list, which this stub never checks.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>
        /// When no script has the method, nothing happens, unlike Unity, which by default logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName) => SendMessage(methodName, null);

        internal void SendMessage(string methodName, object argument)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Call(methodName, b, argument);
        }

        internal void Call(string methodName, MonoBehaviour b, object argument = null)
        {
            MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        Vector3 local;
        /// <summary>Heading about the y axis and pitch (down positive), in degrees.</summary>
        public float yaw, pitch;

        public Transform parent
        {
            get => _parent;
            set { Vector3 p = position; _parent = value; position = p; }
        }

        public Vector3 position
        {
            get => _parent == null ? local : _parent.position + local;
            set => local = _parent == null ? value : value - _parent.position;
        }

        static float Rad(float degrees) => degrees * (float)Math.PI / 180f;
        Vector3 Forward => new Vector3((float)(Math.Sin(Rad(yaw)) * Math.Cos(Rad(pitch))), (float)-Math.Sin(Rad(pitch)), (float)(Math.Cos(Rad(yaw)) * Math.Cos(Rad(pitch))));
        Vector3 Right => new Vector3((float)Math.Cos(Rad(yaw)), 0, (float)-Math.Sin(Rad(yaw)));
        Vector3 Up => new Vector3((float)(Math.Sin(Rad(yaw)) * Math.Sin(Rad(pitch))), (float)Math.Cos(Rad(pitch)), (float)(Math.Cos(Rad(yaw)) * Math.Sin(Rad(pitch))));

        /// <summary>Moves in local space, as Unity's default.</summary>
        public void Translate(Vector3 v) => position = position + Right * v.x + Up * v.y + Forward * v.z;

        /// <summary>Moves in world space, the only space the scripts pass.</summary>
        public void Translate(Vector3 v, Space relativeTo) => position = position + v;

        /// <summary>
        /// The z argument is ignored and no roll is kept, unlike Unity, which turns about all three
        /// axes.
        /// </summary>
        public void Rotate(float x, float y, float z) { pitch += x; yaw += y; }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.x == 0 && d.y == 0 && d.z == 0) return;
            yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Frame never checks this flag, so a disabled script still gets Start and Update, unlike
        /// Unity, which skips them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null), methodName);

        /// <summary>Stops only coroutines started by name, as Unity does.</summary>
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
    }

    public class Canvas : Behaviour { }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No gravity is simulated; the flag is only stored, while Unity pulls the body down when
        /// it is set.
        /// </summary>
        public bool useGravity = true;
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name) { this.name = name; }
    }

    public class Animation : Component
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        AnimationClip playing;

        public void Play()
        {
            if (clip != playing) Console.WriteLine($"[animation] {name}: {clip?.name} ({wrapMode})");
            playing = clip;
        }

        public void Stop() => playing = null;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine($"[sound] {name}: {clip?.name}");

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) =>
            Console.WriteLine($"[sound] {clip?.name} at {position}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
