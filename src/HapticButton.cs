/*
 * Toggles the haptic setting on click. Each physics step the sprite is set from
 * GameController.Haptic, so changes made elsewhere also show.
 */
using UnityEngine;
using UnityEngine.UI;

public class HapticButton : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public UIButton uiButton;

    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
        uiButton.OnButtonClicked = () =>
        {
            GameController.Instance.Haptic = !GameController.Instance.Haptic;
        };
    }

    private void FixedUpdate()
    {
        if (GameController.Instance.Haptic)
            image.sprite = on;
        else
            image.sprite = off;
    }
}
