/*
 * Stand-in for the DOTween tween plug-in (DG.Tweening), which no registry serves: tweens of a
 * position or an alpha that advance with the engine's game time, at a linear pace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<float> getter;
        internal Action<float> setter;
        internal float from, to, duration, elapsed;
        internal bool active = true;

        public YieldInstruction WaitForCompletion() { return new Completion { tween = this }; }

        class Completion : YieldInstruction
        {
            internal Tween tween;
            internal override bool waiting { get { return tween.active; } }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        public static int KillAll()
        {
            int n = tweens.Count;
            foreach (var t in tweens) t.active = false;
            tweens = new List<Tween>();
            return n;
        }

        internal static Tweener To(UnityEngine.Object target, Func<float> getter, Action<float> setter, float to, float duration)
        {
            var t = new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration, elapsed = -1 };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (!t.target) { t.active = false; continue; }
                if (t.elapsed < 0) { t.from = t.getter(); t.elapsed = 0; }
                t.elapsed += deltaTime;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.setter(t.from + (t.to - t.from) * p);
                if (p >= 1) t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The ease is ignored, so every tween moves at a linear pace, unlike DOTween, which shapes
        /// the motion by the chosen ease; Ease here offers Linear alone.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            return DOTween.To(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), to, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
        {
            return DOTween.To(t, () => t.localPosition.x, x => t.localPosition.x = x, to, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration)
        {
            return DOTween.To(t, () => t.localPosition.y, y => t.localPosition.y = y, to, duration);
        }

        public static Tweener DOFade(this Image image, float to, float duration)
        {
            return DOTween.To(image, () => image.color.a, a => image.color.a = a, to, duration);
        }

        public static Tweener DOFade(this SpriteRenderer renderer, float to, float duration)
        {
            return DOTween.To(renderer, () => renderer.color.a, a => renderer.color.a = a, to, duration);
        }
    }
}
