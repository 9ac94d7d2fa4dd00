// Stand-in for the Unity engine's player loop: Awake, Start, FixedUpdate, physics, Update, coroutines, LateUpdate, destruction; and prefab cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop that Unity runs; the player (or a test) drives it with Frame.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> behaviours = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;

        /// <summary>Runs one physics step; set by the physics stand-in.</summary>
        internal static Action<float> physicsStep;

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            behaviours.Add(mb);
            // Only Awake is sent here, with no OnEnable after it, unlike Unity, which calls
            // OnEnable after Awake on an enabled script.
            Send(mb, "Awake");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.components.ToArray()) Wake(c);
            }
        }

        internal static object Send(Component target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the next object.
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static bool Live(Component c) => c && c is Behaviour b && b.isActiveAndEnabled;

        static void StartPending()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                Send(mb, "Start");
            }
        }

        static void Each(string message, params object[] args)
        {
            StartPending();
            foreach (var c in behaviours.ToArray())
                if (Live(c)) Send(c, message, args);
        }

        /// <summary>Runs one frame of dt seconds of game time.</summary>
        public static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                physicsStep?.Invoke(Time.fixedDeltaTime);
            }
            Each("Update");
            foreach (var co in coroutines.ToArray())
            {
                // A script that is disabled but sits on an active object loses its coroutines
                // here, while Unity stops coroutines only when the object is deactivated or the
                // script is destroyed.
                if (!co.owner || !co.owner.isActiveAndEnabled) { coroutines.Remove(co); continue; }
                if (!StepCoroutine(co)) coroutines.Remove(co);
            }
            Each("LateUpdate");
            FlushDestroyed();
            Input.EndFrame();
        }

        static bool StepCoroutine(Coroutine co)
        {
            // The yielded value is never read, so WaitForSeconds and similar yields resume on the
            // next frame in this stub, unlike Unity, which waits for them.
            try { return co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        internal static void FlushDestroyed()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) o.DestroyNow();
            }
        }
    }

    /// <summary>Deep copy of a GameObject hierarchy with its components' serialized fields.</summary>
    static class Cloner
    {
        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        public static GameObject Clone(GameObject source, Transform parent, Vector3 position, Quaternion rotation, bool local)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, false);
            if (local) { clone.transform.localPosition = position; clone.transform.localRotation = rotation; }
            else { clone.transform.position = position; clone.transform.rotation = rotation; }
            if (clone.activeInHierarchy) EngineLoop.Activate(clone);
            return clone;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true) { layer = source.layer, tag = source.tag };
            go.selfActive = source.selfActive;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = go.AddComponentInternal(c.GetType(), false);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentDirect(go.transform);
                EngineLoop.roots.Remove(childCopy);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
            {
                bool engineType = t.Assembly != typeof(Cloner).Assembly && t.Assembly.GetName().Name != "Plugins" ? false : true;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                }
                case IList list when value.GetType().IsGenericType:
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
                }
            }
            var type = value.GetType();
            if (type.IsValueType || !type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return value;
            var obj = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized) f.SetValue(obj, CopyValue(f.GetValue(value), map));
            return obj;
        }
    }
}
