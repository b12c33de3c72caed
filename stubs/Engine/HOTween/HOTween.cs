// Stand-in for Holoville HOTween: tweens and sequences that set members by name on the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only a subset of HOTween's ease types exists here; types such as EaseInQuad, EaseOutElastic
    /// and AnimationCurve are missing.
    /// </summary>
    public enum EaseType { Linear, EaseInSine, EaseOutQuad, EaseInOutQuad, EaseOutQuart, EaseOutBack, EaseOutBounce }
    /// <summary>
    /// Only Restart and Yoyo are defined; HOTween's Incremental loop type is missing.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, Curved, CatmullRom }

    public class TweenEvent { }

    public static class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }

    public static class HOTween
    {
        static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

        /// <summary>
        /// Here every tween advances once a frame, after Update, by Time.deltaTime. HOTween also
        /// offers LateUpdate, FixedUpdate and time-scale-independent updating through UpdateType,
        /// which this stub lacks.
        /// </summary>
        static HOTween() { PlayerLoop.AfterUpdate += Update; }

        public static Tweener To(object target, float duration, string prop, object value)
        {
            return To(target, duration, new TweenParms().Prop(prop, value));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            Add(t);
            return t;
        }

        public static void Kill(ABSTweenComponent tween) { if (tween != null) tween.Kill(); }
        /// <summary>
        /// These return nothing here. HOTween's Kill and Complete by target, string id or int id
        /// return how many tweens they affected.
        /// </summary>
        public static void Kill(object target) { Visit(c => c is Tweener t && Equals(t.target, target), false); }
        public static void Kill(string id) { Visit(c => c.id == id, false); }
        public static void Kill(int intId) { Visit(c => c.intId == intId, false); }
        public static void Complete(object target) { Visit(c => c is Tweener t && Equals(t.target, target), true); }
        public static void Complete(string id) { Visit(c => c.id == id, true); }

        internal static void Add(ABSTweenComponent c) { running.Add(c); }
        internal static void Remove(ABSTweenComponent c) { running.Remove(c); }

        static void Visit(Predicate<ABSTweenComponent> match, bool complete)
        {
            foreach (var c in running.ToArray()) Visit(c, match, complete);
        }

        static void Visit(ABSTweenComponent c, Predicate<ABSTweenComponent> match, bool complete)
        {
            if (c.destroyed) return;
            if (match(c))
            {
                if (complete) c.Complete(); else c.Kill();
            }
            else if (c is Sequence s)
            {
                foreach (var child in s.Children()) Visit(child, match, complete);
            }
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var c in running.ToArray())
            {
                if (c.destroyed || c.paused) continue;
                if (c.Dead) { c.Kill(); continue; }
                try
                {
                    c.Goto(c.elapsed + dt, false);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.Kill();
                }
                // Here a finished tween is always killed, with no way to keep it. HOTween kills on
                // completion only while autoKillOnComplete, which is on by default, stays set.
                if (c.isComplete) c.Kill();
            }
        }

        internal static float Ease(EaseType type, float t, float s)
        {
            switch (type)
            {
                case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.EaseOutQuad: return t * (2f - t);
                case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case EaseType.EaseOutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
                case EaseType.EaseOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case EaseType.EaseOutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t;
            }
        }
    }

    public class TweenParms : ABSTweenComponentParms<TweenParms>
    {
        internal readonly List<ABSTweenPlugin> plugs = new List<ABSTweenPlugin>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float overshoot = 1.70158f;

        public TweenParms Prop(string name, object value)
        {
            var plug = value as ABSTweenPlugin ?? new PlugValue(value);
            plug.prop = name;
            plugs.Add(plug);
            return this;
        }

        public TweenParms Ease(EaseType type, float overshoot = 1.70158f)
        {
            ease = type;
            this.overshoot = overshoot;
            return this;
        }
    }

    public class SequenceParms : ABSTweenComponentParms<SequenceParms> { }

    public class Tweener : ABSTweenComponent
    {
        internal readonly object target;
        readonly List<ABSTweenPlugin> plugs = new List<ABSTweenPlugin>();
        readonly EaseType ease;
        readonly float overshoot;

        internal Tweener(object target, float duration, TweenParms p)
        {
            p.InitTo(this);
            this.target = target;
            this.duration = duration;
            ease = p.ease;
            overshoot = p.overshoot;
            foreach (var plug in p.plugs) plugs.Add(plug.Clone());
        }

        public IEnumerator WaitForCompletion()
        {
            while (!isComplete && !destroyed) yield return null;
        }

        internal override bool Dead { get { return target == null || target is UnityEngine.Object o && o == null; } }

        internal override void Startup() { foreach (var p in plugs) p.Init(target); }

        internal override void ApplyAt(float t, int loop)
        {
            float u = duration > 0f ? t / duration : 1f;
            foreach (var p in plugs) p.Set(target, u, ease, overshoot);
        }
    }

    public class Sequence : ABSTweenComponent
    {
        class Item
        {
            internal float start, last = -1f;
            internal int fired = -1;
            internal ABSTweenComponent tween;
            internal TweenDelegate.TweenCallback cb;
            internal TweenDelegate.TweenCallbackWParms cbw;
        }

        readonly List<Item> items = new List<Item>();
        float pos;
        int lastLoop = -1;

        public Sequence() : this(new SequenceParms()) { }

        public Sequence(SequenceParms p)
        {
            p.InitTo(this);
            paused = true;
            HOTween.Add(this);
        }

        public void Play() { paused = false; }
        public void Append(ABSTweenComponent tween) { Insert(duration, tween); }
        public void AppendInterval(float interval) { duration += interval; }
        public void AppendCallback(TweenDelegate.TweenCallbackWParms callback) { Add(new Item { start = duration, cbw = callback }); }
        public void InsertCallback(float time, TweenDelegate.TweenCallback callback) { Add(new Item { start = time, cb = callback }); }

        public void Insert(float time, ABSTweenComponent tween)
        {
            HOTween.Remove(tween);
            tween.parent = this;
            Add(new Item { start = time, tween = tween });
        }

        void Add(Item it)
        {
            int i = items.FindLastIndex(x => x.start <= it.start) + 1;
            items.Insert(i, it);
            duration = Math.Max(duration, it.start + (it.tween == null ? 0f : it.tween.FullDuration));
        }

        internal List<ABSTweenComponent> Children()
        {
            return items.FindAll(x => x.tween != null).ConvertAll(x => x.tween);
        }

        internal void Remove(ABSTweenComponent tween) { items.RemoveAll(x => x.tween == tween); }

        internal override bool Dead
        {
            get { return items.Exists(x => x.tween != null) && items.TrueForAll(x => x.tween == null || x.tween.Dead); }
        }

        internal override void OnKill() { foreach (var t in Children()) t.Kill(); }

        internal override void ApplyAt(float t, int loop)
        {
            if (lastLoop >= 0 && loop != lastLoop)
            {
                bool wasBack = loopType == LoopType.Yoyo && (lastLoop & 1) == 1;
                Move(wasBack ? 0f : duration, lastLoop);
                if (loopType == LoopType.Restart) Move(0f, loop);
            }
            lastLoop = loop;
            Move(t, loop);
        }

        void Move(float to, int loop)
        {
            bool forward = to >= pos;
            var arr = items.ToArray();
            for (int n = 0; n < arr.Length; n++)
            {
                var it = arr[forward ? n : arr.Length - 1 - n];
                if (it.tween == null)
                {
                    if (forward && to >= it.start && it.fired != loop)
                    {
                        it.fired = loop;
                        if (it.cb != null) it.cb();
                        if (it.cbw != null) it.cbw(new TweenEvent());
                    }
                    continue;
                }
                if ((forward ? to : pos) < it.start || it.tween.destroyed || it.tween.Dead) continue;
                float lt = Mathf.Clamp(to - it.start, 0f, it.tween.FullDuration);
                if (lt != it.last)
                {
                    it.last = lt;
                    it.tween.Goto(lt, false);
                }
            }
            pos = to;
        }
    }
}

