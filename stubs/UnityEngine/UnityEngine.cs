// A stand-in for the Unity engine, which is not here: only what the scripts in src/ call, and what
// the host's part (example/) needs to make objects and run frames. It draws nothing.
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

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));

        // As Unity copies a prefab: a field that points at the original or its component points at the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var copies = new Dictionary<object, object> { [original] = copy };
            original.components.ForEach(c => copies[c] = Activator.CreateInstance(c.GetType()));
            foreach (var c in original.components)
            {
                foreach (var f in c.GetType().GetFields(Engine.fields))
                {
                    var v = f.GetValue(c);
                    f.SetValue(copies[c], v != null && copies.ContainsKey(v) ? copies[v] : v);
                }
                copy.components.Add((Component)copies[c]);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        // Like Unity's, a new GameObject stands in the running scene.
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    }

    public class Sprite : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => 0;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }
    }

    // The scripts turn about the vertical axis only, so this keeps that angle alone, in degrees.
    public struct Quaternion
    {
        float angle;

        public Vector3 eulerAngles => new Vector3(0, (angle % 360 + 360) % 360, 0);

        /// <summary>
        /// Only the y angle is kept, and x and z are dropped, unlike Unity, which builds a full
        /// rotation from all three.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = y };
        public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, a.angle + b.angle, 0);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.angle * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) + v.z * Math.Sin(r)), v.y, (float)(v.z * Math.Cos(r) - v.x * Math.Sin(r)));
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The result never reaches max here, while Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 seconds for every frame, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    // Only the keys that the scripts read.
    public enum KeyCode
    {
        W, A, S, D,
    }

    public static class Input
    {
        // Set by the host for each frame.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool mouseHeld;
        internal static bool mouseHeldBefore;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Only button 0 can ever be held here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !mouseHeldBefore;
    }

    // A box of this size around its object's position, not turned with it.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            var d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    // The camera's rays all go straight down.
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    // A top-down camera: 800 x 600 pixels over the 40 x 30 units of the field around the origin.
    public class Camera
    {
        public static Camera main = new Camera();

        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x / 20 - 20, 100, position.y / 20 - 15) };
    }

    public static class Physics
    {
        // Meets the collider whose top is highest under the ray's origin.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            var o = ray.origin;
            var c = Engine.Colliders().Where(k => Math.Abs(o.x - k.transform.position.x) * 2 <= k.size.x && Math.Abs(o.z - k.transform.position.z) * 2 <= k.size.z).MaxBy(k => k.transform.position.y + k.size.y / 2);
            hit = new RaycastHit { collider = c, point = new Vector3(o.x, c == null ? 0 : c.transform.position.y + c.size.y / 2, o.z) };
            return c != null;
        }
    }

    // Kept as key=value lines in a file, so that the best scores outlast the program.
    public static class PlayerPrefs
    {
        public static string path = "prefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);
        public static void DeleteAll() => File.Delete(path);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static bool quitting;

        /// <summary>
        /// This only sets a flag for the host to read, unlike Unity, where it closes the running
        /// player.
        /// </summary>
        public static void Quit() => quitting = true;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    // Unity's frame loop, called by the host, which registers the scenes.
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static List<GameObject> objects = new List<GameObject>();
        internal static string next;
        internal static double time;
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Load(string name)
        {
            objects.Clear();
            destroys.Clear();
            scene = name;
            scenes[name]();
        }

        internal static List<Collider> Colliders() => objects.SelectMany(g => g.components.OfType<Collider>()).ToList();

        // One frame of Time.deltaTime seconds.
        public static void Frame()
        {
            time += Time.deltaTime;
            var behaviours = objects.SelectMany(g => g.components).ToList();
            foreach (var c in behaviours.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            behaviours.ForEach(c => Call(c, "Update"));
            // Each of two colliders that begin to overlap gets its message.
            var colliders = Colliders();
            var pairs = colliders.SelectMany(a => colliders.Where(b => b != a && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
            foreach (var (a, b) in pairs.Except(touching))
            {
                // Any two overlapping colliders get the message here, while Unity sends it only
                // when one of the pair is a trigger and one has a Rigidbody.
                a.gameObject.components.ForEach(c => Call(c, "OnTriggerEnter", b));
            }
            touching = pairs;
            // Only GameObjects are removed, so destroying a component leaves it in place here,
            // unlike Unity, which takes it off its GameObject.
            objects.RemoveAll(g => destroys.Any(d => d.obj == g && d.due <= time));
            destroys.RemoveAll(d => d.due <= time);
            Input.mouseHeldBefore = Input.mouseHeld;
            if (next != null)
            {
                Load(next);
                next = null;
            }
        }

        // The scripts' messages are private, and are called by name, as Unity calls them.
        static void Call(Component c, string message, params object[] args)
        {
            try
            {
                c.GetType().GetMethod(message, fields)?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // A scene that the host registered is built at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.next = sceneName;
            }
            else
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
        }
    }
}

// What an Image and a Text would show.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
