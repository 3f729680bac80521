/*
 * Base for screens that show and hide by fading the alpha of their required CanvasGroup. Show and
 * Hide start a quarter-second DOTween tween that drives Alpha, and each Alpha write also turns
 * clicks on or off, so input follows the fade.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of every screen; it is shown and hidden through its CanvasGroup.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public abstract class UIComponent : MonoBehaviour
{
    public float Alpha
    {
        get
        {
            return GetComponent<CanvasGroup>().alpha;
        }
        set
        {
            // A screen at alpha 0 takes no clicks.
            var canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = value;
            canvasGroup.interactable = value > 0;
            canvasGroup.blocksRaycasts = value > 0;
        }
    }

    public bool Visible
    {
        get
        {
            // Any alpha above 0 counts, so a screen that is fading out stays Visible and clickable
            // until the tween lands on 0.
            return Alpha > 0;
        }
    }

    public float X
    {
        get
        {
            return transform.localPosition.x;
        }
        set
        {
            transform.SetLocalX(value);
        }
    }

    public void Fade(float to, float duration, float delay = 0)
    {
        DOTween.To(() => Alpha, x => Alpha = x, to, duration).SetDelay(delay);
    }

    public abstract void Reset();

    public virtual void Show()
    {
        Fade(1, 0.25f);
    }

    public virtual void Hide()
    {
        Fade(0, 0.25f);
    }
}
