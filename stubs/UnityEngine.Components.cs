// Stand-in for the Unity engine's built-in components and services: 2D physics (a plain stand-in,
// no physics engine: bodies move by their velocity, joints hold their offset, triggers fire by
// bounds), the camera's orthographic mapping, renderers, audio, animation, Application, Screen,
// QualitySettings, Debug, the inspector attributes and the Android Java bridge (a device stand-in
// that prints each call it gets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite is one world unit square unless size is set; Unity derives a sprite's size
        /// from its texture rect and pixels per unit.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class PhysicsMaterial2D : Object { }

    public class Renderer : Behaviour
    {
        Material materialValue;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material
        {
            get => materialValue ?? (materialValue = new Material());
            set => materialValue = value;
        }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// Centered on the position and scaled only, so the sprite's pivot and the object's
        /// rotation are ignored, unlike Unity's world bounds.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector2 s = sprite == null ? Vector2.zero : sprite.size;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x * scale.x), Mathf.Abs(s.y * scale.y), 0));
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause or Stop, as no clip ends here, and PlayOneShot plays
        /// nothing.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> triggers = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// Triggers are only counted, never consumed, and no states or transitions run, unlike a
        /// Unity Animator.
        /// </summary>
        public void SetTrigger(string name) => triggers[name] = TriggerCount(name) + 1;
        public int TriggerCount(string name) => triggers.TryGetValue(name, out int n) ? n : 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// orthographic is never read: the mappings below are always orthographic, cover the whole
        /// screen and ignore the camera's rotation; with size 5 on 1920x1080, screen point (1920,
        /// 540) lands 5 × 16/9 ≈ 8.89 units right of the camera.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main =>
            Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            Physics2D.bodies.Add(this);
        }

        public Vector2 position => transform.position;
        /// <summary>
        /// Adds torque / mass to angularVelocity at once, with no inertia or time step, unlike
        /// Unity.
        /// </summary>
        public void AddTorque(float torque) => angularVelocity += torque / mass;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            Physics2D.colliders.Add(this);
        }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        public virtual bool OverlapPoint(Vector2 point) => bounds.Contains(point);

        internal static Bounds Enclose(IEnumerable<Vector3> points)
        {
            List<Vector3> p = points.ToList();
            Vector3 min = new Vector3(p.Min(v => v.x), p.Min(v => v.y), 0);
            Vector3 max = new Vector3(p.Max(v => v.x), p.Max(v => v.y), 0);
            return new Bounds((min + max) / 2, max - min);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector2 h = size / 2;
                return Enclose(new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
                    .Select(c => transform.TransformPoint(offset + c)));
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(point) - (Vector3)offset;
            return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float worldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), new Vector3(2 * worldRadius, 2 * worldRadius, 0));

        public override bool OverlapPoint(Vector2 point) => ((Vector2)transform.TransformPoint(offset) - point).magnitude <= worldRadius;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        public override Bounds bounds => Enclose(points.Select(p => transform.TransformPoint(offset + p)));
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        Rigidbody2D heldBody;
        Vector3 heldOffset;

        /// <summary>
        /// The offset is taken in world space the first step a body is connected, so that body's
        /// rotation does not swing this object and no anchors are read, unlike a Unity hinge.
        /// </summary>
        internal void Hold()
        {
            if (!enabled || connectedBody == null || !gameObject.activeInHierarchy)
            {
                heldBody = null;
                return;
            }
            if (heldBody != connectedBody)
            {
                heldBody = connectedBody;
                heldOffset = transform.position - connectedBody.transform.position;
            }
            transform.position = connectedBody.transform.position + heldOffset;
        }
    }

    public static class Physics2D
    {
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            bodies.Clear();
            colliders.Clear();
            contacts.Clear();
        }

        static bool Live(Component c) => !c.isDestroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in colliders)
            {
                if (!Live(c) || !c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                // Uses axis-aligned bounds, so a rotated box or a circle counts as its enclosing
                // rectangle, and the first registered match wins, not the nearest.
                Vector3 closest = c.bounds.ClosestPoint(point);
                if (((Vector2)closest - point).magnitude <= radius) return c;
            }
            return null;
        }

        // The outermost rigidbody a collider belongs to: a vehicle's wheels and body are one.
        static Transform Body(Collider2D c)
        {
            Transform body = null;
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() != null) body = t;
            return body;
        }

        /// <summary>
        /// No gravity and no collision response: bodies move only by velocity, so solid colliders
        /// pass through each other.
        /// </summary>
        internal static void Step(float dt)
        {
            bodies.RemoveAll(b => b.isDestroyed);
            colliders.RemoveAll(c => c.isDestroyed);
            foreach (Rigidbody2D rb in bodies.ToList())
            {
                if (!Live(rb) || rb.bodyType == RigidbodyType2D.Static) continue;
                Vector2 v = rb.velocity;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                rb.transform.position = rb.transform.position + (Vector3)(v * dt);
                if ((rb.constraints & RigidbodyConstraints2D.FreezeRotation) == 0 && rb.angularVelocity != 0)
                    rb.transform.rotation = Quaternion.Euler(0, 0, rb.transform.eulerAngles.z + rb.angularVelocity * dt);
                rb.velocity = rb.velocity * Mathf.Max(0, 1 - rb.drag * dt);
                rb.angularVelocity *= Mathf.Max(0, 1 - rb.angularDrag * dt);
            }
            foreach (GameObject go in bodies.Where(Live).Select(b => b.gameObject).ToList())
                go.GetComponent<HingeJoint2D>()?.Hold();
            UpdateContacts();
        }

        static void UpdateContacts()
        {
            List<Collider2D> live = colliders.Where(c => Live(c) && c.enabled).ToList();
            Dictionary<Collider2D, Transform> body = live.ToDictionary(c => c, Body);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in live.Where(c => body[c] != null))
            {
                Bounds ab = a.bounds;
                foreach (Collider2D b in live)
                {
                    if (a == b || body[a] == body[b]) continue;
                    if (body[b] != null && now.Contains((b, a))) continue;
                    if (ab.Intersects(b.bounds)) now.Add((a, b));
                }
            }
            // Pairs touch when bounds overlap; a solid pair that starts touching sends no
            // OnCollisionEnter2D, unlike Unity, though its parting sends OnCollisionExit2D, and
            // OnTriggerStay2D is never sent.
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !contacts.Contains(p) && !contacts.Contains((p.Item2, p.Item1))).ToList())
            {
                if (!a.isTrigger && !b.isTrigger) continue;
                Notify(a.gameObject, "OnTriggerEnter2D", b);
                Notify(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Notify(a.gameObject, "OnTriggerExit2D", b);
                    Notify(b.gameObject, "OnTriggerExit2D", a);
                }
                else
                {
                    Notify(a.gameObject, "OnCollisionExit2D", new Collision2D { collider = b });
                    Notify(b.gameObject, "OnCollisionExit2D", new Collision2D { collider = a });
                }
            }
            contacts = now;
        }

        static void Notify(GameObject go, string message, object arg)
        {
            if (go.isDestroyed) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && !mb.isDestroyed) Engine.Send(mb, message, arg);
        }
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string productName = string.Empty;
        public static string companyName = string.Empty;
        public static string identifier = string.Empty;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Comes from the host operating system, so Android and IPhonePlayer are never returned.
        /// </summary>
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        // The folder named by GAME_DATA_PATH, else savedata under the working folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => Engine.Print("open url: " + url);

        /// <summary>
        /// Only prints and sets Engine.quitRequested; unlike Unity, nothing exits here.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout;
    }

    public static class QualitySettings
    {
        public static string[] names = { "Low", "Medium", "High" };
        static int level;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Max(0, Math.Min(names.Length - 1, index));
        public static void IncreaseLevel() => SetQualityLevel(level + 1);
        public static void DecreaseLevel() => SetQualityLevel(level - 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new", args);
        }

        AndroidJavaObject(string className, bool quiet) { this.className = className; }

        void Print(string method, object[] args) =>
            Engine.Print("android: " + className + "." + method + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");

        T Answer<T>(string method, object[] args)
        {
            Print(method, args);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + method, true);
            // No Java runs: every call prints and answers a default value, except
            // AndroidJavaObject results, which are new printing objects.
            return default(T);
        }

        public void Call(string methodName, params object[] args) => Print(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, new object[0]);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
