// Stand-in for DOTween's easing equations (outside code, not rebuilt): the standard formulas of the used curves.
using System;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Maps a time fraction in [0, 1] to an eased fraction. A curve not listed falls back to OutQuad.
    /// </summary>
    internal static class EaseCurves
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1.0));
                case Ease.OutQuint:
                    {
                        float u = t - 1f;
                        return u * u * u * u * u + 1f;
                    }
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
