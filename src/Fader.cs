using DG.Tweening;
using UnityEngine;

/// <summary>
/// Full-screen cover: FadeIn clears it, FadeOut makes it opaque.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class Fader : MonoBehaviour
{
    public float Alpha
    {
        get
        {
            return GetComponent<CanvasGroup>().alpha;
        }
        set
        {
            // Once clear, it lets clicks through to the screens below.
            var canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = value;
            canvasGroup.blocksRaycasts = value > 0;
        }
    }

    public void FadeIn(float duration)
    {
        DOTween.To(() => Alpha, x => Alpha = x, 0, duration);
    }

    public void FadeOut(float duration)
    {
        DOTween.To(() => Alpha, x => Alpha = x, 1, duration);
    }
}
