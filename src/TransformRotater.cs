/*
 * Spins the transform about one chosen axis at speed degrees per second. Inside FixedUpdate,
 * Time.deltaTime returns the fixed timestep, so the rate stays per second.
 */
using UnityEngine;

public class TransformRotater : MonoBehaviour {

	public TransformAxis axis;
	public float speed = 90f;

	void FixedUpdate ()
	{
		if(axis == TransformAxis.X) {
			transform.Rotate(new Vector3(speed * Time.deltaTime, 0f, 0f));
		}

		if(axis == TransformAxis.Y) {
			transform.Rotate(new Vector3(0f, speed * Time.deltaTime, 0f));
		}

		if(axis == TransformAxis.Z) {
			transform.Rotate(new Vector3(0f, 0f, speed * Time.deltaTime));
		}
	}
}
