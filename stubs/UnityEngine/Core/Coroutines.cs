// Stand-in for Unity's coroutines, yield instructions and MonoBehaviour.Invoke, run by the stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledTime + time; }
        public override bool keepWaiting { get { return Time.unscaledTime < until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitingOn;
        internal float resumeTime;
        internal int lastStepFrame;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        public bool isDone { get { return finished; } }
        /// <summary>
        /// Progress is only 0.9 or 1 here, and allowSceneActivation is never read; Unity reports
        /// rising progress and holds a scene load at 0.9 while activation is off.
        /// </summary>
        public float progress { get { return finished ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Finish() { finished = true; completed?.Invoke(this); }
    }
}

namespace StandIn
{
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            if (owner is null) return;
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && which(c)).ToArray()) Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; running.Remove(c); }

        static void Step(Coroutine c)
        {
            c.lastStepFrame = Time.frameCount;
            c.waitingOn = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Finish(c); Engine.Report(e); return; }
            if (!more || c.done) { Finish(c); return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
            else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) y = Start(c.owner, nested, null);
            c.waitingOn = y;
        }

        static bool Ready(Coroutine c, string phase)
        {
            object y = c.waitingOn;
            switch (phase)
            {
                case "end": return y is WaitForEndOfFrame;
                case "fixed": return y is WaitForFixedUpdate;
            }
            if (y is WaitForEndOfFrame || y is WaitForFixedUpdate) return false;
            if (c.lastStepFrame == Time.frameCount) return false;
            if (y is WaitForSeconds) return Time.time >= c.resumeTime;
            if (y is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (y is Coroutine other) return other.done;
            if (y is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static void Tick(string phase)
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.owner != null && Ready(c, phase)) Step(c);
        }
    }

    internal static class Invokes
    {
        class Pending { public MonoBehaviour owner; public string method; public float time; public float repeat; }
        static readonly List<Pending> pending = new List<Pending>();

        internal static void Clear() { pending.Clear(); }
        internal static void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            pending.Add(new Pending { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }
        internal static void Cancel(MonoBehaviour owner, string method) { pending.RemoveAll(p => p.owner == (object)owner && (method == null || p.method == method)); }
        internal static bool Any(MonoBehaviour owner, string method) { return pending.Any(p => p.owner == (object)owner && (method == null || p.method == method)); }

        internal static void Tick()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.time > Time.time || !pending.Contains(p)) continue;
                if (p.owner == null) { pending.Remove(p); continue; }
                if (p.repeat > 0f) p.time += p.repeat; else pending.Remove(p);
                if (p.owner.isActiveAndEnabled || p.repeat <= 0f) World.Send(p.owner, p.method);
            }
        }
    }
}
