/*
 * Shows a word as letter sprites in a fixed row of slots, which are all hidden at start.
 * assign_letters reveals every letter at once, while assign_letters_indivisual reveals one per
 * call.
 */
using UnityEngine;

public class Letters_setup : MonoBehaviour
{
	public int index;
	public string word;
	public GameObject[] word_letters;
	public RectTransform guiRect;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < word_letters.Length; i++) {
			word_letters [i].SetActive (false);
		}
	}

	public void assign_letters (string W){
		word = W;
		for (int i = 0; i < W.Length; i++) {
			// W must be no longer than word_letters, or indexing past the slots throws.
			word_letters [i].GetComponent<UnityEngine.UI.Image> ().sprite = Game_Manager.Instance.unpressed_letters [Game_Manager.Instance.get_index_from_string (W [i].ToString ())];
			word_letters [i].SetActive (true);
		}
	}
	public void assign_letters_indivisual (string W){
		// The object is activated first, so the activeInHierarchy checks below reflect each slot's
		// own state.
		this.gameObject.SetActive (true);
		bool assigned = false;
		for (int i = 0; i < W.Length; i++) {
			// Only the first hidden slot is filled, with that slot's letter of W, so repeated
			// calls reveal the word left to right.
			if (!word_letters [i].activeInHierarchy && !assigned){
				assigned = true;
				word_letters [i].GetComponent<UnityEngine.UI.Image> ().sprite = Game_Manager.Instance.unpressed_letters [Game_Manager.Instance.get_index_from_string (W [i].ToString ())];
				word_letters [i].SetActive (true);
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
