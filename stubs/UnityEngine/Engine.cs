// Stand-in for the Unity engine's player loop: frames, messages found by name, coroutines,
// deferred destroys and scene loading. Host programs drive it with Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>The scene's objects that are active in the hierarchy, in creation order.</summary>
        public static List<GameObject> Active => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        /// <summary>Makes an object a prefab: an asset outside every scene, which gets no frames.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        /// <summary>Drops every scene object and coroutine; assets stay.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.inScene && o.transform.parent == null).ToList()) Kill(go);
            routines.Clear();
            doomed.Clear();
            SceneManager.Reset();
        }

        public static void Frame()
        {
            Time.time += FrameTime;
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours()) Send(b, "FixedUpdate");
            foreach (var body in Active.SelectMany(o => o.components.OfType<Rigidbody2D>())) body.Step();
            foreach (var b in Behaviours()) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner.gameObject.destroyed) routines.Remove(r);
                else if ((r.waiting == null || r.waiting.isDone) && !Step(r)) routines.Remove(r);
            }
            SceneManager.Tick();
            foreach (var obj in doomed.ToList())
            {
                if (obj is GameObject go) Kill(go);
                else if (obj is Component c) c.gameObject.components.Remove(c);
            }
            doomed.Clear();
            SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Behaviours() => Active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Calls a message such as Start or OnTriggerEnter2D, public or private, on an enabled
        /// behaviour of a live, active object; an exception is printed and play goes on.</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.enabled || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length) return;
            Run(() => method.Invoke(b, args));
        }

        /// <summary>Runs a script's callback as Unity does: an exception is printed and play goes on.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            if (Step(r)) routines.Add(r);
            return r;
        }

        static bool Step(Coroutine r)
        {
            try
            {
                if (!r.routine.MoveNext()) return false;
                r.waiting = r.routine.Current as AsyncOperation;
                return true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
        }

        internal static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>Copies object trees for Instantiate: public fields of the game's components and every
    /// field of the engine's own, with references inside the copied tree pointed at their copies.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = Build(source, null, copies);
            foreach (var pair in copies.ToList())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, copies);
            }
            return copy;
        }

        static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            copies[source] = go;
            copies[source.transform] = go.transform;
            go.transform.position = source.transform.position;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            go.transform.SetParent(parent);
            foreach (var c in source.components.Skip(1)) copies[c] = go.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToList()) Build(child.gameObject, go.transform, copies);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || t.Assembly == typeof(Object).Assembly)) continue;
                    var value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is UnityEvent e) value = e.Copy(copies);
                    f.SetValue(to, value);
                }
            }
        }
    }
}
