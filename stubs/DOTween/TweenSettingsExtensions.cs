// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions (outside code, not rebuilt): the chained settings of a tween.
namespace DG.Tweening
{
    /// <summary>
    /// Settings chained on a new tween; each returns the same tween.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Runs once when the tween has played all its loops.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Runs on every update after the value is written.
        /// </summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        /// <summary>
        /// Waits this long before starting (once, not before every loop). Only before the tween starts.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started)
            {
                t.delay = delay;
            }
            return t;
        }

        /// <summary>
        /// Number of loops (negative: forever) and how they repeat. Only before the tween starts.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!t.started)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        /// <summary>
        /// Sets the target that DOKill finds the tween by.
        /// </summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AppendChild(t);
            return s;
        }
    }
}
