/*
 * Fits an orthographic camera to the screen each frame, in edit mode too. Up to a height/width
 * ratio of 1.8 the size is 9.6; above it the size is 5.4 times the ratio, so a ratio of 2.0 gives
 * 10.8.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class OrthoCameraFitter : MonoBehaviour {

	Camera cameraComponent;

	void Update ()
	{
		if(cameraComponent == null) {
			cameraComponent = GetComponent<Camera>();
			if(cameraComponent) return;
		}

		var _ratio = (float)Screen.height / Screen.width;
		if(_ratio > 1.8f) {
			cameraComponent.orthographicSize = 10.8f * _ratio * 0.5f;
		} else {
			cameraComponent.orthographicSize = 9.6f;
		}
	}
}
