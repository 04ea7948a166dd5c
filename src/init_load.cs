/*
 * Starts the app from its loading scene: it creates the house ad instance, loads the "Game" scene
 * after delay_time seconds, and checks Firebase dependencies in parallel.
 */
using System;
using System.Collections;
using Firebase;
using PluginInterface;
using UnityEngine;

public class init_load : MonoBehaviour
{
	Firebase.FirebaseApp app;
	public float delay_time = 1;
	// Use this for initialization
	void Start ()
	{
		HouseAdInstance.Create ();
		StartCoroutine (init_wait (delay_time));

		// The Firebase check finishes on its own schedule; the scene load below does not wait for
		// it.
		FirebaseApp.CheckAndFixDependenciesAsync ().ContinueWith(task =>{
			Firebase.DependencyStatus dependencyStatus = task.Result;

			if (dependencyStatus == Firebase.DependencyStatus.Available) {
				app = Firebase.FirebaseApp.DefaultInstance;
				Debug.Log ("Firebase yo");
			} else {
				Debug.LogError(System.String.Format(
					"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});
	}

	IEnumerator init_wait (float sec){
		yield return new WaitForSeconds (sec);
		// Loads the scene by name, so a scene called "Game" must be in the build settings.
		Application.LoadLevel ("Game");
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
