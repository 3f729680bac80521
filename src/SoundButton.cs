/*
 * Toggles GameController.Sound on click. Each physics step the sprite is set from the flag, so
 * changes made elsewhere also show.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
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
            GameController.Instance.Sound = !GameController.Instance.Sound;
        };
    }

    private void FixedUpdate()
    {
        if (GameController.Instance.Sound)
            image.sprite = on;
        else
            image.sprite = off;
    }
}
