/*
 * One coin sprite in the reward burst. Start records the coin's placed local position as its
 * scatter target, then hides the coin and collapses it to the centre. Show bursts it outward from
 * the centre, and Fly sends it toward a fixed anchored point. Show and Reset use the components
 * cached in Start, so Start must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinReceiverCoin : MonoBehaviour
{
    private Image image;
    private Vector3 originPosition;
    private RectTransform rectTransform;

    private void Start()
    {
        image = GetComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
        originPosition = rectTransform.localPosition;

        image.DOFade(0, 0);
        rectTransform.DOLocalMove(Vector3.zero, 0);
    }

    public void Reset()
    {
        image.DOFade(0, 0);
    }

    public void Show()
    {
        image.DOFade(1, 0.5f);
        rectTransform.DOLocalMove(Vector3.zero, 0);
        // Random durations of 0.3–0.5 s and random delays of 0–0.1 s keep the coins from moving in
        // lockstep.
        rectTransform.DOLocalMove(originPosition, Random.Range(0.3f, 0.5f)).SetEase(Ease.OutExpo).SetDelay(Random.Range(0.0f, 0.1f));

    }

    public void Fly()
    {
        // Each coin gets a random delay of up to 0.2 s, so the coins leave one after another.
        rectTransform.DOAnchorPos(new Vector2(888, 1200), 0.5f).SetEase(Ease.InSine).SetDelay(Random.Range(0, 0.2f));

    }
}
