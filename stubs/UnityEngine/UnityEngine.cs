// Stand-in for the Unity engine, which can't run here: only the members that the scripts in src/ and
// the host's part call, doing their work in the plainest way. No rendering, gravity or collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        // A destroyed or missing object reads as false, as the scripts test `if (collider)`.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Takes the object out of the scene and its parent at once, children and components too.
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (var child in g.transform.children.ToArray()) Destroy(child.gameObject);
                g.components.ForEach(c => c.destroyed = true);
                SceneManager.objects.Remove(g);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new();
        public readonly Transform transform;
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Sets the flag only; Unity also calls OnEnable or OnDisable on the object's scripts,
        /// which this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Adding a component runs its Awake, as loading a scene does.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            c.Send("Awake");
            return c;
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Messages (Awake, Start, FixedUpdate) are found by name, private ones too.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    // A child's position follows its parent's; rotation and scale are not passed on.
    public class Transform : Component
    {
        Transform p;
        Vector3 local;
        internal readonly List<Transform> children = new();
        public Vector3 localScale = new(1, 1, 1);

        public Transform parent
        {
            get => p;
            set { p?.children.Remove(this); p = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => p ? p.position + local : local;
            set => local = p ? value - p.position : value;
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches only a direct child's name, while Unity's Find also takes a path such as a/b.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal static readonly List<(MonoBehaviour runner, IEnumerator routine)> routines = new();

        // Runs the coroutine at once up to its first yield; Engine.Step resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((this, routine));
        }
    }

    public class WaitUntil
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        internal bool keepWaiting => !predicate();

        private protected static Func<bool> After(Func<double> clock, float seconds)
        {
            double end = clock() + seconds - 1e-6;
            return () => clock() >= end;
        }
    }

    public class WaitForSeconds : WaitUntil
    {
        public WaitForSeconds(float seconds) : base(After(() => Time.scaled, seconds)) { }
    }

    public class WaitForSecondsRealtime : WaitUntil
    {
        public WaitForSecondsRealtime(float seconds) : base(After(() => Time.real, seconds)) { }
    }

    // The stand-in's loop: the host calls Step once for each physics step.
    public static class Engine
    {
        public static void Step()
        {
            var components = SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            var scripts = components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            foreach (var m in scripts.Where(m => !m.started).ToList()) { m.started = true; m.Send("Start"); }
            foreach (var m in scripts) if (m) m.Send("FixedUpdate");
            foreach (var b in components.OfType<Rigidbody2D>())
                if (b && b.bodyType != RigidbodyType2D.Static) b.transform.position += (Vector3)b.velocity * Time.fixedDeltaTime;
            Time.scaled += Time.fixedDeltaTime * Time.timeScale;
            Time.real += Time.fixedDeltaTime;
            // A coroutine ends with its runner, or when the runner's object is no longer active.
            foreach (var r in MonoBehaviour.routines.ToList())
                if (!r.runner || !r.runner.gameObject.activeInHierarchy
                    || !(r.routine.Current is WaitUntil w && w.keepWaiting) && !r.routine.MoveNext())
                    MonoBehaviour.routines.Remove(r);
        }
    }

    // The clock is stepped by Engine.Step, never read off the wall clock.
    public static class Time
    {
        internal static double scaled, real;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time => (float)scaled;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public static Vector2 down => new(0, -1);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

        // A critically damped spring (rate 2 / smoothTime) solved exactly over one physics step.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unity's SmoothDamp steps over Time.deltaTime with an approximated decay and a
            // maxSpeed limit, so its values differ slightly from this exact solution.
            float rate = 2 / smoothTime, t = Time.fixedDeltaTime, decay = MathF.Exp(-rate * t);
            Vector3 offset = current - target, k = currentVelocity + offset * rate;
            currentVelocity = (currentVelocity - k * (rate * t)) * decay;
            return target + (offset + k * t) * decay;
        }
    }

    public record struct LayerMask(int value)
    {
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new(value);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    // Mass 1: a force changes the velocity by force × fixedDeltaTime.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public void AddForce(Vector2 force) => velocity += (Vector3)force * Time.fixedDeltaTime;
    }

    // A box of its size around its transform's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new(1, 1);
        internal float Left => transform.position.x - size.x / 2;
        internal float Bottom => transform.position.y - size.y / 2;
    }

    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders(int layerMask) => SceneManager.objects
            .Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);

        // The nearest box that the segment from origin, along the unit direction, crosses.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            foreach (var c in Colliders(layerMask))
            {
                float enter = 0, exit = distance;
                Clip(origin.x, direction.x, c.Left, c.Left + c.size.x, ref enter, ref exit);
                Clip(origin.y, direction.y, c.Bottom, c.Bottom + c.size.y, ref enter, ref exit);
                if (enter <= exit && (!hit || enter < hit.distance)) hit = new RaycastHit2D { collider = c, distance = enter };
            }
            return hit;
        }

        static void Clip(float from, float step, float min, float max, ref float enter, ref float exit)
        {
            if (step == 0)
            {
                if (from < min || from > max) exit = -1;
                return;
            }
            float a = (min - from) / step, b = (max - from) / step;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).Where(c =>
            {
                float dx = Math.Clamp(point.x, c.Left, c.Left + c.size.x) - point.x;
                float dy = Math.Clamp(point.y, c.Bottom, c.Bottom + c.size.y) - point.y;
                return dx * dx + dy * dy <= radius * radius + 1e-6f;
            }).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
    }

    // The host's part sets the keyboard's axes; the raw axis is the key's direction.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new();
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>
        /// Returns the set value at once, while Unity smooths keyboard axes toward it over time.
        /// Unity also throws an ArgumentException for an axis that isn't set up, where this stub
        /// gives 0.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => MathF.Sign(GetAxis(axisName));
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Quit ends nothing here: it raises quitting, which the host watches.
    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        public string playing;
        public void Play(string stateName, int layer, float normalizedTime) => playing = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class ParticleSystem : Component
    {
        public bool isEmitting { get; private set; } = true;
        public void Stop() => isEmitting = false;
    }

    public class AudioSource : Behaviour { }
    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T>
    {
        Action<T> listeners;
        public void AddListener(Action<T> call) => listeners += call;
        public void Invoke(T arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new();
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    // Loading a scene makes it the active one; the objects of the scene left behind are gone.
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new();
        static Scene active = new("Livello");
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // Unity finishes LoadScene in the next frame and rejects a scene not in the build
            // settings; here any name loads, and the old objects are gone at once.
            objects.ToList().ForEach(Object.Destroy);
            active = new Scene(sceneName);
        }
    }
}
