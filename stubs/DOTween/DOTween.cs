// Small working replacement for the DOTween library (not its code): tweens of values, transforms, fades and UI
// anchors, with only the members the game calls. They advance once a frame by scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InCubic, InOutQuint, InOutSine, OutQuad }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal Action<float> apply;   // eased progress 0..1; 1 sets the exact end value

        internal static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public sealed class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Make(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e) => e >= 1 ? b : a + (b - a) * e;
        internal static float Lerp(float a, float b, float e) => e >= 1 ? b : a + (b - a) * e;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return Make(setter.Target as UnityEngine.Object, duration, e => setter(Lerp(start, endValue, e)));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = getter();
            return Make(setter.Target as UnityEngine.Object, duration, e => setter(Lerp(start, endValue, e)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = getter();
            return Make(setter.Target as UnityEngine.Object, duration, e => setter(Lerp(start, endValue, e)));
        }

        // A tween whose target is gone, or whose setter throws, stops silently.
        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!(t.target is null) && t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                bool done = t.elapsed >= t.duration;
                try { t.apply(done ? 1 : Tween.Eased(t.ease, t.elapsed / t.duration)); }
                catch (Exception) { done = true; }
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here, as in DOMoveX, DOMoveY, DOLocalMove and DOAnchorPos, whereas
        /// DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = t.position;
            return DOTween.Make(t, duration, e => t.position = DOTween.Lerp(start, endValue, e));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float start = t.position.x;
            return DOTween.Make(t, duration, e => t.position = new Vector3(DOTween.Lerp(start, endValue, e), t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float start = t.position.y;
            return DOTween.Make(t, duration, e => t.position = new Vector3(t.position.x, DOTween.Lerp(start, endValue, e), t.position.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = t.localPosition;
            return DOTween.Make(t, duration, e => t.localPosition = DOTween.Lerp(start, endValue, e));
        }

        // Fast: each angle the short way; FastBeyond360: straight from the current angles to the given ones.
        static Vector3 Angles(Vector3 start, Vector3 end, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return end;
            float D(float a, float b) => a + ((b - a) % 360 + 540) % 360 - 180;
            return new Vector3(D(start.x, end.x), D(start.y, end.y), D(start.z, end.z));
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = t.eulerAngles, end = Angles(start, endValue, mode);
            return DOTween.Make(t, duration, e => t.rotation = Quaternion.Euler(DOTween.Lerp(start, end, e)));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = t.localRotation.eulerAngles, end = Angles(start, endValue, mode);
            return DOTween.Make(t, duration, e => t.localRotation = Quaternion.Euler(DOTween.Lerp(start, end, e)));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.Make(t, duration, e => t.localScale = DOTween.Lerp(start, endValue, e));
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            float start = r.color.a;
            return DOTween.Make(r, duration, e =>
            {
                Color c = r.color;
                c.a = DOTween.Lerp(start, endValue, e);
                r.color = c;
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = target.anchoredPosition;
            return DOTween.Make(target, duration, e => target.anchoredPosition = DOTween.Lerp(start, endValue, e));
        }
    }
}
