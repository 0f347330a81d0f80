// Stand-in for DOTween's DG.Tweening.ShortcutExtensions (outside code, not rebuilt): tweens of a Transform and DOKill.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcut tweens whose target is the Transform they are called on, and DOKill, which kills the
    /// running tweens of a target.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, () => target.position, v => target.position = Snap(v, snapping), endValue,
                duration, LerpVector3);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, () => target.position.y, v =>
            {
                Vector3 p = target.position;
                p.y = snapping ? Mathf.Round(v) : v;
                target.position = p;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target, () => target.localScale, v => target.localScale = v, endValue, duration,
                LerpVector3);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Create(target, () => target.localScale.y, v =>
            {
                Vector3 s = target.localScale;
                s.y = v;
                target.localScale = s;
            }, endValue, duration, LerpFloat);
        }

        /// <summary>
        /// Rotates to the world Euler angles endValue by the shortest way on each axis (DOTween's
        /// RotateMode.Fast).
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v),
                endValue, duration, (a, b, f) => new Vector3(
                    a.x + Mathf.DeltaAngle(a.x, b.x) * f,
                    a.y + Mathf.DeltaAngle(a.y, b.y) * f,
                    a.z + Mathf.DeltaAngle(a.z, b.z) * f));
        }

        /// <summary>
        /// Kills the running tweens whose target is this component (with complete true they first jump to
        /// their end and run OnComplete). Returns how many were killed.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillByTarget(target, complete);
        }

        internal static float LerpFloat(float a, float b, float f)
        {
            return a + (b - a) * f;
        }

        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }
    }
}
