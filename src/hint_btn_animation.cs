using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulses the button toward scale_to three times every delay seconds.
/// </summary>
public class Hint_btn_animation : MonoBehaviour
{
	public Vector3 scale_to;
	public float delay;
	private float delay_count;
	private string direction = "out";
	// Use this for initialization
	void Start ()
	{
		delay_count = delay;
	}

	IEnumerator scale_btn (){
		var scaleDuration = 0.5f;
		var actualScale = transform.localScale;
		var targetScale = scale_to;
	
		// Each leg takes 0.5s. Within a leg, t stops just below 1, so the final frame is slightly
		// short of the exact target; the pulse ends by setting the starting scale back.
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (actualScale, targetScale, t);
			yield return null;
		}
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (targetScale, actualScale, t);
			yield return null;
		}
		
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (actualScale, targetScale, t);
			yield return null;
		}
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (targetScale, actualScale, t);
			yield return null;
		}
		
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (actualScale, targetScale, t);
			yield return null;
		}
		for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration) {
			transform.localScale = Vector3.Lerp (targetScale, actualScale, t);
			yield return null;
		}
		transform.localScale = actualScale;
	}
	// Update is called once per frame
	void Update ()
	{
		delay_count -= Time.deltaTime;
		if (delay_count <= 0) {
			// If delay is shorter than the 3s the pulse takes, a new coroutine starts while the
			// last one still runs, and both write the scale.
			delay_count = delay;
			StartCoroutine (scale_btn ());
		}
	}
}
