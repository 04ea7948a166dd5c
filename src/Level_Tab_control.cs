/*
 * Drives one level button in the level-selection list: it shows one of six letter-grid layouts,
 * fills that grid's tiles with letter sprites, and paints the tab as solved, current or locked.
 * Levels_manager first calls change_level_typ to pick the layout, then assign_letters, then one of
 * solve_level, show_current or lock_level. level_type, from 1 to 6, picks both which setN object
 * is shown and which lettersNxN array gets sprites and tint, so it must be set before
 * assign_letters or enable_stuff runs. The three state methods write tempTileCol, and enable_stuff
 * reads it to tint the tiles.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Level_Tab_control : MonoBehaviour {

    /// <summary>
    /// Tile images for each grid layout: lettersNxN is used when level_type is N - 1, so letters2x2
    /// goes with type 1 and letters7x7 with type 6.
    /// </summary>
    public Image[] letters2x2;
    public Image[] letters3x3;
    public Image[] letters4x4;
    public Image[] letters5x5;
    public Image[] letters6x6;
    public Image[] letters7x7;

    public bool locked = false;
    public bool solved = false;

    public Image tab;

    public Text lvl_txt;
    public Text lvl_txt_shadow;

    public Text solved_text;
    public Text solved_text_shadow;

    public Image btn;

    public Sprite open_img;
    public Sprite locked_img;
    public Sprite complete_img;

    /// <summary>
    /// A value of 0 shows no grid, because check_type only turns on set1 to set6 for values 1 to 6,
    /// and enable_stuff then tints nothing.
    /// </summary>
    public int level_type = 0;

    public GameObject set1;
    public GameObject set2;
    public GameObject set3;
    public GameObject set4;
    public GameObject set5;
    public GameObject set6;

    /// <summary>
    /// Scratch pool for randomize_grid; each call empties it again before returning.
    /// </summary>
    private List<string> rand_list = new List<string>();

    /// <summary>
    /// Tile tint applied by enable_stuff. Solved and current tabs set it to white. lock_level sets
    /// it to gray but calls disable_stuff instead, so the gray is only stored here.
    /// </summary>
    private Color tempTileCol = Color.white;

    public Sprite btn_on;
    public Sprite btn_off;

    private Sprite[] letters;
    public string[] language_letters;

    void Start()
    {
        check_type();
    }

    public void change_level_typ(int num)
    {
        level_type = num;

        check_type();
    }

    /// <summary>
    /// Hides all six grid sets first and then shows only the one matching level_type, so changing
    /// the type never leaves two grids visible.
    /// </summary>
    public void check_type()
    {
        set1.SetActive(false);
        set2.SetActive(false);
        set3.SetActive(false);
        set4.SetActive(false);
        set5.SetActive(false);
        set6.SetActive(false);

        if (level_type == 1)
            set1.SetActive(true);
        else if (level_type == 2)
            set2.SetActive(true);
        else if (level_type == 3)
            set3.SetActive(true);
        else if (level_type == 4)
            set4.SetActive(true);
        else if (level_type == 5)
            set5.SetActive(true);
        else if (level_type == 6)
            set6.SetActive(true);
    }

    public void solve_level()
    {
        solved_text.text = "SOLVED";
        solved_text_shadow.text = "SOLVED";

        locked = false;

        // Turns clicking back on, since lock_level may have turned this Button off earlier.
        GetComponent<Button>().interactable = true;

        // Set before enable_stuff, which changes only btn's colour and not its sprite, so
        // complete_img stays in place.
        btn.sprite = complete_img;

        tempTileCol = Color.white;

        enable_stuff();
    }

    public void show_current()
    {
        solved_text.text = "NOT SOLVED";
        solved_text_shadow.text = "NOT SOLVED";

        locked = false;

        GetComponent<Button>().interactable = true;

        btn.sprite = open_img;

        tempTileCol = Color.white;

        enable_stuff();
    }

    public void lock_level()
    {
        solved_text.text = "LOCKED";
        solved_text_shadow.text = "LOCKED";

        locked = true;

        GetComponent<Button>().interactable = false;

        // Stored for a later enable_stuff; disable_stuff itself does not tint the tiles.
        tempTileCol = Color.gray;

        disable_stuff();
    }

    /// <summary>
    /// Dims the tab and both texts to half alpha, hides both shadow texts and swaps btn to
    /// locked_img. btn's colour is written back unchanged.
    /// </summary>
    private void disable_stuff()
    {
        Color tempCol = tab.color;
        Color tempCol2 = lvl_txt.color;
        Color tempCol3 = btn.color;

        tempCol.a = 0.5f;
        tempCol2.a = 0.5f;

        lvl_txt_shadow.gameObject.SetActive(false);
        solved_text_shadow.gameObject.SetActive(false);

        tab.color = tempCol;
        lvl_txt.color = tempCol2;
        solved_text.color = tempCol2;
        btn.color = tempCol3;

        // Replaces whatever sprite btn had, so a locked tab always ends up showing locked_img.
        btn.sprite = locked_img;
    }

    /// <summary>
    /// Restores full opacity, shows the shadow texts and tints the active grid's tiles with
    /// tempTileCol. The tab's colour is replaced with white, not just given full alpha.
    /// </summary>
    private void enable_stuff()
    {
        Color tempCol = tab.color;
        Color tempCol2 = lvl_txt.color;
        Color tempCol3 = btn.color;

        // Discards the copied tab colour, so any tint the tab had is lost along with its alpha.
        tempCol = Color.white;

        tempCol.a = 1f;
        tempCol2.a = 1f;
        tempCol3.a = 1f;

        lvl_txt_shadow.gameObject.SetActive(true);
        solved_text_shadow.gameObject.SetActive(true);

        tab.color = tempCol;
        lvl_txt.color = tempCol2;
        solved_text.color = tempCol2;
        btn.color = tempCol3;

        if (level_type == 1)
            for (int i = 0; i < letters2x2.Length; i++)
            {
                letters2x2[i].color = tempTileCol;
            }
        else if (level_type == 2)
            for (int i = 0; i < letters3x3.Length; i++)
            {
                letters3x3[i].color = tempTileCol;
            }
        else if (level_type == 3)
            for (int i = 0; i < letters4x4.Length; i++)
            {
                letters4x4[i].color = tempTileCol;
            }
        else if (level_type == 4)
            for (int i = 0; i < letters5x5.Length; i++)
            {
                letters5x5[i].color = tempTileCol;
            }
        else if (level_type == 5)
            for (int i = 0; i < letters6x6.Length; i++)
            {
                letters6x6[i].color = tempTileCol;
            }
        else if (level_type == 6)
            for (int i = 0; i < letters7x7.Length; i++)
            {
                letters7x7[i].color = tempTileCol;
            }
    }

    /// <summary>
    /// Gives tile i the sprite for character i. The string must not be longer than the active
    /// grid's array. For example, a 9-letter string with type 2 fills letters3x3[0..8], while a
    /// longer one throws IndexOutOfRangeException.
    /// </summary>
    public void assign_letters(string letters)
    {
        string _letters = string.Empty; 
        if (user_data.Instance.current_level == 0 && user_data.Instance.current_category == 1)
        {            
            _letters = letters;
        }
        else
        {
            _letters = letters;
        }      

        for (int i = 0; i < _letters.Length; i++)
        {
            if (level_type == 1)
                letters2x2[i].sprite = get_letter_sprite(_letters[i].ToString());
            else if (level_type == 2)
                letters3x3[i].sprite = get_letter_sprite(_letters[i].ToString());
            else if (level_type == 3)
                letters4x4[i].sprite = get_letter_sprite(_letters[i].ToString());
            else if (level_type == 4)
                letters5x5[i].sprite = get_letter_sprite(_letters[i].ToString());
            else if (level_type == 5)
                letters6x6[i].sprite = get_letter_sprite(_letters[i].ToString());
            else if (level_type == 6)
                letters7x7[i].sprite = get_letter_sprite(_letters[i].ToString());
        }
    }

    /// <summary>
    /// Returns the characters of let in random order. Each pass picks a random index from the
    /// remaining pool, appends that character and removes it, so every character appears exactly
    /// once. For "ab" the result is "ab" or "ba".
    /// </summary>
    public string randomize_grid(string let)
    {
        for (int i = 0; i < let.Length; i++)
        {
            rand_list.Add(string.Empty + let[i]);
        }

        string return_string = string.Empty;

        while (rand_list.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so any remaining index can be
            // drawn.
            int num = Random.Range(0, rand_list.Count);

            return_string = return_string + string.Empty + rand_list[num];
            rand_list.RemoveAt(num);
        }
        
        return return_string;
    }    

    /// <summary>
    /// Scans Game_Manager's sprite and language-letter tables in step and returns the sprite whose
    /// letter equals string_input. It returns null when nothing matches, and the last match wins if
    /// a letter appears twice. language_letters must be at least as long as the sprite array.
    /// </summary>
    public Sprite get_letter_sprite(string string_input)
    {
        Sprite letter_sprite = null;

        // Both arrays are reloaded from Game_Manager on every call, which overwrites any
        // language_letters set in the inspector.
        letters = Game_Manager.Instance.unpressed_letters;
        language_letters = Game_Manager.Instance.language_letters;

        for (int i = 0; i < letters.Length; i++)
        {
            if (string_input == language_letters[i])
                letter_sprite = letters[i];
        }

        return letter_sprite;
    }

    void Update () {
	
	}
}
