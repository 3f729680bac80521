/*
 * Toggles the attached CanvasGroup between transparent and opaque each time more than 0.1 seconds
 * pass, making it blink.
 */
using UnityEngine;

public class CanvasGroupBlinker : MonoBehaviour
{
	CanvasGroup canvasGroup;
	float elapsedTime;

	void Start ()
	{
		canvasGroup = GetComponent<CanvasGroup>();
	}
	
	void Update ()
	{
		elapsedTime += Time.deltaTime;
		if(elapsedTime > 0.1f) {
			elapsedTime = 0f;

			if(canvasGroup.alpha > 0.9f) {
				canvasGroup.alpha = 0f;
			} else {
				canvasGroup.alpha = 1f;
			}
		}
	}
}
