// Stand-in for DOTween's Tween/Tweener classes and their fluent settings (DG.Tweening).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, from, started, killed;
        internal TweenCallback onComplete;

        // Reads the start value; called when the tween starts, after its delay.
        internal abstract void Begin();

        internal abstract void Apply(float eased);

        internal void Step(float deltaTime)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return;
            }
            elapsed += deltaTime;
            if (!started)
            {
                if (elapsed < delay)
                {
                    return;
                }
                started = true;
                elapsed -= delay;
                Begin();
            }
            if (duration <= 0 || (loops >= 0 && elapsed >= duration * loops))
            {
                Finish();
                return;
            }
            if (loops < 0)
            {
                elapsed %= 2 * duration;
            }
            int cycle = (int)(elapsed / duration);
            Show(cycle, elapsed / duration - cycle);
        }

        // Lands on the value of the last cycle's end and fires OnComplete.
        internal void Finish()
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            Show(Math.Max(loops, 1) - 1, 1);
            killed = true;
            onComplete?.Invoke();
        }

        void Show(int cycle, float position)
        {
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                position = 1 - position;
            }
            Apply(Evaluate(ease, position));
        }

        static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * t)) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.OutElastic:
                    return t <= 0 ? 0 : t >= 1 ? 1 : MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1;
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T startValue, targetValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Begin()
        {
            T current = getter();
            T other = relative ? add(current, endValue) : endValue;
            startValue = from ? other : current;
            targetValue = from ? current : other;
        }

        internal override void Apply(float eased)
        {
            setter(lerp(startValue, targetValue, eased));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1 loops forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.relative = isRelative;
            return t;
        }

        // Runs from the given value back to the value found when the tween starts.
        public static T From<T>(this T t) where T : Tweener
        {
            // Nothing is applied until Begin runs after any delay, so the target keeps its current
            // value meanwhile. DOTween sets the from value at once.
            t.from = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
