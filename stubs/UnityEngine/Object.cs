// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours, transforms and
// coroutines, with only the members the game, the example host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object obj ? this == obj : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Only a GameObject can be copied here: passing a component fails the cast with an
        /// InvalidCastException, while Unity copies the component's object and returns the copy's
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)World.Clone((GameObject)(Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)World.Clone((GameObject)(Object)original, parent);
        public static void Destroy(Object obj, float t = 0f) => World.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            World.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && !transform.root.gameObject.isAsset;
        internal bool Live => InScene && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Only scripts not yet awoken get Awake; neither activating nor deactivating sends
            // OnEnable or OnDisable, which Unity sends.
            if (value) World.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T)))
            {
                // A RectTransform takes the place of the plain Transform.
                var t = (Transform)Activator.CreateInstance(typeof(T), true);
                t.go = this;
                components[0] = t;
                transform = t;
                return (T)(Component)t;
            }
            var c = (T)Activator.CreateInstance(typeof(T), true);
            World.Attach(this, c);
            // While a scene is being built, Awake waits until LoadNow wakes the whole tree,
            // whereas Unity's AddComponent on an active object awakens the script at once;
            // OnEnable is never sent.
            if (c is MonoBehaviour b && !World.building && Live) World.Awake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var o in World.objects)
                if (o.name == name && o.Live) return o;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it sends no OnEnable or OnDisable, unlike Unity's property,
        /// though World.Ready still withholds messages while it is false.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = World.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                World.Print($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return StartCoroutine(routine);
        }

        public static void print(object message) => World.Print(message?.ToString());
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int kind;          // 0: next frame, 1: game time, 2: fixed step
        internal double resumeAt;
        internal long mark;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 lossyScale => parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        public Vector3 position
        {
            get => parentTransform is null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform is null ? value.Normalized() : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // The setter keeps the world position, rotation and scale.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }
        internal void SetParentLocal(Transform p)
        {
            parentTransform = p;
            p?.children.Add(this);
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.parent = null;
        }

        // Both move and turn along the object's own axes.
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRot * Quaternion.Euler(x, y, z);
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent adds nothing for it, unlike Unity, which
        /// adds the required component first.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
