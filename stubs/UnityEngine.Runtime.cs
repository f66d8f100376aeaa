// Stand-in for the Unity engine's running behaviour: the frame loop (Awake, OnEnable, Start, Update,
// FixedUpdate, OnDisable), time, coroutines, Invoke, scenes (UnityEngine.SceneManagement), Resources
// and input. A host program registers the scenes and prefabs and drives Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        static int building;
        static int creationCounter;
        static float fixedAccumulator;
        static bool inEndOfFrame;
        static string pendingScene;

        internal static int frameCount;
        internal static int fixedSteps;
        internal static string activeScene = string.Empty;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Touches the host holds for the coming frames.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        /// <summary>Exceptions thrown by the game's scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static TextWriter output = Console.Out;
        public static bool quitRequested;

        /// <summary>Clears every object, scene and timer, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components) c.isDestroyed = true;
            }
            objects.Clear(); scripts.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); sceneBuilders.Clear(); buildOrder.Clear(); loads.Clear(); touches.Clear();
            errors.Clear(); keysDown.Clear(); Resources.Clear(); Physics2D.Reset();
            building = 0; fixedAccumulator = 0; pendingScene = null; activeScene = string.Empty;
            frameCount = 0; fixedSteps = 0; quitRequested = false;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
        }

        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
            buildOrder.Add(name);
        }

        public static void Print(string line) => output.WriteLine(line);

        internal static int Register(GameObject go)
        {
            objects.Add(go);
            return creationCounter++;
        }

        public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.isDestroyed && !g.isAsset);

        internal static int SceneIndex(string name) => buildOrder.IndexOf(name);

        /// <summary>Builds objects without waking them: scene and prefab builders run inside this.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.isDestroyed && !go.isAsset && go.transform.parent == null) Activated(go);
        }

        /// <summary>Builds a prefab: an object kept out of the scene, to be instantiated.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            GameObject asset = null;
            building++;
            try { asset = build(); }
            finally { building--; }
            foreach (Transform t in asset.transform.SelfAndDescendants()) t.gameObject.isAsset = true;
            return asset;
        }

        internal static void ActivateIfLive(GameObject go)
        {
            if (building == 0 && go.activeInHierarchy) Activated(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && HasMessages(mb.GetType())) scripts.Add(mb);
            if (building == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
        }

        static bool HasMessages(Type t) =>
            new[] { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "OnDisable", "OnApplicationFocus" }.Any(m => Method(t, m) != null);

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c.isDestroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.isDestroyed && b.gameObject.activeInHierarchy && !b.enableSent) SetEnabled(b, true);
        }

        internal static void SetEnabled(Behaviour b, bool on)
        {
            b.enableSent = on;
            Send(b, on ? "OnEnable" : "OnDisable");
            if (on && b is MonoBehaviour mb && !mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (building > 0 || go.isAsset) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && b.enableSent) SetEnabled(b, false);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivated(child.gameObject);
        }

        static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            methods[(t, name)] = m;
            return m;
        }

        /// <summary>Calls a message such as Start or OnTriggerEnter2D on one component, if it has it.</summary>
        public static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return null;
            object[] callArgs = m.GetParameters().Length == 0 ? null : args;
            try
            {
                return m.Invoke(c, callArgs);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
                return null;
            }
        }

        public static void Fail(Exception e)
        {
            errors.Add(e);
            Print("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        /// <summary>Sends a message to every awake script on an active object, as OnApplicationFocus is sent.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in scripts.ToList())
                if (!mb.isDestroyed && mb.awoken && mb.gameObject.activeInHierarchy) Send(mb, message, args);
        }

        internal static void Destroy(Object o, bool immediate)
        {
            if (o is null || o.isDestroyed) return;
            if (immediate) DestroyNow(o);
            else if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.isDestroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivated(go);
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    foreach (Component c in t.gameObject.components) c.isDestroyed = true;
                    t.gameObject.isDestroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enableSent) SetEnabled(b, false);
                c.isDestroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.isDestroyed = true;
        }

        internal static GameObject Clone(GameObject source, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (building == 0 && copy.activeInHierarchy) Activated(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).anchorMin = ((RectTransform)source.transform).anchorMin;
            ((RectTransform)copy.transform).anchorMax = ((RectTransform)source.transform).anchorMax;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.isDestroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(copy);
                copy.components.Add(n);
                if (n is MonoBehaviour mb && HasMessages(mb.GetType())) scripts.Add(mb);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return value;
                // A copied event starts with no listeners, whereas Unity's Instantiate keeps the
                // persistent listeners set on the original.
                case Events.UnityEventBase _: return Activator.CreateInstance(value.GetType());
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                    return copy;
                // Dictionary entries are carried over to the copy here, though Unity does not
                // serialize dictionaries, so its Instantiate leaves such a field as the new
                // instance's initializer made it.
                case IDictionary d:
                    IDictionary dict = (IDictionary)Activator.CreateInstance(d.GetType());
                    foreach (DictionaryEntry e in d) dict[e.Key] = e.Value;
                    return dict;
                case IList l when value.GetType().IsGenericType:
                    IList list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object e in l) list.Add(CloneValue(e, map));
                    return list;
            }
            Type type = value.GetType();
            if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, CloneValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            // Unity reports an error when a coroutine is started on an inactive object; here it
            // comes back already done, with no error and no step run.
            if (owner.isDestroyed || !owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.wait = co.routine.Current;
            co.frame = frameCount;
            co.fixedStep = fixedSteps;
            co.endOfFrame = inEndOfFrame ? frameCount + 1 : frameCount;
            if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static bool Alive(MonoBehaviour mb) => !mb.isDestroyed && mb.gameObject.activeInHierarchy;

        static void ResumeCoroutines(Func<Coroutine, bool> due)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!Alive(co.owner))
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (due(co)) Step(co);
            }
        }

        static bool DueInUpdate(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WaitForEndOfFrame _: return false;
                case WaitForFixedUpdate _: return false;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, including a nested IEnumerator, only waits one frame
                // here, whereas Unity runs a yielded IEnumerator as a nested coroutine and waits
                // for it to finish.
                default: return frameCount > co.frame;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        // The frame loop

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in pendingStart.ToList())
                {
                    if (mb.isDestroyed || mb.started) { pendingStart.Remove(mb); continue; }
                    if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    pendingStart.Remove(mb);
                    Send(mb, "Start");
                    any = true;
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in scripts.ToList())
                if (mb.started && !mb.isDestroyed && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, message);
        }

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            frameCount++;
            // deltaTime is a fixed 1/60 second times timeScale, not measured time as in Unity, so
            // game time moves only when the host calls Frame or Run.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();

            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                fixedSteps++;
                ResumeCoroutines(co => co.wait is WaitForFixedUpdate && fixedSteps > co.fixedStep);
                RunStarts();
            }
            Time.deltaTime = frameDelta;

            CallAll("Update");
            ResumeCoroutines(DueInUpdate);
            foreach (var inv in invokes.Where(i => Time.time >= i.due).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.isDestroyed) Send(inv.owner, inv.method);
            }
            foreach (AsyncOperation op in loads.ToList()) op.Advance();

            inEndOfFrame = true;
            ResumeCoroutines(co => co.wait is WaitForEndOfFrame && co.endOfFrame <= frameCount);
            inEndOfFrame = false;

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            keysDown.Clear();
            if (frameCount % 600 == 0) Compact();

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.isDestroyed);
            scripts.RemoveAll(s => s.isDestroyed);
        }

        /// <summary>Runs frames until that much game time has passed (unscaled, so a paused game still waits).</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Loads a scene at once: the old scene's objects go, except those kept across loads.</summary>
        public static void LoadNow(string name)
        {
            if (!sceneBuilders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build.");
            foreach (GameObject go in objects.Where(g => !g.isDestroyed && !g.isAsset && g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                DestroyNow(go);
            loads.Clear();
            activeScene = name;
            Build(sceneBuilders[name]);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame, fixedStep, endOfFrame;
        internal float resumeAt;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Advance()
        {
            if (isDone) return;
            // Progress climbs by a fixed 0.3 per Advance, so with activation allowed the load is
            // done on the third call (0.3, 0.6, 0.9), while Unity's progress follows the real
            // load; as in Unity, it holds at 0.9 while allowSceneActivation is false.
            progress = Mathf.Min(0.9f, progress + 0.3f);
            if (progress >= 0.9f && allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                Engine.loads.Remove(this);
                Engine.RequestScene(sceneName);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { None, Escape, Menu }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// A key counts as down only from PressKey until the end of the next Frame, which clears
        /// keysDown, whereas Unity reads the real keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        /// <summary>
        /// Touches stay until the host removes them, because Frame never clears this list, whereas
        /// Unity's touches change each frame with the device.
        /// </summary>
        public static int touchCount => Engine.touches.Count;
        public static Touch GetTouch(int index) => Engine.touches[index];
        /// <summary>
        /// This always returns 0, whatever the axis name, whereas Unity returns the axis's current
        /// input value and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Clear()
        {
            builders.Clear();
            loaded.Clear();
        }

        /// <summary>Registers a prefab; it is built, without waking, the first time it is loaded.</summary>
        public static void Register(string path, Func<GameObject> build) => builders[path] = build;

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object o)) return o;
            if (!builders.TryGetValue(path, out Func<GameObject> build)) return null;
            return loaded[path] = Engine.BuildAsset(build);
        }

        // Sprites and audio clips that no one registered are blank placeholders named after their path.
        public static T Load<T>(string path) where T : Object
        {
            if (Load(path) is T found) return found;
            // Unity's Resources.Load returns null for a path with no asset, but for these two
            // types this stub never returns null.
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
            {
                T blank = (T)Activator.CreateInstance(typeof(T), true);
                blank.name = path;
                loaded[path] = blank;
                return blank;
            }
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene, buildIndex = Engine.SceneIndex(Engine.activeScene) };
    }
}
