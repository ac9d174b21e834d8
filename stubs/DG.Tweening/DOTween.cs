// Stand-in for DOTween (DG.Tweening): tweens advance with the frame in scaled time, take their
// start value when they start (after SetDelay), reach their end value exactly, then run OnComplete.
// SetRelative adds the end value to the start; DOKill stops a target's tweens. Every ease is linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these five eases exist in this stub, against the many of DOTween's own Ease.
    /// </summary>
    public enum Ease { Linear, InQuad, OutBack, InBack, OutExpo }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool relative, begun, killed;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Float(null, getter, setter, endValue, duration);

        internal static Tweener Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Make(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        internal static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tween = new Tweener { target = target, duration = duration };
            T start = default, end = endValue;
            tween.begin = () =>
            {
                start = getter();
                if (tween.relative) end = add(start, endValue);
            };
            tween.apply = t => setter(t >= 1f ? end : lerp(start, end, t));
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
            return n;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay) continue;
                if (!t.begun) { t.begun = true; t.begin(); }
                float p = t.duration <= 0 ? 1f : Math.Min(1f, (t.elapsed - t.delay) / t.duration);
                t.apply(p);
                if (p < 1f) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            DOTween.Make(target, get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        /// <summary>Turns each angle the short way round, as DOTween's default rotate mode does.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, t) => new Vector3(Mathf.LerpAngle(a.x, b.x, t), Mathf.LerpAngle(a.y, b.y, t), Mathf.LerpAngle(a.z, b.z, t)),
                (a, b) => a + b);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Float(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Float(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.Float(target, () => target.color.a, a => target.color.a = a, endValue, duration);

        /// <summary>
        /// The complete flag is ignored in this stub, so killed tweens stop where they are and
        /// never run OnComplete, whereas DOTween with complete set first jumps them to their end
        /// values and fires OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }
}
