using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button that pops, clicks and calls OnButtonClicked; while disabled it ignores clicks.
/// </summary>
[RequireComponent(typeof(Button))]
public class UIButton : MonoBehaviour
{
    public System.Action OnButtonClicked;

    public bool Enabled { get; set; } = true;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!Enabled)
                return;

            // Each click pops the scale from 0.8 back to 1 over 0.2 s.
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            transform.DOScale(1, 0.2f).SetEase(Ease.OutSine);

            // The stage editor scene has a SoundManager but no GameController.
            var soundManager = GameController.Instance != null ? GameController.Instance.soundManager : FindObjectOfType<SoundManager>();
            if (soundManager != null)
                soundManager.PlaySound("Click");

            if (OnButtonClicked != null)
                OnButtonClicked();
        });
    }
}