namespace Holoville.HOTween.Core
{
    public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
    {
        string id;
        int intId = -1, loops = 1;
        LoopType loopType;
        TweenDelegate.TweenCallback onStart, onComplete;

        public T Id(string id) { this.id = id; return (T)this; }
        public T IntId(int intId) { this.intId = intId; return (T)this; }
        public T Loops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return (T)this; }
        public T OnStart(TweenDelegate.TweenCallback callback) { onStart = callback; return (T)this; }
        public T OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return (T)this; }

        internal void InitTo(ABSTweenComponent c)
        {
            c.id = id; c.intId = intId; c.loops = loops; c.loopType = loopType;
            c.onStart = onStart; c.onComplete = onComplete;
        }
    }

    public abstract class ABSTweenComponent
    {
        internal string id;
        internal int intId, loops;
        internal LoopType loopType;
        internal TweenDelegate.TweenCallback onStart, onComplete;
        internal Sequence parent;
        internal float duration, elapsed;
        internal bool paused;
        bool started;
        int curLoop = -1;

        public bool isComplete { get; private set; }
        public bool destroyed { get; private set; }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1); } }
        internal abstract bool Dead { get; }
        internal virtual void Startup() { }
        internal virtual void OnKill() { }
        internal abstract void ApplyAt(float t, int loop);

        public void Kill()
        {
            if (destroyed) return;
            destroyed = true;
            if (parent != null) parent.Remove(this); else HOTween.Remove(this);
            OnKill();
        }

        public void Complete()
        {
            if (destroyed) return;
            Goto(elapsed, true);
            Kill();
        }

        // Moves to elapsed time e (all loops counted); force goes to the end (of the current loop if infinite).
        internal void Goto(float e, bool force)
        {
            if (!started)
            {
                started = true;
                Startup();
                if (onStart != null) onStart();
            }
            if (force && loops < 0) e = duration * (Math.Max(curLoop, 0) + 1);
            bool done = force || e >= FullDuration;
            if (done && loops >= 0) e = FullDuration;
            elapsed = e;
            int loop = 0;
            float t = 0f;
            if (duration > 0f)
            {
                loop = (int)Math.Floor(e / duration);
                t = e - loop * duration;
                if (done && loop > 0 && t <= 0f) { loop--; t = duration; }
            }
            curLoop = loop;
            ApplyAt(loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration - t : t, loop);
            if (!done) isComplete = false;
            else if (!isComplete)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
            }
        }
    }

    internal sealed class PlugValue : ABSTweenPlugin
    {
        internal PlugValue(object value) : base(value) { }
    }
}

namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        internal string prop;
        protected readonly object endVal;
        protected bool relative, beyond360;
        EaseType? ownEase;
        System.Reflection.PropertyInfo pi;
        System.Reflection.FieldInfo fi;
        protected Type type;
        protected object startObj, endObj;
        float[] from, change;

        protected ABSTweenPlugin(object endVal, EaseType? ease = null, bool relative = false)
        {
            this.endVal = endVal;
            ownEase = ease;
            this.relative = relative;
        }

        internal ABSTweenPlugin Clone() { return (ABSTweenPlugin)MemberwiseClone(); }

        internal void Init(object target)
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            for (var t = target.GetType(); t != null && pi == null && fi == null; t = t.BaseType)
            {
                pi = t.GetProperty(prop, flags);
                if (pi == null) fi = t.GetField(prop, flags);
            }
            if (pi == null && fi == null)
            {
                Debug.LogWarning("HOTween: " + target.GetType().Name + " has no member " + prop);
                return;
            }
            type = pi != null ? pi.PropertyType : fi.FieldType;
            Setup(pi != null ? pi.GetValue(target) : fi.GetValue(target));
        }

        protected virtual void Setup(object start)
        {
            startObj = start;
            from = Split(start);
            float[] to = Split(endVal);
            change = new float[from.Length];
            for (int i = 0; i < from.Length; i++)
            {
                float d = relative ? to[i] : to[i] - from[i];
                if (type == typeof(Quaternion) && !beyond360) d = ((d % 360f) + 540f) % 360f - 180f;
                change[i] = d;
                to[i] = from[i] + d;
            }
            endObj = !relative && endVal.GetType() == type ? endVal : Join(to);
        }

        protected virtual object Value(float k)
        {
            var c = new float[from.Length];
            for (int i = 0; i < c.Length; i++) c[i] = from[i] + change[i] * k;
            return Join(c);
        }

        internal void Set(object target, float u, EaseType ease, float overshoot)
        {
            if (type == null) return;
            object v = u >= 1f ? endObj : u <= 0f ? startObj : Value(HOTween.Ease(ownEase ?? ease, u, overshoot));
            if (pi != null) pi.SetValue(target, v); else fi.SetValue(target, v);
        }

        /// <summary>
        /// Only these six value kinds can be tweened here. HOTween also tweens types such as
        /// Vector4, Rect and string, which throw in this stub.
        /// </summary>
        static float[] Split(object v)
        {
            switch (v)
            {
                case float f: return new[] { f };
                case int i: return new float[] { i };
                case Vector2 a: return new[] { a.x, a.y };
                case Vector3 a: return new[] { a.x, a.y, a.z };
                case Color a: return new[] { a.r, a.g, a.b, a.a };
                case Quaternion q: { var e = q.eulerAngles; return new[] { e.x, e.y, e.z }; }
            }
            throw new ArgumentException("HOTween cannot tween a " + (v == null ? "null" : v.GetType().Name));
        }

        protected object Join(float[] c)
        {
            if (type == typeof(float)) return c[0];
            if (type == typeof(int)) return (int)Math.Round(c[0]);
            if (type == typeof(Vector2)) return new Vector2(c[0], c[1]);
            if (type == typeof(Vector3)) return new Vector3(c[0], c[1], c[2]);
            if (type == typeof(Color)) return new Color(c[0], c[1], c[2], c[3]);
            if (type == typeof(Quaternion)) return Quaternion.Euler(c[0], c[1], c[2]);
            throw new ArgumentException("HOTween cannot tween a " + type.Name);
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    public class PlugQuaternion : ABSTweenPlugin
    {
        public PlugQuaternion(Vector3 endEuler, EaseType ease, bool isRelative = false) : base(endEuler, ease, isRelative) { }

        public PlugQuaternion Beyond360() { beyond360 = true; return this; }
    }

    // The path starts at the target's current value and runs through the given points at an even speed.
    public class PlugVector3Path : ABSTweenPlugin
    {
        readonly PathType pathType;
        Vector3[] pts;
        float[] lengths;
        float total;

        public PlugVector3Path(Vector3[] path, PathType pathType = PathType.Curved) : base(path) { this.pathType = pathType; }

        protected override void Setup(object start)
        {
            var path = (Vector3[])endVal;
            pts = new Vector3[path.Length + 1];
            pts[0] = (Vector3)start;
            path.CopyTo(pts, 1);
            lengths = new float[path.Length];
            total = 0f;
            for (int i = 0; i < lengths.Length; i++) total += lengths[i] = Vector3.Distance(pts[i], pts[i + 1]);
            startObj = start;
            endObj = pts[pts.Length - 1];
        }

        protected override object Value(float k)
        {
            float d = Mathf.Clamp01(k) * total;
            int i = 0;
            while (i < lengths.Length - 1 && d > lengths[i]) d -= lengths[i++];
            if (lengths.Length == 0) return endObj;
            float s = lengths[i] > 0f ? d / lengths[i] : 1f;
            Vector3 p1 = pts[i], p2 = pts[i + 1];
            if (pathType == PathType.Linear) return Vector3.Lerp(p1, p2, s);
            Vector3 p0 = pts[Math.Max(i - 1, 0)], p3 = pts[Math.Min(i + 2, pts.Length - 1)];
            return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s)
                + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
        }
    }
}
