// Stand-in for Unity's MonoBehaviour, coroutines and Invoke, written for this project's scripts: coroutines are
// resumed by the frame loop (null, WaitForSeconds on scaled time, WaitForEndOfFrame, WWW, nested coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started, isOn;

        /// <summary>Runs routine up to its first yield now; null (and an error) when the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo m = World.Find(GetType(), methodName, value != null);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            IEnumerator routine = World.Invoke(this, m, value, value != null) as IEnumerator;
            return routine == null ? null : Scheduler.Start(this, routine, methodName);
        }

        /// <summary>Stops the coroutines of this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) { Scheduler.Stop(c => ReferenceEquals(c.owner, this) && c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(c => ReferenceEquals(c.owner, this) && c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(c => c == routine); }

        public void Invoke(string methodName, float time) { Scheduler.Invoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Scheduler.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Scheduler.CancelInvokes(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame;
        internal double resumeAt;
        internal bool done;
    }

    /// <summary>Resumes the coroutine after seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the frame (after LateUpdate, before pending destroys).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Reads a local file ("file://" URL or plain path) at once; yielding it waits one frame.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception) { bytes = new byte[0]; }
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public void Dispose() { }
    }

    /// <summary>The coroutines and Invoke timers of every behaviour.</summary>
    internal static class Scheduler
    {
        sealed class Timer
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double due;
            internal float repeat;
        }

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();

        internal static void Clear()
        {
            coroutines.Clear();
            timers.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.inScene || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Advances co until it waits on something or ends; a nested IEnumerator runs inside it.</summary>
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) co.resumeAt = Time.now + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        /// <summary>Ends co and resumes at once the coroutines that were waiting on it.</summary>
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine w in coroutines.ToArray())
                if (!w.done && w.wait == co && w.yieldFrame < Time.frameCount) Step(w);
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForEndOfFrame || Time.frameCount <= co.yieldFrame) return false;
            if (co.wait is WaitForSeconds) return Time.now >= co.resumeAt;
            if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
            return true;
        }

        /// <summary>The frame's coroutine pass: after Update, or (endOfFrame) the WaitForEndOfFrame ones.</summary>
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
                if (match(co)) co.done = true;
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(c => ReferenceEquals(c.owner, owner)); }

        internal static void Invoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, name = name, due = Time.now + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && (name == null || t.name == name));
        }

        /// <summary>Calls the due Invoke timers (one call per timer per frame); a repeating one comes back repeatRate later.</summary>
        internal static void RunInvokes()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.due > Time.now || !timers.Contains(t)) continue;
                if (t.repeat > 0f) t.due += t.repeat;
                else timers.Remove(t);
                if (!t.owner.destroyed) World.Call(t.owner, t.name);
            }
        }
    }
}
