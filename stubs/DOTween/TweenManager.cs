// Stand-in for DOTween's tween engine (outside code, not rebuilt): the list of running tweens and the hidden object that advances them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Keeps the free-standing tweens. The first tween creates the hidden "[DOTween]" object, kept across
    /// scene loads, whose Update advances every tween by Time.deltaTime. A tween created during an
    /// update begins on the next one. If the hidden object has been destroyed (the host started over),
    /// the old tweens are dropped and a new object is made.
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static void Add(Tween t)
        {
            EnsureComponent();
            tweens.Add(t);
        }

        public static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        public static int KillByTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        public static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.active = false;
                    continue;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.active = false;
                }
                if (t.isComplete)
                {
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        static void EnsureComponent()
        {
            if (component != null)
            {
                return;
            }
            tweens.Clear();
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            component = go.AddComponent<DOTweenComponent>();
        }
    }

    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
