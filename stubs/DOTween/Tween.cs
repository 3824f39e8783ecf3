// Stand-in for DOTween (DG.Tweening): tweens, sequences and their settings, run once a frame on Engine.Updated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease has many more curves, among them InSine, OutElastic and InBounce, which this
    /// enum cannot name.
    /// </summary>
    public enum Ease { Linear, InExpo, OutQuad, InOutQuad, OutQuart, InOutSine, InBack, OutBack, InOutBack, OutBounce }
    /// <summary>
    /// DOTween's LoopType also has Incremental, which is missing here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd, which are missing here.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        /// <summary>Multiplies the time this tween gets each frame.</summary>
        public float timeScale = 1;
        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, speedBased, paused, killed, started;
        internal TweenCallback onComplete, onStepComplete;
        float waited, elapsed;
        int done;

        internal Tween(object target, float duration) { this.target = target; this.duration = duration; }

        internal virtual void Startup() { }
        internal virtual void Apply(float p) { }

        /// <summary>True when the target, or one still to play, is missing or a destroyed Unity object (safe mode kills it).</summary>
        internal virtual bool Dead() => target == null || target is UnityEngine.Object o && o == null;

        /// <summary>Plays dt seconds; returns the time left over once complete, or -1 while it runs.</summary>
        internal float Advance(float dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited < delay) return -1;
                dt = waited - delay;
                started = true;
                Startup();
            }
            return Run(dt);
        }

        internal virtual float Run(float dt)
        {
            elapsed += dt;
            while (true)
            {
                bool back = loopType == LoopType.Yoyo && done % 2 == 1;
                if (elapsed < duration)
                {
                    float f = elapsed / duration;
                    Apply(Eval(ease, back ? 1 - f : f));
                    return -1;
                }
                Apply(back ? 0 : 1);
                elapsed -= Mathf.Max(duration, 0);
                done++;
                Call(onStepComplete);
                if (killed) return -1;
                if (loops >= 0 && done >= loops) return Finish(elapsed);
                if (paused || duration <= 0) return -1;
            }
        }

        internal float Finish(float leftover)
        {
            killed = true;
            Call(onComplete);
            return leftover;
        }

        /// <summary>A callback whose owner was destroyed is dropped, as the tween would have been.</summary>
        internal static void Call(TweenCallback cb)
        {
            if (cb != null && !(cb.Target is UnityEngine.Object o && o == null)) cb();
        }

        /// <summary>
        /// Unlike DOTween's Kill(bool complete = false), this takes no argument and cannot complete
        /// the tween first; it only marks the tween, and the next Tick removes it without calling
        /// onComplete.
        /// </summary>
        public void Kill() => killed = true;

        internal static float Eval(Ease e, float p)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            float q = 1 - p;
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InExpo: return p <= 0 ? 0 : Mathf.Pow(2, 10 * p - 10);
                case Ease.OutQuad: return 1 - q * q;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * q * q;
                case Ease.OutQuart: return 1 - q * q * q * q;
                case Ease.InOutSine: return (1 - Mathf.Cos(Mathf.PI * p)) / 2;
                case Ease.InBack: return p * p * ((s + 1) * p - s);
                case Ease.OutBack: return 1 - q * q * ((s + 1) * q - s);
                case Ease.InOutBack:
                    return p < 0.5f ? 2 * p * p * ((s2 + 1) * 2 * p - s2)
                                    : 1 - 2 * q * q * ((s2 + 1) * 2 * q - s2);
                case Ease.OutBounce:
                    const float k = 7.5625f, d = 2.75f;
                    if (p < 1 / d) return k * p * p;
                    if (p < 2 / d) { p -= 1.5f / d; return k * p * p + 0.75f; }
                    if (p < 2.5f / d) { p -= 2.25f / d; return k * p * p + 0.9375f; }
                    p -= 2.625f / d; return k * p * p + 0.984375f;
            }
            return p;
        }
    }

    /// <summary>A tween of one value: setup runs when it starts, takes the start value and gives the setter.</summary>
    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> setup;
        Action<float> apply;
        /// <summary>Set by setup: how far the value goes, for speed-based tweens.</summary>
        internal float distance;

        internal Tweener(object target, float duration, Func<Tweener, Action<float>> setup) : base(target, duration) { this.setup = setup; }

        internal override void Startup()
        {
            apply = setup(this);
            if (speedBased) duration = duration > 0 ? distance / duration : 0;
        }
        internal override void Apply(float p) => apply(p);
    }

    /// <summary>Tweens played one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        internal Sequence() : base(null, 0) { }

        /// <summary>
        /// Only Append exists here, although DOTween's Sequence also has Join, Insert, Prepend,
        /// AppendInterval and AppendCallback, so each item here starts only after the one before it
        /// ends.
        /// </summary>
        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            items.Add(t);
            return this;
        }

        internal bool Has(object t) => items.Exists(x => ReferenceEquals(x.target, t));

        internal override bool Dead()
        {
            for (int i = index; i < items.Count; i++) if (items[i].Dead()) return true;
            return false;
        }

        /// <summary>
        /// A DOTween sequence can loop and be eased as a whole, but this one ignores the loops,
        /// loop type and ease set on it, plays its items once and then completes.
        /// </summary>
        internal override float Run(float dt)
        {
            while (index < items.Count)
            {
                dt = items[index].Advance(dt);
                if (dt < 0 || killed || paused) return -1;
                index++;
            }
            Call(onStepComplete);
            return killed ? -1 : Finish(dt);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static int resetSeen;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            // Engine.Reset drops the handler along with the scenes those tweens belonged to.
            if (resetSeen != Engine.ResetCount) { active.Clear(); resetSeen = Engine.ResetCount; }
            Engine.Updated -= Tick;
            Engine.Updated += Tick;
            active.Add(t);
            return t;
        }

        internal static void Remove(Tween t) => active.Remove(t);

        static void Tick()
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.paused) continue;
                if (t.Dead()) { t.killed = true; continue; }
                try { t.Advance(Time.deltaTime * t.timeScale); }
                catch (Exception ex) { t.killed = true; Engine.LogException(ex); }
            }
            active.RemoveAll(t => t.killed);
            if (active.Count == 0) Engine.Updated -= Tick;
        }

        /// <summary>Runs op on the live tweens of a target, and on sequences holding one; returns how many.</summary>
        internal static int ForTarget(object target, Action<Tween> op)
        {
            int n = 0;
            foreach (var t in active.ToArray())
                if (!t.killed && (ReferenceEquals(t.target, target) || t is Sequence s && s.Has(target))) { op(t); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.paused = false; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.paused = true; return t; }
    }
}
