// Stand-in for DOTween (Demigiant, DG.Tweening): Tween, Tweener, Sequence and the settings
// extensions (Append, Insert, OnComplete, SetEase). A tween starts on the first frame after it is
// made, reads its start value then, moves over Time.deltaTime with its ease (OutQuad when none is
// set, as DOTween's default) and calls OnComplete at the end. A tween whose target was destroyed
// stops without completing. The runner is a hidden "[DOTween]" object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal Ease? ease;
        internal TweenCallback onComplete;
        internal bool finished;
        internal bool inSequence;

        /// <summary>Moves the tween to that time (seconds from its start) and applies it.</summary>
        internal abstract void Goto(float time);

        internal void Complete()
        {
            finished = true;
            onComplete?.Invoke();
        }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (float)(1 - Math.Sqrt(1 - 4 * t * t)) / 2
                        : (float)(Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
                default:
                    return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        private Component target;
        private bool hasTarget;
        private Func<Action<float>> setup;
        private Action<float> apply;

        /// <summary>setup runs when the tween starts: it reads the start value and returns the applier of an eased 0..1.</summary>
        internal static Tweener Create(Component target, float duration, Func<Action<float>> setup)
        {
            var tweener = new Tweener { target = target, hasTarget = !ReferenceEquals(target, null), duration = duration, setup = setup };
            TweenRunner.Add(tweener);
            return tweener;
        }

        internal override void Goto(float time)
        {
            if (finished) return;
            if (hasTarget && target == null)
            {
                finished = true;
                return;
            }
            elapsed = time;
            if (apply == null) apply = setup();
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(Eased(t));
            if (t >= 1) Complete();
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal void Add(float at, Tween tween)
        {
            if (tween == null || tween == this) return;
            tween.inSequence = true;
            items.Add(new KeyValuePair<float, Tween>(at, tween));
            duration = Math.Max(duration, at + tween.duration);
        }

        internal override void Goto(float time)
        {
            if (finished) return;
            elapsed = time;
            foreach (KeyValuePair<float, Tween> item in items.ToArray())
                if (!item.Value.finished && elapsed >= item.Key)
                    item.Value.Goto(elapsed - item.Key);
            if (elapsed >= duration) Complete();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    /// <summary>Advances every live top-level tween once a frame; lives on a hidden object.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.inSequence && !tween.finished)
                {
                    try
                    {
                        tween.Goto(tween.elapsed + Time.deltaTime);
                    }
                    catch (Exception e)
                    {
                        tween.finished = true;
                        Debug.LogException(e);
                    }
                }
                if (tween.inSequence || tween.finished) tweens.Remove(tween);
            }
        }
    }
}
