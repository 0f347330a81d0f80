// Stand-in for DOTween's DG.Tweening.Tweener (outside code, not rebuilt): a tween of one value from its start to an end.
using System;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Tweens a value of type T read by a getter and written by a setter. The start is read when the
    /// tween starts; fraction 1 writes the end value itself; Incremental loops go on by one whole change
    /// per loop.
    /// </summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;

        public TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void ApplyValue(int loopIndex, float eased)
        {
            if (loopType == LoopType.Incremental && loopIndex > 0)
            {
                setter(lerp(startValue, endValue, loopIndex + eased));
            }
            else if (eased == 1f)
            {
                setter(endValue);
            }
            else if (eased == 0f)
            {
                setter(startValue);
            }
            else
            {
                setter(lerp(startValue, endValue, eased));
            }
        }
    }
}
