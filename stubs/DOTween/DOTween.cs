// Stand-in for DOTween's DG.Tweening.DOTween (outside code, not rebuilt): creates generic tweens and sequences.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's entry point: To tweens any value through a getter and a setter; Sequence makes an empty
    /// sequence. Both start on the next frame update.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// Tweens an int; each step writes the nearest whole number.
        /// </summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Create(null, getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(null, getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        internal static Tweener Create<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue,
            float duration, Func<T, T, float, T> lerp)
        {
            TweenerCore<T> t = new TweenerCore<T>(target, getter, setter, endValue, duration, lerp);
            TweenManager.Add(t);
            return t;
        }
    }
}
