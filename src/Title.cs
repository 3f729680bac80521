/*
 * Makes the title's eyes blink twice in a row every 2.3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Title : MonoBehaviour
{
    public Image leftEye;
    public Image rightEye;

    private void Awake()
    {
        // Each blink takes 0.2 s: 0.1 s to close and 0.1 s to reopen. The first blink, starting at
        // 0.1 s, ends at 0.3 s, just as the second one starts.
        InvokeRepeating("Blink", 0.1f, 2.3f);
        InvokeRepeating("Blink", 0.3f, 2.3f);
    }

    private void Blink()
    {
        // Each reopen tween is delayed 0.1 s so it starts when the close finishes.
        leftEye.transform.DOScaleY(0.0f, 0.1f).SetEase(Ease.InSine);
        leftEye.transform.DOScaleY(1.0f, 0.1f).SetEase(Ease.OutSine).SetDelay(0.1f);

        rightEye.transform.DOScaleY(0.0f, 0.1f).SetEase(Ease.InSine);
        rightEye.transform.DOScaleY(1.0f, 0.1f).SetEase(Ease.OutSine).SetDelay(0.1f);
    }
}
