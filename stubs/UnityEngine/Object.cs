// Stand-in for the Unity engine's object model: Object with its "fake null", GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        /// <summary>Every live component of type T in the scene.</summary>
        internal static System.Collections.Generic.IEnumerable<T> FindAll<T>() where T : Component =>
            GameObject.AllInScene().SelectMany(g => g.GetComponents<T>());

        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && !this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Destroys at the end of the frame, as Unity does; harmless on null.</summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            // Destroying a Transform is silently ignored here, while Unity refuses it and logs an
            // error.
            if (obj is Transform) return;
            EngineLoop.pendingDestroy.Add(obj);
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // A null original fails here with a NullReferenceException, unlike Unity, which throws
            // an ArgumentException.
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject clone = Cloner.Clone(source, parent, source.transform.localPosition, source.transform.localRotation, true);
            return original is Component oc ? (T)(Object)clone.GetComponent(oc.GetType()) : (T)(Object)clone;
        }

        /// <summary>
        /// The clone gets the original's local position as its world position and an identity
        /// rotation here, while Unity's Instantiate(original) keeps the original's position and
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            Instantiate(original, (original is Component c ? c.gameObject : (GameObject)(Object)original).transform.localPosition, Quaternion.identity);

        static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // Anything but a GameObject or component, such as a ScriptableObject, is returned
            // uncopied here, while Unity's Instantiate makes a copy of it.
            if (source == null) return original;
            GameObject clone = Cloner.Clone(source, parent, position, rotation, false);
            return original is Component oc ? clone.GetComponent(oc.GetType()) : clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool inScene;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            inScene = scene;
            transformComponent = (Transform)AddComponentInternal(typeof(Transform), false);
            if (scene) EngineLoop.roots.Add(this);
        }

        readonly Transform transformComponent;
        public Transform transform => transformComponent;
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool activeSelf => selfActive;

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool before = activeInHierarchy;
            selfActive = value;
            if (inScene && !before && activeInHierarchy) EngineLoop.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = AddComponentInternal(type, inScene);
            return c;
        }

        internal Component AddComponentInternal(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (wake && activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => c && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!go || (!includeInactive && !go.activeInHierarchy)) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too here, whereas Unity's GetComponentInParent skips
            // inactive objects unless includeInactive is passed.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default;
        }

        public override string name { get => base.name; set { base.name = value; foreach (var c in components) c.SetNameDirect(value); } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) c.DestroyNow();
            destroyed = true;
            transform.SetParentDirect(null);
            EngineLoop.roots.Remove(this);
        }

        public static GameObject Find(string name)
        {
            foreach (var root in EngineLoop.roots.ToArray())
            {
                var found = FindIn(root, name);
                if (found) return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go || !go.activeSelf) return null;
            // Names are matched whole, so a path such as "Parent/Child" never matches here, unlike
            // Unity's GameObject.Find, which follows such paths.
            if (go.name == name) return go;
            foreach (var child in go.transform.children)
            {
                var found = FindIn(child.gameObject, name);
                if (found) return found;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            AllInScene().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal static IEnumerable<GameObject> AllInScene()
        {
            foreach (var root in EngineLoop.roots.ToArray())
                foreach (var t in root.transform.SelfAndDescendants()) yield return t.gameObject;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        internal void SetNameDirect(string value) => base.name = value;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        /// <summary>Calls the named method, where it exists, on every script of this object and its children.</summary>
        public void BroadcastMessage(string methodName)
        {
            foreach (var t in transform.SelfAndDescendants())
                foreach (var c in t.gameObject.components.ToArray()) if (c is MonoBehaviour) EngineLoop.Send(c, methodName);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb && mb.awoken) EngineLoop.Send(this, "OnDestroy");
            destroyed = true;
            go?.components.Remove(this);
            EngineLoop.behaviours.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            // Neither this setter nor SetActive sends OnEnable or OnDisable here, unlike Unity;
            // enabling only wakes a script not yet awoken.
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && this is MonoBehaviour && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy) EngineLoop.Wake(this);
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Starts even on an inactive object here, while Unity logs an error and does not start the
        /// coroutine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            // Runs to its first yield at once, as Unity does.
            if (routine.MoveNext()) EngineLoop.coroutines.Add(c);
            return c;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}

namespace UnityEngine
{
    /// <summary>A data asset, loaded with Resources.Load.</summary>
    public class ScriptableObject : Object { }
}
