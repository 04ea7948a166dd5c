/*
 * Spawns one word-box prefab per level word as a child of this object, choosing the prefab by word
 * length and a shared scale by word count, and later fills boxes with letters by word.
 * words_to_find and words_spawned stay index-aligned, so assign_word and assign_hint_letter find a
 * word's position and use the spawned object at the same index. destroy_words clears both lists
 * and the index counter; Instance is set in Start.
 */
using System.Collections.Generic;
using UnityEngine;


public class showWordBoxes : MonoBehaviour {

	public static showWordBoxes Instance;

	public GameObject[] sets;

	public List<string> words_to_find = new List<string>();
	public List<GameObject> words_spawned = new List<GameObject>();

	private int words_index;



	// Use this for initialization
	void Start () {
		Instance = this;

	}
	
	public void input_level (string[] words) {
		
		int level_length = 0;

		// input_level appends to words_to_find without clearing it, so destroy_words must run
		// between levels or the loop below spawns the earlier words again.
		foreach (string word in words) {

			level_length++;
			words_to_find.Add (word);

		}	

		for (int i = 0; i < words_to_find.Count; i++) {

			int word_length = words_to_find [i].Length;

			GameObject set_to_spaw;


		
			float scale = 1f;

			// Lengths 3 through 11 map to sets[0] through sets[8]; any other length falls back to
			// sets[0].
			switch (word_length) {

			case 3: 
				set_to_spaw = sets [0];
		
				break;
			
			case 4: 
				set_to_spaw = sets [1];
	

				break;
			
			case 5: 
				set_to_spaw = sets [2];
			

				break;
			
			case 6: 
				set_to_spaw = sets [3];
				

				break;
			
			case 7: 
				set_to_spaw = sets [4];
		

				break;
			
			case 8: 
				set_to_spaw = sets [5];
	

				break;
			
			case 9: 
				set_to_spaw = sets [6];
	

				break;
			
			case 10: 
				set_to_spaw = sets [7];

				

				break;
			
			case 11: 
				set_to_spaw = sets [8];


				break;
			
			default : 

				set_to_spaw =  sets [0];
				break;

			}

			//scale stuff

			if (level_length == 2) {
				// Scale depends on how many words the level has, not on word length: two words
				// give 0.9, ten give 0.2, and any other count keeps 1.
				scale = 0.9f;


			}

			if (level_length == 3) {
				scale = 0.6f;

			}
			if(level_length == 4)
			{
				scale = 0.55f;

			}

			if(level_length == 5){
				scale = 0.4f;
			}

			if(level_length == 6){
				scale = 0.3f;
			}

			if(level_length == 7){
				scale = 0.25f;
			}
			 
			if(level_length == 8){
				scale = 0.23f;
			}

			if(level_length == 9){
				scale = 0.22f;
			}

			if(level_length == 10){
				scale = 0.2f;
			}

			GameObject new_word = Instantiate (set_to_spaw, this.transform.position, this.transform.rotation)as GameObject;
			new_word.transform.SetParent (this.transform);

			words_spawned.Add (new_word);


			new_word.transform.localScale = new Vector3(scale,scale,scale);


			new_word.transform.localPosition = new Vector3(0,0,0);

			new_word.SetActive(true);

			if (new_word.GetComponent<letter_script> () != null) {

				
				print ("not there");
				new_word.GetComponent<letter_script>().index = words_index;

			}

			words_index++;

		}




	}

	public void destroy_words(){

		words_index = 0;

		for (int i = 0; i < words_spawned.Count; i++) {
			
			Destroy (words_spawned [i]);

		}

		words_spawned = new List<GameObject> ();

		words_to_find = new List<string> ();

	}

	public void assign_word(string word){

		int index_word = 0;
		// The last matching entry wins; a word that matches nothing falls back to index 0.
		for (int i = 0; i < words_to_find.Count; i++) {
		
			if (words_to_find [i] == word) {

				index_word = i;

			}

		}
		words_spawned [index_word].GetComponent<Letters_setup> ().assign_letters (word);

	}

	public void assign_hint_letter(string word)
	{
		int index_word = 0;
		for (int i = 0; i < words_to_find.Count; i++) {

			if (words_to_find [i] == word) {

				index_word = i;

			}

		}
		words_spawned [index_word].GetComponent<Letters_setup> ().assign_letters_indivisual (word);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
