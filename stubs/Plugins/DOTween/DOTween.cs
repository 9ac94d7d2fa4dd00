// Stand-in for DOTween (DG.Tweening): a small tween library that advances its tweens with the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public interface IDOTweenInit { }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, position;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started, killed, inSequence;
        internal TweenCallback onComplete, onUpdate;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal abstract void Begin();
        internal abstract void Apply(float t);

        /// <summary>Moves to time (after the delay) and reports whether the end was reached.</summary>
        internal bool GoTo(float time)
        {
            if (!started) { started = true; Begin(); }
            bool done = time >= FullDuration;
            float local;
            bool back = false;
            if (done) { local = duration; back = loopType == LoopType.Yoyo && loops % 2 == 0; }
            else
            {
                int loop = duration > 0 ? (int)(time / duration) : 0;
                local = duration > 0 ? time - loop * duration : duration;
                // Only Yoyo changes direction here, and Incremental loops replay like Restart. In
                // DOTween, each Incremental loop moves the end value on by the tween's change.
                back = loopType == LoopType.Yoyo && loop % 2 == 1;
            }
            float t = duration > 0 ? Mathf.Clamp01(local / duration) : 1f;
            Apply(Eases.Evaluate(ease, back ? 1f - t : t));
            Safely(onUpdate);
            return done;
        }

        /// <summary>Advances by dt; returns true once the tween is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return true;
            if (target is UnityEngine.Object o && !o) { killed = true; return true; }
            position += dt;
            if (position < delay) return false;
            if (!GoTo(position - delay)) return false;
            Finish();
            return true;
        }

        internal void Finish()
        {
            killed = true;
            Safely(onComplete);
        }

        /// <summary>As DOTween's safe mode: a callback's exception is logged and the other tweens go on.</summary>
        static void Safely(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal void Complete()
        {
            if (killed || loops < 0) return;
            GoTo(FullDuration);
            Finish();
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal override void Begin() => begin?.Invoke();
        internal override void Apply(float t) => apply(t);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        internal float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal override void Begin() { }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (var (at, tween) in items)
            {
                // A nested tween that has finished is killed and skipped from then on, so a
                // looping sequence here does not replay it on later loops. DOTween replays nested
                // tweens on each loop.
                if (tween.killed || time < at + tween.delay) continue;
                if (tween.GoTo(time - at - tween.delay)) tween.Finish();
            }
        }

        internal void Add(float at, Tween t)
        {
            if (t == null) return;
            t.inSequence = true;
            DOTween.active.Remove(t);
            items.Add((at, t));
            lastStart = at;
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
        }
    }

    static class Eases
    {
        public static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 || t == 1 ? t : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Mathf.Sqrt(1 - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (float)Math.Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (t - 1) * (t - 1);
                case Ease.InOutBack:
                    return t < 0.5f ? (float)Math.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2) / 2
                        : ((float)Math.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2;
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    /// <summary>The scene object whose Update advances every tween by the frame's delta time.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent runner;

        class Init_ : IDOTweenInit { }

        /// <summary>
        /// All three arguments are ignored here, unlike DOTween, which applies recycling, safe mode
        /// and log behaviour from them; this only makes sure the runner object exists.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureRunner();
            return new Init_();
        }

        static void EnsureRunner()
        {
            if (runner) return;
            active.Clear();
            runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            active.Add(tween);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (var t in active.ToArray())
                if (!t.inSequence && t.Advance(dt)) active.Remove(t);
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tween = new Tweener { target = target, duration = duration };
            T start = default, finish = end;
            tween.begin = () => { start = getter(); finish = tween.relative ? add(start, end) : end; };
            tween.apply = t => setter(lerp(start, finish, t));
            return Add(tween);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        internal static int Kill(object target, bool complete)
        {
            var list = active.Where(t => t.target == target && !t.killed).ToList();
            foreach (var t in list)
            {
                if (complete) t.Complete();
                t.killed = true;
                active.Remove(t);
            }
            return list.Count;
        }

        internal static int Complete(object target)
        {
            var list = active.Where(t => t.target == target && !t.killed).ToList();
            foreach (var t in list)
            {
                t.Complete();
                active.Remove(t);
            }
            return list.Count;
        }
    }
}
