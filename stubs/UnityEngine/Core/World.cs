// Stand-in for Unity's player loop: the one static world of objects, the lifecycle messages in Unity's order, destroys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(float time, Object obj)> delayedDestroys = new List<(float, Object)>();
        internal static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>();
        internal static readonly HashSet<Behaviour> enabledOnce = new HashSet<Behaviour>();
        internal static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        internal static int loadingDepth;
        internal static readonly List<Component> deferred = new List<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Every object of the old world counts as destroyed, so statics that still point at one compare equal to null.
        internal static void Reset()
        {
            foreach (GameObject go in AllObjects().ToArray())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            roots.Clear(); destroyQueue.Clear(); delayedDestroys.Clear();
            awoken.Clear(); enabledOnce.Clear(); started.Clear(); deferred.Clear(); loadingDepth = 0;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            foreach (GameObject r in roots.ToArray().Reverse()) if (!r.destroyed) stack.Push(r.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static IEnumerable<Behaviour> Behaviours(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b && !b.destroyed) yield return b;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (Behaviour b in Behaviours(child.gameObject)) yield return b;
        }

        internal static MethodInfo FindMethod(Type type, string name, int args = -1)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == args).FirstOrDefault();
            return methods[(type, name, args)] = m;
        }

        // Calls a message on one object: with the value when the method takes one parameter, without when it takes none.
        internal static bool Send(object target, string name, object value = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value == null ? 0 : 1);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) return false;
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            return true;
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                if (loadingDepth > 0) { deferred.Add(c); return; }
                Awake(b);
                if (b.enabled && !b.destroyed) Enable(b);
            }
        }

        static void Awake(Behaviour b)
        {
            if (!awoken.Add(b)) return;
            Send(b, "Awake");
        }

        static void Enable(Behaviour b)
        {
            enabledOnce.Add(b);
            Send(b, "OnEnable");
        }

        static void Disable(Behaviour b)
        {
            if (!enabledOnce.Remove(b)) return;
            Send(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (loadingDepth > 0 && active) { foreach (Behaviour b in Behaviours(go)) if (b.gameObject.activeInHierarchy) deferred.Add(b); return; }
            foreach (Behaviour b in Behaviours(go).ToArray())
            {
                if (b.destroyed) continue;
                if (active)
                {
                    if (!b.gameObject.activeInHierarchy) continue;
                    Awake(b);
                    if (b.enabled && !enabledOnce.Contains(b) && b.gameObject.activeInHierarchy) Enable(b);
                }
                else
                {
                    if (b.enabled) Disable(b);
                    Coroutines.Stop(b as MonoBehaviour, c => true);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || !b.gameObject.activeInHierarchy || loadingDepth > 0) return;
            if (b.enabled) { Awake(b); if (!enabledOnce.Contains(b)) Enable(b); }
            else Disable(b);
        }

        // Ends a load: every deferred component is woken in the order it was added.
        internal static void FinishLoading()
        {
            while (deferred.Count > 0)
            {
                var list = deferred.ToArray();
                deferred.Clear();
                // Every deferred behaviour gets Awake before any gets OnEnable, whereas Unity
                // gives each script its OnEnable right after its own Awake, before the next script
                // wakes.
                foreach (Component c in list) if (c is Behaviour b && !b.destroyed && b.gameObject.activeInHierarchy) Awake(b);
                foreach (Component c in list)
                    if (c is Behaviour b && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !enabledOnce.Contains(b)) Enable(b);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray().Reverse()) DestroyComponent(c, go.activeInHierarchy);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (active && b.enabled) Disable(b);
                if (b is MonoBehaviour mb) { Coroutines.Stop(mb, x => true); Invokes.Cancel(mb, null); }
                if (awoken.Remove(b)) Send(b, "OnDestroy");
                started.Remove(b);
            }
            c.destroyed = true;
        }

        internal static void ProcessDestroys()
        {
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
                if (delayedDestroys[i].time <= Time.time) { destroyQueue.Add(delayedDestroys[i].obj); delayedDestroys.RemoveAt(i); }
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        // Runs one message on every live, enabled behaviour of active objects.
        internal static void Broadcast(string message)
        {
            foreach (GameObject go in AllObjects().ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && !b.destroyed && b.enabled && go.activeInHierarchy && awoken.Contains(b))
                    {
                        if (started.Contains(b)) Send(b, message);
                    }
        }

        internal static void RunStarts()
        {
            foreach (GameObject go in AllObjects().ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && !b.destroyed && b.enabled && go.activeInHierarchy && awoken.Contains(b) && !started.Contains(b))
                    {
                        started.Add(b);
                        Send(b, "Start");
                    }
        }
    }
}
