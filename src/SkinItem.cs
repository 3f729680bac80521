/*
 * One shop slot. It starts locked and shows the locked sprite. Unlock gives it a SkinData and its
 * head sprite, and marks it selected when that skin is the current one. A press on an unlocked,
 * unselected slot broadcasts ON_SKIN_CHANGED with its skin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkinItem : MonoBehaviour
{
    public const string ON_SKIN_CHANGED = "OnSkinChanged";

    public GameObject outline;
    public GameObject overline;
    public Image icon;
    public Button button;

    [System.NonSerialized]
    public SkinData skinData;

    [Header("Sprites")]
    public Sprite lockedIcon;
    public Sprite facebookIcon;
    public Sprite instagramIcon;

    void Awake()
    {
        button.onClick.AddListener(OnButtonPressed);

        Icon = lockedIcon;
        locked = true;
        Selected = false;
    }

    private bool locked;

    public void Unlock(SkinData skinData)
    {
        Selected = false;
        this.skinData = skinData;
        Icon = skinData.headSprite;
        locked = false;
        // Only this slot's highlight is set here; this call does not clear the highlight on any
        // other slot.
        Selected = GameController.Instance.CurrentSkinData.id == skinData.id;
    }

    public void OnButtonPressed()
    {
        if (locked)
            return;

        if (Selected)
            return;

        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        transform.DOScale(1, 0.2f).SetEase(Ease.OutSine);

        GameController.Instance.soundManager.PlaySound("Click");
       
        Messenger.Broadcast(ON_SKIN_CHANGED, skinData);
    }

    public Sprite Icon
    {
        set
        {
            icon.sprite = value;
            // The image is sized to 1.5 times the sprite's rect, so a 64 × 64 sprite becomes 96 ×
            // 96.
            icon.GetComponent<RectTransform>().sizeDelta = new Vector2(value.rect.width * 1.5f, value.rect.height * 1.5f);
        }
    }

    public bool Selected
    {
        get
        {
            // Selection state lives in overline's active flag, and the setter keeps outline the
            // opposite.
            return overline.activeSelf;
        }
        set
        {
            if (value)
            {
                overline.SetActive(true);
                outline.SetActive(false);
            }
            else
            {
                overline.SetActive(false);
                outline.SetActive(true);
            }
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
    }
}
