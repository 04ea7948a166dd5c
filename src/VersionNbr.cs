/*
 * Shows the application's version string in a UI Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNbr : MonoBehaviour {

	public Text version_Text;

	void Start(){

		version_Text.text = "Version: " + Application.version.ToString ();

	}

	void Update(){

	}

}
