// Stand-in for DOTween's DG.Tweening.Tween (outside code, not rebuilt): the timeline shared by tweeners and sequences.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// One animation on the frame loop: waits its delay, reads its start value when it starts, plays
    /// its loops with its ease, lands exactly on its end and then runs OnComplete once. A negative loop
    /// count loops forever. A finished tween is killed.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool started;
        internal bool isComplete;
        internal Sequence sequenceParent;
        float elapsed;

        /// <summary>
        /// Kills the tween; with complete true it first jumps to its end and runs OnComplete.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && !isComplete)
            {
                if (!started)
                {
                    StartNow();
                }
                if (active)
                {
                    Render(Math.Max(loops, 1) - 1, 1f, true);
                }
            }
            active = false;
        }

        /// <summary>
        /// Time from the start of the delay to the end of the last loop (a forever tween counts one loop).
        /// </summary>
        internal float FullDuration
        {
            get { return delay + duration * Math.Max(loops, 1); }
        }

        internal abstract void Startup();

        /// <summary>
        /// Applies the value of the given loop at the eased fraction.
        /// </summary>
        internal abstract void ApplyValue(int loopIndex, float eased);

        /// <summary>
        /// True when the tween's target is a destroyed Unity object.
        /// </summary>
        internal virtual bool TargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            Goto(elapsed);
        }

        /// <summary>
        /// Shows the tween at the given time since its creation (delay included).
        /// </summary>
        internal void Goto(float time)
        {
            if (!active || time < delay)
            {
                return;
            }
            if (!started)
            {
                StartNow();
                if (!active)
                {
                    return;
                }
            }
            float t = time - delay;
            if (loops >= 0 && t >= duration * Math.Max(loops, 1))
            {
                if (!isComplete)
                {
                    Render(Math.Max(loops, 1) - 1, 1f, true);
                }
                return;
            }
            int loopIndex = 0;
            float fraction = 1f;
            if (duration > 0f)
            {
                loopIndex = (int)(t / duration);
                fraction = (t - loopIndex * duration) / duration;
            }
            Render(loopIndex, fraction, false);
        }

        void StartNow()
        {
            started = true;
            Startup();
        }

        void Render(int loopIndex, float fraction, bool finished)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            float eased = fraction >= 1f ? 1f : fraction <= 0f ? 0f : EaseCurves.Evaluate(easeType, fraction);
            ApplyValue(loopIndex, eased);
            if (!active)
            {
                return;
            }
            Call(onUpdate);
            if (finished && !isComplete)
            {
                isComplete = true;
                Call(onComplete);
            }
        }

        /// <summary>
        /// Runs a callback; an exception in it is logged and the tween goes on, as DOTween's safe mode does.
        /// </summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
