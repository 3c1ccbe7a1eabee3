// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and
// coroutines, run by Engine.cs. No renderer and no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { return this is Component c && c.gameObject is object ? c.gameObject.name : objectName; }
            set { objectName = value; }
        }

        // A destroyed object equals null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Engine.Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { Engine.Keep(o); }
        public static GameObject Instantiate(GameObject original) { return Engine.Clone(original, original.transform.position); }
        /// <summary>
        /// The rotation argument is never passed on here, unlike Unity, where the copy takes that
        /// rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Created(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform parent = transform.parent;
                return parent == null ? !prefab : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in required.types)
                    if (GetComponent(t) == null) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Sync(this);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { on = value; if (this is MonoBehaviour script) script.Sync(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        // Awake once the object is first active; OnEnable and OnDisable as the script goes live or not.
        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy;
            if (!active) coroutines.Clear();
            if (active && !awake)
            {
                awake = true;
                Engine.Call(this, "Awake");
            }
            bool on = enabled && gameObject.activeInHierarchy && !destroyed;
            if (on == live) return;
            live = on;
            Engine.Call(this, on ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double resumeAt;
        internal int steppedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready { get { return !done && steppedFrame != Time.frameCount && Time.time + 1e-5 >= resumeAt; } }

        // Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time, an IEnumerator runs nested.
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); break; }
                if (!more) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                // Any other yielded value, a Coroutine included, is treated here like null; Unity
                // instead waits until a yielded Coroutine has finished.
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        // World position is the parent's position plus the local one.
        public Vector3 position
        {
            // Neither the parent's rotation nor any localScale enters this sum, unlike Unity,
            // where a child's world position is also rotated and scaled by its parents; moving a
            // parent moves each child by the same offset.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Engine.Sync(gameObject);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public Transform GetChild(int index) { return children[index]; }
        public void SetAsFirstSibling() { MoveTo(0); }
        public void SetAsLastSibling() { MoveTo(-1); }

        void MoveTo(int index)
        {
            // A root object is left where it is here, unlike Unity, which reorders it among the
            // scene's root objects.
            if (parentTransform == null) return;
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(index < 0 ? siblings.Count : index, this);
        }

        /// <summary>
        /// Adds straight to localPosition and ignores rotation, unlike Unity's Translate, which by
        /// default moves along the object's own rotated axes.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
}
