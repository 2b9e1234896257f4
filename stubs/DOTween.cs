// Stand-in of DOTween (DG.Tweening): tweens move linearly on scaled time (or on the frame's real
// step after SetUpdate(true)), one step a frame; the ease is ignored. A zero-length tween completes
// on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, InOutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        internal Component target;
        internal bool isIndependentUpdate;
        float duration, elapsed;
        Action<float> apply;
        internal TweenCallback onComplete;

        internal static Tweener Start(Component target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            all.Add(tween);
            return tween;
        }

        internal static void StepAll()
        {
            foreach (Tween tween in all.ToArray())
            {
                if (!tween.target)
                {
                    all.Remove(tween);
                    continue;
                }
                tween.elapsed += tween.isIndependentUpdate ? Engine.Step : Time.deltaTime;
                float t = tween.duration <= 0 ? 1 : Mathf.Clamp01(tween.elapsed / tween.duration);
                tween.apply(t);
                if (t < 1) continue;
                all.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return Tween.Start(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return Tween.Start(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
        }

        public static int DOKill(this Component target) => Tween.all.RemoveAll(tween => tween.target == target);

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float start = target.volume;
            return Tween.Start(target, duration, t => target.volume = start + (endValue - start) * t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.isIndependentUpdate = isIndependentUpdate;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
