// A plain stand-in for the parts of Unity that src/ calls, not Unity: it holds the scene's objects,
// runs the physics steps, and sends the box-overlap messages. Engine is the host's handle on it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Floor(float f) => (float)System.Math.Floor(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Next(), Next(), Next());
                    if (v.x * v.x + v.y * v.y + v.z * v.z <= 1) return v;
                }
            }
        }

        static float Next() => (float)(random.NextDouble() * 2 - 1);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    // The host sets the axes and the buttons held; a button is down in the first frame it is held
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>(), last = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);

        internal static void NextStep()
        {
            down = new HashSet<string>(held.Except(last));
            last = new HashSet<string>(held);
        }
    }

    public class Sprite
    {
        public string name; //A blank placeholder, known by its name
    }

    public class Transform
    {
        public Vector3 position;
        // Nothing has a parent here, so local and world positions are the same
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class GameObject
    {
        public string name;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake as a component is added. This stub runs nothing until Step calls
            // Start.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Unity's main is the first enabled camera tagged MainCamera. This stub takes the first
        /// Camera of any tag.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    // A box of the size the host sets, around its object's position
    public abstract class Box : Component
    {
        public Vector3 size;
        public bool isTrigger;
    }

    public class Collider2D : Box { }

    public class Collider : Box { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static HashSet<(Box, Box)> touching = new HashSet<(Box, Box)>();

        // Starts a scene with no objects, at time 0 and with no input
        public static void NewScene()
        {
            objects.Clear();
            touching.Clear();
            Time.time = 0;
            Input.axes.Clear();
            Input.held.Clear();
            Input.NextStep();
            SceneManagement.SceneManager.lastLoaded = -1;
        }

        // One frame: Start the first time, physics steps of 0.02 s (one unless the host asks for a slow
        // or a fast frame), each FixedUpdate and the physics messages, then Update and LateUpdate
        public static void Step(int physicsSteps = 1)
        {
            Input.NextStep();
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Time.deltaTime = 0.02f;
            for (int i = 0; i < physicsSteps; i++)
            {
                Time.time += Time.deltaTime;
                behaviours.ForEach(b => Call(b, "FixedUpdate"));
                Touch<Collider2D>(true);
                Touch<Collider>(false);
            }
            behaviours.ForEach(b => Call(b, "Update"));
            behaviours.ForEach(b => Call(b, "LateUpdate"));
        }

        // Sends each pair of boxes that start to overlap, go on overlapping or part their messages
        static void Touch<T>(bool flat) where T : Box
        {
            var boxes = objects.SelectMany(o => o.components.OfType<T>()).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    bool now = Overlap(a, b, flat), was = touching.Contains((a, b));
                    if (now) touching.Add((a, b)); else touching.Remove((a, b));
                    if (flat && (now || was))
                    {
                        // Unity sends these only when one of the two boxes is a trigger. This stub
                        // sends them for every overlapping 2D pair.
                        string message = now ? (was ? "OnTriggerStay2D" : "OnTriggerEnter2D") : "OnTriggerExit2D";
                        Tell(a, message, b);
                        Tell(b, message, a);
                    }
                    else if (now && !was && (a.isTrigger || b.isTrigger))
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else if (now && !was)
                    {
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
        }

        static bool Overlap(Box a, Box b, bool flat)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return System.Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x
                && System.Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y
                && (flat || System.Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z);
        }

        static void Tell(Component to, string message, object argument)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>())
                Call(b, message, argument);
        }

        // The scripts' methods are private, so they are called by name as the engine does
        static void Call(MonoBehaviour b, string method, params object[] arguments)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, arguments);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int lastLoaded = -1; //The build index last loaded, for the host to read

        /// <summary>
        /// Unity replaces the scene. This stub only records the index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => lastLoaded = sceneBuildIndex;
    }
}
