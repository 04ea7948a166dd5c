using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Accumulates the letters of the current trace into inputed_word, shows it in input_txt every
/// frame, and sends the growing word to Game_Manager after each letter.
/// </summary>
public class input_script : MonoBehaviour
{
    public Transform[] input_letters;
    public string inputed_word;
    public Text input_txt;
    public letter_script last_selected;
    void Start()
    {
        
    }

    public void register_letter(string L, letter_script LS)
    {
        last_selected = LS;
        inputed_word = inputed_word + L;
        int last_index = inputed_word.Length - 1;
        check_input_letters(L, last_index);
    }

    public void unregister_letters()
    {
        inputed_word = string.Empty;
    }

    public void check_input_letters(string letter,int input_index)
    {
        // register_letter passes the new last index right after appending, so this holds and each
        // letter triggers a check of the partial word.
        if (input_index+1 == inputed_word.Length)
        {
            check_results();
        }
    }

    public void check_results()
    {
        Game_Manager.Instance.input_result(inputed_word);
    }
    void Update()
    {
     
        input_txt.text = string.Empty + inputed_word;
    }
}
