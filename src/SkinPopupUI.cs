/*
 * Shows a popup that slides in, cycles random locked skins with slowing speed, then reveals the
 * close and use buttons. It reports the final skin through OnRollFinished. The use button
 * broadcasts the last rolled skin as "OnSkinChanged" before hiding.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class SkinPopupUI : UIComponent
{
	public const string ON_SKIN_UNLOCKED = "OnSkinUnlocked";

	public GameObject holder;
	public UIButton closeButton;
	public UIButton useButton;
	public Image icon;

	public Action<SkinData> OnRollFinished;

	private SkinData skinData;



	// Use this for initialization
	void Awake ()
	{
		closeButton.OnButtonClicked = Hide;
		useButton.OnButtonClicked = delegate {
			Messenger.Broadcast("OnSkinChanged", skinData);
			Hide();
		};
	}
	
	public override void Reset()
	{
		
	}
	
	public override void Show()
	{
		gameObject.SetActive(true);

		// Buttons are shrunk to zero here and scaled back up only after the roll. This keeps them
		// unusable while skins are still changing.
		closeButton.transform.DOScale(0f, 0f);
		useButton.transform.DOScale(0f, 0f);

		Fade(1f, 0.25f);
		holder.transform.localPosition = new Vector2(0f, 600f);
		holder.transform.DOLocalMoveY(100f, 0.5f).SetEase(Ease.OutBack);

		StartCoroutine(RollSkin());
	}
	
	public IEnumerator RollSkin()
	{
		// lockedSkins must hold at least one entry for the random pick below.
		SkinData[] lockedSkins = GameController.Instance.GetLockedSkinDatas();
        skinData = null;
		
		float delay = 0.01f;
		// The delay grows by 10% per pick from 0.01 up to 0.2. That gives 32 picks and about two
		// seconds in total.
		while(delay < 0.2f) {
			yield return new WaitForSeconds(delay);
			skinData = lockedSkins[UnityEngine.Random.Range(0, lockedSkins.Length)];
            Sprite spr = skinData.largeSprite;
			icon.sprite = spr;
            // The icon is resized to the sprite's pixel size, so differently sized skins display
            // at native scale.
            icon.GetComponent<RectTransform>().sizeDelta = new Vector2(spr.rect.width, spr.rect.height);
			delay *= 1.1f;

			GameController.Instance.soundManager.PlaySound("Roll");
		}
		
		GameController.Instance.soundManager.PlaySound("Unlock");

		closeButton.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
		useButton.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

		if(OnRollFinished != null) {
			OnRollFinished(skinData);
		}
	}
	
	public override void Hide()
	{
		Fade(0f, 0.25f, 0.25f);
		holder.transform.DOLocalMoveY(600f, 0.5f).SetEase(Ease.InBack);
	}
}
