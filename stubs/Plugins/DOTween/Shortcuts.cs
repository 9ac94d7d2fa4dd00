// Stand-in for DOTween's shortcut and settings extension methods (DG.Tweening), as the game calls them.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, Vector3 end, float d, bool local, bool x = true, bool y = true, bool z = true)
        {
            return DOTween.Make(t, () => local ? t.localPosition : t.position, v =>
            {
                var cur = local ? t.localPosition : t.position;
                var next = new Vector3(x ? v.x : cur.x, y ? v.y : cur.y, z ? v.z : cur.z);
                if (local) t.localPosition = next; else t.position = next;
            }, end, d, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        /// <summary>
        /// The snapping argument is ignored in these overloads, so values are never rounded; in
        /// DOTween, snapping set to true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, endValue, duration, false);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, new Vector3(endValue, 0, 0), duration, false, true, false, false);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, new Vector3(0, endValue, 0), duration, false, false, true, false);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, endValue, duration, true);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, new Vector3(endValue, 0, 0), duration, true, true, false, false);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, new Vector3(0, endValue, 0), duration, true, false, true, false);

        static Tweener Rotate(Transform t, Vector3 end, float d, RotateMode mode, bool local)
        {
            Quaternion startRot = Quaternion.identity;
            Vector3 startEuler = Vector3.zero, delta = Vector3.zero;
            var tween = new Tweener { target = t, duration = d };
            tween.begin = () =>
            {
                startRot = local ? t.localRotation : t.rotation;
                startEuler = startRot.eulerAngles;
                var goal = tween.relative ? startEuler + end : end;
                delta = mode == RotateMode.Fast
                    ? new Vector3(Mathf.DeltaAngle(startEuler.x, goal.x), Mathf.DeltaAngle(startEuler.y, goal.y), Mathf.DeltaAngle(startEuler.z, goal.z))
                    : goal - startEuler;
            };
            tween.apply = k =>
            {
                Quaternion q = mode == RotateMode.LocalAxisAdd ? startRot * Quaternion.Euler(end * k)
                    : mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(end * k) * startRot
                    : Quaternion.Euler(startEuler + delta * k);
                if (local) t.localRotation = q; else t.rotation = q;
            };
            return DOTween.Add(tween);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, endValue, duration, mode, false);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, endValue, duration, mode, true);

        static Tweener Scale(Transform t, Vector3 end, float d, bool x = true, bool y = true, bool z = true) =>
            DOTween.Make(t, () => t.localScale, v =>
            {
                var cur = t.localScale;
                t.localScale = new Vector3(x ? v.x : cur.x, y ? v.y : cur.y, z ? v.z : cur.z);
            }, end, d, Vector3.LerpUnclamped, (a, b) => a + b);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => Scale(target, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => Scale(target, Vector3.one * endValue, duration);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => Scale(target, new Vector3(endValue, 0, 0), duration, true, false, false);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => Scale(target, new Vector3(0, endValue, 0), duration, false, true, false);

        /// <summary>Moves to endValue while jumping numJumps times jumpPower high, as one sequence.</summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            var jump = new Tweener { target = target, duration = duration, ease = Ease.Linear };
            jump.begin = () => start = target.localPosition;
            // The height here follows the absolute sine over a straight path, so with numJumps 2
            // it peaks at jumpPower when k is 0.25 and 0.75 and touches the line at k 0.5.
            // DOTween's own jump instead yoyos a relative rise of jumpPower, eased OutQuad,
            // numJumps times two, and ignores snapping nowhere.
            jump.apply = k => target.localPosition = Vector3.LerpUnclamped(start, endValue, k)
                + Vector3.up * jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * k));
            var s = DOTween.Sequence();
            s.target = target;
            s.Add(0, jump);
            return s;
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            DOTween.Make(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        static Tweener ColorTo(object target, DOGetter<Color> get, DOSetter<Color> set, Color end, float d) =>
            DOTween.Make(target, get, set, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        static Tweener FadeTo(object target, DOGetter<Color> get, DOSetter<Color> set, float end, float d) =>
            DOTween.Make(target, () => get().a, a => { var c = get(); c.a = a; set(c); }, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) => ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) => FadeTo(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOColor(this Text target, Color endValue, float duration) => ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this Text target, float endValue, float duration) => FadeTo(target, () => target.color, c => target.color = c, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        /// <summary>
        /// withCallbacks is ignored here; in DOTween it decides whether a sequence's internal
        /// callbacks fire when it is completed.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastStart, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.FullDuration : t.duration;
    }
}
