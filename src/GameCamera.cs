/*
 * Sizes an orthographic camera every frame, in edit mode too, and shakes it by offsetting its
 * local position from the position captured in Awake. Shake sets ShakeIntensity to 1 and tweens it
 * to 0 over half a second. Each value the tween writes goes through the property setter, which
 * picks a fresh random offset along the axes chosen by shakeType.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class GameCamera : MonoBehaviour
{
	public enum ShakeType
	{
		ALL, X, Y,
	}

	[Header("Initialization Parameters")]
	public bool forceRatio;
	public ShakeType shakeType;

	Camera cameraComponent;
	Vector3 initialPosition;
	float shakeIntensity;

	[Header("Shake Parameters")]
	public float shakeMagnitude = 1f;

	void Awake()
	{
		cameraComponent = GetComponent<Camera>();
		initialPosition = transform.localPosition;
	}
	
	void Update()
	{
		if(CameraComponent == null) return;

		// Orthographic size is half the visible height, so 5.4 times height/width keeps the
		// visible width at 10.8 units. For example, 1080x2340 gives a ratio of 2.17 and a size of
		// 11.7, while 16:9 gives 9.6.
		var _ratio = (float)Screen.height / Screen.width;
		var _minOrthoSize = 10.8f * _ratio * 0.5f;
		if(_minOrthoSize < 9.6f) _minOrthoSize = 9.6f;

		if(forceRatio) {
			cameraComponent.orthographicSize = _minOrthoSize;
		} else {
			cameraComponent.orthographicSize = 9.6f;
		}
	}

	public void Shake()
	{
		ShakeIntensity = 1f;
		DOTween.To(() => ShakeIntensity, x => ShakeIntensity = x, 0f, 0.5f).SetEase(Ease.InOutQuad);
	}

	void ForceRatio()
	{
		var _ratio = (float)Screen.height / Screen.width;
		if(_ratio > 1.8f) {
			var _distance = 1f - 1.77f / _ratio;
			cameraComponent.rect = new Rect(0f, _distance / 2f, 1f, 1f - _distance);
		} else {
			cameraComponent.rect = new Rect(0f, 0f, 1f, 1f);
		}
	}

	public Camera CameraComponent
	{
		get {
			if(cameraComponent == null) {
				cameraComponent = GetComponent<Camera>();
			}
			return cameraComponent;
		}
	}

	public float ShakeIntensity
	{
		get {
			return shakeIntensity;
		}
		// The offset scales with value times shakeMagnitude and always starts from
		// initialPosition. Offsets therefore never accumulate, and at 0 the camera is back at its
		// original place.
		set {
			shakeIntensity = value;
			transform.localPosition = initialPosition + 
				new Vector3(UnityEngine.Random.Range(-1f, 1f) * value * shakeMagnitude, 0f);

			switch(shakeType) {
			case ShakeType.ALL:
				transform.localPosition = initialPosition + 
					new Vector3(UnityEngine.Random.Range(-1f, 1f) * value * shakeMagnitude, 
					            UnityEngine.Random.Range(-1f, 1f) * value * shakeMagnitude, 0f);
				break;
			case ShakeType.X:
				transform.localPosition = initialPosition + 
					new Vector3(UnityEngine.Random.Range(-1f, 1f) * value * shakeMagnitude, 0f, 0f);
				break;
			case ShakeType.Y:
				transform.localPosition = initialPosition + 
					new Vector3(0f, UnityEngine.Random.Range(-1f, 1f) * value * shakeMagnitude, 0f);
				break;
			}
		}
	}
}
