// Stand-in for DOTween: a small tween engine that interpolates values on the engine stand-in's clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutCubic }

    public class Tween
    {
        internal Func<float, float> ease = t => t * (2 - t);
        internal float delay, duration, elapsed;
        internal Action begin, from, complete;
        internal Action<float> apply;
        private bool running;

        /// <summary>
        /// isRelative is ignored in this stub; in DOTween, true makes the given value an offset
        /// from the current one instead of an absolute start.
        /// </summary>
        public Tween From(bool isRelative = false)
        {
            from();
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease == Ease.Linear ? t => t : t => t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
            return this;
        }

        public Tween SetEase(AnimationCurve curve)
        {
            ease = curve.Evaluate;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        internal bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return false;
            }
            if (!running)
            {
                running = true;
                begin();
            }
            float p = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
            apply(ease(p));
            if (p < 1)
            {
                return false;
            }
            complete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, Lerp);

        public static Tween To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, t) => new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)));

        internal static Tween Make<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            var tween = new Tween { duration = duration };
            tween.begin = () => start = getter();
            tween.apply = t => setter(lerp(start, endValue, t));
            tween.from = () =>
            {
                T placed = getter();
                setter(endValue);
                endValue = placed;
            };
            tweens.Add(tween);
            return tween;
        }

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;

        /// <summary>
        /// The stub advances every tween by the engine's fixed 0.02 s step from Engine.Frame,
        /// unlike DOTween, which advances on real frame time.
        /// </summary>
        internal static void Update(float dt)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.Step(dt))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this Material target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tween DOFade(this AudioSource target, float endValue, float duration) =>
            DOTween.To(() => target.volume, v => target.volume = v, endValue, duration);

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(() => target.position, v => target.position = v, endValue, duration, Lerp);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp);

        private static Tween Fade(Func<Color> getter, Action<Color> setter, float alpha, float duration) =>
            DOTween.To(() => getter().a, a =>
            {
                var c = getter();
                c.a = a;
                setter(c);
            }, alpha, duration);

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(DOTween.Lerp(a.x, b.x, t), DOTween.Lerp(a.y, b.y, t), DOTween.Lerp(a.z, b.z, t));
    }
}
