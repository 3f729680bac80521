// Stand-in for DOTween's shortcut extensions (DG.Tweening) on transforms, sprites, UI images and materials.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, v => target.localScale = v,
                new Vector3(endValue, endValue, endValue), duration, DOTween.LerpV3, DOTween.AddV3);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition, v => target.localPosition = v,
                endValue, duration, DOTween.LerpV3, DOTween.AddV3);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        // Fast turns the world rotation the short way to endValue; LocalAxisAdd adds endValue to the local angles.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // LocalAxisAdd here interpolates and adds Euler angles per axis. DOTween instead
            // rotates around the local axes, so results can differ when more than one axis turns.
            if (mode == RotateMode.LocalAxisAdd)
            {
                return DOTween.Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v,
                    endValue, duration, DOTween.LerpV3, DOTween.AddV3).SetRelative();
            }
            return DOTween.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, t) => a + new Vector3(Turn(b.x - a.x), Turn(b.y - a.y), Turn(b.z - a.z)) * t, DOTween.AddV3);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v,
                endValue, duration, DOTween.LerpV2, DOTween.AddV2);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.anchoredPosition.x, x =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = x;
                target.anchoredPosition = p;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, DOTween.LerpF, DOTween.AddF);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.color, c => target.color = c,
                endValue, duration, DOTween.LerpC, DOTween.AddC);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // An angle difference brought into -180..180.
        static float Turn(float degrees)
        {
            degrees %= 360;
            return degrees > 180 ? degrees - 360 : degrees < -180 ? degrees + 360 : degrees;
        }
    }
}
