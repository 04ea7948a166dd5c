/*
 * Shows a finish message: show_complete_text picks either packword or a random entry from words,
 * and Update copies that choice into Finishtext every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomTitle : MonoBehaviour
{

    public static randomTitle instance;

    public Text Finishtext;
    public string[] words;
    public string packword;

    string word;

    void Start()
    {
        instance = this;
        show_complete_text(true);
    }

    public void show_complete_text(bool randommsg)
    {
        word = packword;

        if (randommsg)
        {
            // The integer Random.Range excludes its upper bound, so indexes 0 to words.Length - 1
            // can be picked. An empty words array throws here.
            word = words[Random.Range(0, words.Length)];
        }
    }

    void Update()
    {
        Finishtext.text = string.Empty + word;
    }
}
