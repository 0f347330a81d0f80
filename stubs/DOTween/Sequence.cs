// Stand-in for DOTween's DG.Tweening.Sequence (outside code, not rebuilt): tweens played one after another on one timeline.
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline of tweens: Append places a tween after everything already in it. The nested tweens
    /// are played by the sequence only (each starts, reads its start value and completes when the
    /// sequence reaches it). A sequence's ease is Linear unless set.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();
        int lastLoop;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void AppendChild(Tween t)
        {
            if (t == null || !t.active || t.sequenceParent != null || started)
            {
                return;
            }
            TweenManager.Remove(t);
            t.sequenceParent = this;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            starts.Add(duration);
            children.Add(t);
            duration += t.FullDuration;
        }

        internal override void Startup()
        {
        }

        internal override bool TargetDestroyed()
        {
            foreach (Tween t in children)
            {
                if (t.active && t.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        internal override void ApplyValue(int loopIndex, float eased)
        {
            if (loopIndex != lastLoop)
            {
                lastLoop = loopIndex;
                foreach (Tween t in children)
                {
                    t.isComplete = false;
                }
            }
            float time = eased * duration;
            for (int i = 0; i < children.Count && active; i++)
            {
                if (time >= starts[i])
                {
                    if (children[i].TargetDestroyed())
                    {
                        Kill();
                        return;
                    }
                    children[i].Goto(time - starts[i]);
                }
            }
        }
    }
}
