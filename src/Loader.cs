/*
 * Spins a loading circle without end and fades the screen starting from full alpha. On completion
 * it hides the circle and fades out before the base clean-up runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Loader : LoaderBase 
{
	[Header("Loader Components")]
	public Image loadingCircle;
	public Fader fader;

	protected override void Awake ()
	{
		base.Awake ();

		fader.Alpha = 1f;
		fader.FadeIn(0.5f);

		loadingCircle.transform.DORotate(new Vector3(0,0,-360), 1.0f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
	}

	protected override void OnLoadingCompleteHandler ()
	{
		DestroyLoader ();
	}

	protected override void DestroyLoader ()
	{
		loadingCircle.transform.localScale = Vector3.zero;
		fader.FadeOut(0.5f);

		// 0.51 s outlasts the 0.5 s fade; unscaled time keeps it running even at time scale 0.
		DelayedCaller.DelayedCall(0.51f, () => {
			base.DestroyLoader();
		}, useUnscaledTime:true);
	}
}
