// Stand-in for Unity's player loop: one call runs one frame on the stand-in's own clock
// (Start, Update, coroutines, tweens, LateUpdate, end of frame, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unlike Unity, where these are read-only properties, they are plain fields here, so any
        /// code can set them.
        /// </summary>
        public static float time, realtimeSinceStartup;
        public static float deltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> ready = () => true;
        internal Action onActivate;
        bool activated;
        public bool allowSceneActivation = true;
        /// <summary>
        /// Unlike Unity, which reports fractional progress while loading, progress here jumps
        /// straight from 0 to 0.9 and then to 1.
        /// </summary>
        public float progress => isDone ? 1f : ready() ? 0.9f : 0f;
        public bool isDone
        {
            get
            {
                if (!activated && ready() && allowSceneActivation) { activated = true; onActivate?.Invoke(); }
                return activated;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float waitUntil;
        internal bool done, endOfFrame;
        internal int frame;
    }

    public static class PlayerLoop
    {
        internal class Timer { public float at; public Action action; public MonoBehaviour owner; public string method; }
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        internal static Action pendingSceneLoad;

        // The length of one frame on the stand-in's clock, in seconds.
        public static float FrameTime = 1f / 30f;
        // Raised once a frame after Update and coroutines, before LateUpdate (tweens run here).
        public static event Action AfterUpdate;

        // Queues an action from any thread to run on the main thread at the start of the next frame.
        public static void Post(Action a) => posted.Enqueue(a);

        // Runs frames until the condition holds or the frame budget is spent; returns whether it held.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; RunFrame(); }
            return condition();
        }

        public static void RunFrame()
        {
            Time.frameCount++;
            // Unlike Unity, which measures real frame time, deltaTime here is always FrameTime
            // times timeScale. At the default 1/30 and a timeScale of 0.5, it is about 0.0167
            // every frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Unlike Unity, which reads the real clock, realtimeSinceStartup here only advances by
            // FrameTime each frame, unscaled, whatever time actually passes.
            Time.realtimeSinceStartup += FrameTime;
            Input.BeginFrame();
            while (posted.TryDequeue(out Action a)) Guard(a);

            Behaviour[] behaviours = GameObject.live.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in behaviours)
                if (!b.destroyed && !b.started && b.isActiveAndEnabled) { b.started = true; Messages.Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Messages.Call(b, "Update");

            foreach (Timer t in timers.Where(t => t.at <= Time.time).ToArray()) { timers.Remove(t); Guard(t.action); }
            foreach (Coroutine c in coroutines.ToArray()) if (!c.endOfFrame) Step(c);
            AfterUpdate?.Invoke();
            foreach (MonoBehaviour b in behaviours)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Messages.Call(b, "LateUpdate");
            foreach (Coroutine c in coroutines.ToArray()) if (c.endOfFrame) { c.waitingOn = null; Step(c); }

            foreach (Object o in pendingDestroy.ToArray()) Object.DestroyNow(o);
            pendingDestroy.Clear();
            Action load = pendingSceneLoad;
            pendingSceneLoad = null;
            load?.Invoke();
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            if (c.done || (c.frame == Time.frameCount && !c.endOfFrame)) return;
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); return; }
            switch (c.waitingOn)
            {
                case WaitForSeconds _: if (Time.time < c.waitUntil) return; break;
                case Coroutine inner: if (!inner.done) return; break;
                case AsyncOperation op: if (!op.isDone) return; break;
                case CustomYieldInstruction y: if (y.keepWaiting) return; break;
                case IEnumerator e: if (e.MoveNext()) return; break;
            }
            c.waitingOn = null;
            Advance(c);
        }

        // Runs the coroutine until its next yield, entering nested enumerators.
        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.endOfFrame = false;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.waitingOn = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                if (y is WaitForEndOfFrame) c.endOfFrame = true;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // Forgets everything the loop holds (for a host that starts over, such as a test).
        public static void Reset()
        {
            foreach (GameObject g in GameObject.live.ToArray()) g.DestroyTree();
            coroutines.Clear(); pendingDestroy.Clear(); timers.Clear(); pendingSceneLoad = null;
            while (posted.TryDequeue(out _)) { }
        }
    }
}
