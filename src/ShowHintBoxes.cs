/*
 * Chooses one HintDisplay from prefs for each level and forwards hint calls to it; GenerateHints
 * must run first, since every other call except ClearTiles goes through currPrefs.
 */
using UnityEngine;

public class ShowHintBoxes : MonoBehaviour
{
    public string[] debugStr;
    public HintDisplay currPrefs;
    public HintDisplay[] prefs = new HintDisplay[0];
    


    private void Start()
    {
    }

    public void GenerateHints(string[] wordsIn)
    {
        int nbrLetters = 0;

        for (int i = 0; i < wordsIn.Length; i++)
        {
            nbrLetters += wordsIn[i].Length;
        }

        // The first entry in array order whose maxSize covers the total letter count is chosen;
        // e.g. words of 3 and 4 letters total 7, so an entry with maxSize 6 is skipped. If none
        // fits, currPrefs keeps its previous value.
        for (int i = 0; i < prefs.Length; i++)
        {
            if (prefs[i].maxSize >= nbrLetters)
            {
                prefs[i].Generate(wordsIn,nbrLetters);
                currPrefs = prefs[i];
                break;
            }
        }
    }

    public void ShowWord(string wordToShow)
    {
        currPrefs.GetWord(wordToShow);
    }

    public void ClearTiles()
    {
        for(int i=0;i<prefs.Length;i++)
        {
            prefs[i].ClearTiles();
        }
    }


    public bool CanHint()
    {
        return currPrefs.CanHint();
    }

    public void GetHint()
    {
        currPrefs.GetHint();
    }

    public void ResetGrid()
    {
        currPrefs.ResetGrid();
    }
}
