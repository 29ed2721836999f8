// Small working replacement for the DOTween library (not served here): move and punch-scale tweens
// on transforms, advanced every frame by game time from a MonoBehaviour that it creates for itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InCirc
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        static List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        Transform target;
        Action<float> apply;
        float duration;
        float elapsed;
        Ease ease;
        int loops = 1;
        LoopType loopType;

        internal Tween(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // loops -1 is forever
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        // false once the tween is complete
        bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            int cycle = (int)(elapsed / duration);
            bool done = loops >= 0 && cycle >= loops;
            if (done)
            {
                cycle = loops - 1;
            }
            float t = done ? 1f : elapsed % duration / duration;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                t = 1f - t;
            }
            apply(ease == Ease.InCirc ? 1f - (float)Math.Sqrt(1f - t * t) : t);
            return !done;
        }

        internal static void StepAll()
        {
            // tweens of destroyed targets are dropped
            tweens.RemoveAll(tween => tween.target == null || !tween.Step(Time.deltaTime));
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            Tween.StepAll();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tween(target, duration, t => target.position = start + (endValue - start) * t);
        }

        // scale swings out by punch and back vibrato times, fading to the start;
        // elasticity is how far it swings past the start on the way back
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = target.localScale;
            return new Tween(target, duration, t =>
            {
                float swing = (float)Math.Sin(t * Math.PI * vibrato) * (1f - t);
                target.localScale = start + punch * (swing < 0f ? swing * elasticity : swing);
            });
        }
    }
}
