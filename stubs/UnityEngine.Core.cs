// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): objects with components, names, tags, a transform
// hierarchy, activation, destruction and instantiation. The frame loop that drives them is in
// UnityEngine.Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool isDestroyed;
        string objectName = string.Empty;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.isDestroyed;
            bool bNull = b is null || b.isDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.isDestroyed;
        public override bool Equals(object o) => o is Object u ? this == u : o == null && isDestroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity's ToString also appends the type in brackets after the name; this stub gives the
        /// bare name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o) => Engine.Destroy(o, false);
        /// <summary>
        /// The delay t is ignored, so the object is queued for the end of the current frame, just
        /// as the one-argument Destroy queues it, whereas Unity waits t seconds first.
        /// </summary>
        public static void Destroy(Object o, float t) => Engine.Destroy(o, false);
        public static void DestroyImmediate(Object o) => Engine.Destroy(o, true);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Unity applies DontDestroyOnLoad only to root objects and warns for a child, but here
            // a child, or a component on one, marks its whole root instead.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, parent);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, null, position, rotation);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        internal readonly int creationIndex;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            creationIndex = Engine.Register(this);
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside UI, so a cast to RectTransform that fails in Unity succeeds in this
            // stub.
            RectTransform t = new RectTransform();
            t.Attach(this);
            components.Add(t);
            foreach (Type type in componentTypes) AddComponent(type);
            Engine.ActivateIfLive(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !isDestroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            else if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Engine.ComponentAdded(c);
            return c;
        }

        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Tags are free strings here, so a tag that is not defined gives null in this stub, unlike
        /// Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        GameObject owner;

        internal virtual void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);

        public T GetComponentInChildren<T>()
        {
            foreach (Transform t in transform.SelfAndDescendants())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() =>
            transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.Where(c => !c.isDestroyed && c is T).Cast<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken;
        internal bool enableSent;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (awoken && gameObject.activeInHierarchy && value != enableSent) Engine.SetEnabled(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value);
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
            }
            if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
            else if (!wasActive && gameObject.activeInHierarchy) Engine.Activated(gameObject);
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.SelfAndDescendants())
                    yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
