// Stand-in for DOTween: only the tweens that the game's scripts call. Each runs on the frame clock, active
// target or not, and when its duration is up it sets the end value and then calls its onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        public Action onComplete;
        internal object target;
        readonly Action<float> apply;
        readonly float duration;
        float elapsed;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        /// <summary>Moves the tween on by one frame; true once it has ended.</summary>
        internal bool Step(float step)
        {
            elapsed += step;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.LateFrame += step =>
            {
                foreach (Tween tween in tweens.ToArray())
                {
                    if (tween.Step(step)) tweens.Remove(tween);
                }
            };
        }

        /// <summary>Whether a move of this transform is still running.</summary>
        public static bool IsTweening(object target) { return tweens.Exists(tween => tween.target == target); }

        public static Tween To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 from = getter();
            return new Tween(duration, t => setter(from + (endValue - from) * t));
        }

        public static Tween ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            float from = getter().a;
            return new Tween(duration, t =>
            {
                Color color = getter();
                color.a = from + (endValue - from) * t;
                setter(color);
            });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return On(target, DOTween.To(() => target.localPosition, v => target.localPosition = v, new Vector3(from.x, endValue, from.z), duration));
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration);
        }

        /// <summary>Types the text in, letter by letter.</summary>
        public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            return new Tween(duration, t => target.text = endValue.Substring(0, (int)(endValue.Length * t)));
        }

        static Tween On(object target, Tween tween)
        {
            tween.target = target;
            return tween;
        }
    }
}
