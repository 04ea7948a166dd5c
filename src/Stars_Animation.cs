/*
 * Pulses the transform without end: scales toward scale_to over half a second, back over half a
 * second, then the coroutine starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stars_Animation : MonoBehaviour {

	public Vector3 scale_to;
	private string direction = "out";

	// Use this for initialization
	void Start () {

		start_aniamtion ();

	}

	IEnumerator scale_btn(){

		float scaleDuration = 0.5f;

		Vector3 actualScale = transform.localScale;
		Vector3 targetScale = scale_to;

		for (float t = 0f; t < 1f;) {
			transform.localScale = Vector3.Lerp (actualScale, targetScale, t);
	
			yield return null;

			t += Time.deltaTime / scaleDuration;

		}

		for (float t = 0f; t < 1f;) {


			transform.localScale = Vector3.Lerp (targetScale, actualScale, t);

			yield return null;

			t += Time.deltaTime / scaleDuration;

		}
		// Snaps back exactly, since the last Lerp step stops short of t = 1.
		transform.localScale = actualScale;

		start_aniamtion ();


	}

	public void start_aniamtion(){

		StartCoroutine (scale_btn());

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
