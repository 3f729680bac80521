// Stand-in for DOTween (DG.Tweening): plain tweens driven by a hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    // OutQuad is the library's default ease.
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack, OutExpo, OutElastic }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;

        internal static readonly Func<float, float, float, float> LerpF = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<float, float, float> AddF = (a, b) => a + b;
        internal static readonly Func<Vector2, Vector2, float, Vector2> LerpV2 = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Vector2, Vector2, Vector2> AddV2 = (a, b) => a + b;
        internal static readonly Func<Vector3, Vector3, float, Vector3> LerpV3 = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Vector3, Vector3, Vector3> AddV3 = (a, b) => a + b;
        internal static readonly Func<Color, Color, float, Color> LerpC = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Color, Color, Color> AddC = (a, b) => a + b;

        static DOTween()
        {
            StandIn.Engine.Resetting += () =>
            {
                tweens.Clear();
                updater = null;
            };
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, LerpF, AddF);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, LerpC, AddC);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, LerpV2, AddV2);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, LerpV3, AddV3);
        }

        // Kills the tweens whose target is targetOrId; complete sends finite ones to their end first.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            for (int i = 0, n = tweens.Count; i < n && i < tweens.Count; i++)
            {
                Tween t = tweens[i];
                // Only the target is compared, by reference, so a null argument kills nothing.
                // DOTween also matches ids set with SetId.
                if (t.killed || targetOrId == null || !ReferenceEquals(t.target, targetOrId))
                {
                    continue;
                }
                killed++;
                if (complete && t.loops >= 0)
                {
                    t.Finish();
                }
                t.killed = true;
            }
            return killed;
        }

        internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            if (updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            var tween = new TweenerCore<T>(getter, setter, endValue, lerp, add);
            tween.target = target;
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        // Tweens added during this step (by callbacks) wait for the next one.
        internal static void Step(float deltaTime)
        {
            for (int i = 0, n = tweens.Count; i < n && i < tweens.Count; i++)
            {
                Tween t = tweens[i];
                try
                {
                    if (!t.killed)
                    {
                        t.Step(deltaTime);
                    }
                }
                catch (Exception e)
                {
                    t.killed = true;
                    World.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    // The hidden object that drives every tween, as the real library creates it.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
