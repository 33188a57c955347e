// Stand-in for the Unity engine's core: objects, components, coroutines and a frame loop on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clone copies each component with MemberwiseClone, so fields that point at other objects
        /// still point at the originals, unlike Unity, which redirects references inside the copied
        /// hierarchy to the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Clone(null);

        public static void Destroy(GameObject obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));

        public static void DontDestroyOnLoad(GameObject target) => target.keep = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, destroyed;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// This stub only flips the flag: components added while inactive never get Awake, and no
        /// OnEnable or OnDisable is sent, unlike Unity, which runs these when the object becomes
        /// active or inactive.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            foreach (RequireComponent required in component.GetType().GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    Add((Component)Activator.CreateInstance(required.type));
                }
            }
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                component.Send("Awake");
            }
            return component;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { active = active };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var component in components.Skip(1))
            {
                copy.Add(component.Copy());
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual string State => null;

        internal static string Alpha(float alpha) => "a=" + alpha.ToString("0.##", CultureInfo.InvariantCulture);

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.started = false;
            return copy;
        }

        internal void Send(string message)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
            {
                ((MonoBehaviour)this).StartCoroutine(routine);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = gameObject };
            Engine.coroutines.Add(coroutine);
            coroutine.Next();
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal GameObject owner;
        internal bool done;
        private object wait;
        private int frame;
        private float until;

        internal void Step()
        {
            // Here a coroutine ends only when its owner is destroyed, unlike Unity, which also
            // stops it when the object is deactivated.
            done |= owner.destroyed;
            if (done || (wait is WaitForSeconds ? Engine.time < until - 1e-4f : wait is Coroutine other ? !other.done : frame == Engine.frame))
            {
                return;
            }
            Next();
        }

        internal void Next()
        {
            done = !routine.MoveNext();
            wait = routine.Current;
            frame = Engine.frame;
            if (wait is WaitForSeconds seconds)
            {
                until = Engine.time + seconds.seconds;
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        /// <summary>
        /// position is a plain field independent of the parent, unlike Unity's world position, so
        /// moving a parent here never moves its children.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            parentTransform?.children.Add(this);
        }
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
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

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { A }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    // The host's side of the engine: scene builders by name, frames on the simulated clock, key presses and a look at the scene.
    public static class Engine
    {
        public const float dt = 0.02f;
        internal static float time;
        public static string scene;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static int frame;
        internal static readonly Queue<string> loads = new Queue<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / dt); n > 0; n--)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.down = key;
            Frame();
            Input.down = null;
        }

        public static string Look()
        {
            var lines = new StringBuilder();
            foreach (var g in objects.Where(g => g.activeInHierarchy))
            {
                var state = string.Join(" ", g.components.Select(c => c.State).Where(s => s != null));
                if (state != "")
                {
                    lines.AppendLine(Path(g.transform) + ": " + state);
                }
            }
            return lines.ToString();
        }

        private static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

        private static void Frame()
        {
            frame++;
            time = frame * dt;
            var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => !b.gameObject.destroyed))
            {
                b.Send("Update");
            }
            foreach (var c in coroutines.ToList())
            {
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(dt);
            foreach (var d in destroys.Where(d => d.at <= time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            while (loads.Count > 0)
            {
                Load(loads.Dequeue());
            }
        }

        private static void Remove(GameObject g)
        {
            g.destroyed = true;
            g.transform.SetParent(null);
            objects.Remove(g);
            foreach (var child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
        }

        private static void Load(string name)
        {
            scene = name;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
            {
                Remove(g);
            }
            Console.WriteLine("scene " + scene);
            Scenes[scene]();
        }
    }
}
