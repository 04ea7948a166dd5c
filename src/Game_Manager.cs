/*
 * Runs a word-finding puzzle on a square grid of letter tiles. start_match loads the current
 * level's words and tile count, builds tile and trigger objects row by row in a snaking order, and
 * fills them from a layout string or from one made by GridGen. Update turns a held mouse press
 * into a chain of nearby tiles in big_letters, and on release it calls check_results.
 * check_results matches proposed_word against words_to_find, updates stars and completion, and
 * starts Check_Solvable, which rebuilds the board from the triggers and asks solveLevel whether
 * the remaining words can still be found. After a solve, a 0.2 s countdown in Update clears the
 * board with reset_game and shows the finish screen, while hints and rewarded-ad hints each cost a
 * star.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match state lives in instance fields that start_match fills and reset_game empties; several of
/// them are appended to rather than replaced, so every match after the first must follow a
/// reset_game.
/// </summary>
public class Game_Manager : MonoBehaviour
{
    /// <summary>
    /// When true, every mouse release in check_results counts as a found word and completes the
    /// level at once.
    /// </summary>
    public static bool testMode = false;
    /// <summary>
    /// Assigned in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static Game_Manager Instance;

    public int level_num;
    public int match_type = 1;

    public string[] levels_words;
    public string[] language_letters;
    public GameObject Letter_tile;
    public Transform area_container;
    public Sprite[] unpressed_letters;
    public Sprite[] pressed_letters;
    public input_script IS;
    public bool solved;

    /// <summary>
    /// Holds the same array reference as levels_words once start_match has run.
    /// </summary>
    private string[] level_word;
    private List<string> lvl_words = new List<string>();
    /// <summary>
    /// Selected tiles of the current drag, in the order they were pressed; Update replaces this
    /// list after each release.
    /// </summary>
    public List<Transform> Area_letters = new List<Transform>();
    public List<string> word_string = new List<string>();
    /// <summary>
    /// Tiles of the current drag, in press order. check_results deletes or shakes them depending on
    /// whether the word was found.
    /// </summary>
    public List<letter_script> big_letters = new List<letter_script>();
    /// <summary>
    /// Every tile of the board, in creation order. Index k lines up with grid_Triggers[k], and
    /// generate_puzzle writes layout character k into entry k.
    /// </summary>
    public List<letter_script> All_letters = new List<letter_script>();

    /// <summary>
    /// Seconds left before a solved board is torn down; start_match and reset_game set it back to
    /// 0.2.
    /// </summary>
    private float little_counter = 0.2f;
    private string word_Order = string.Empty;
    private List<string> words_to_find = new List<string>();

    public GameObject gridTriggerBase;
    public finish_screen_snimations FS;
    public ShowHintBoxes SB;
    /// <summary>
    /// One trigger per cell, created in the same order as All_letters. Each trigger carries its
    /// column (x_Loc) and row (y_Loc).
    /// </summary>
    public List<GridTrigger> grid_Triggers = new List<GridTrigger>();

    public RankScript[] rankScripts;

    public GameObject[] hintObjects;
    public List<int> Hints_letter_starting_index = new List<int>();
    public List<int> set3_1;
    public List<int> set3_2;
    public List<int> set3_3;
    public List<int> set3_4;
    public List<int> set3_5;
    public List<int> set4_1;
    public List<int> set4_2;
    public List<int> set4_3;
    public List<int> set4_4;
    public List<int> set4_5;
    public List<int> set5_1;
    public List<int> set5_2;
    public List<int> set5_3;
    public List<int> set5_4;
    public List<int> set5_5;
    public List<int> set6_1;
    public List<int> set6_2;
    public List<int> set6_3;
    public List<int> set6_4;
    public List<int> set6_5;
    public List<int> set7_1;
    public List<int> set7_2;
    public List<int> set7_3;
    public List<int> set7_4;
    public List<int> set7_5;

    private bool retry_delay;
    private bool match_over;
    private string proposed_word;
    private bool inGame;
    private int grid_size;
    private int word_count;
    private string word_combined;
    private bool out_of_bounds;
    /// <summary>
    /// Number of tiles in the grid (4, 9, 16, 25, 36 or 49 for a board to be built), not the side
    /// length.
    /// </summary>
    private int grid_tiling;

    public bool first_letter_selected;
    public bool restarting;

    public GameObject gdprPoppup;

    public bool noAdActive;
    public GameObject noAdPop;
    public GameObject noAdPopStore;
    public GameObject noAdPopGame;
    public GameObject tutorialObject;
    public GameObject tutorialObject2;
    public bool triggeredUnlockAnim;

    private char[][] currLvlGrid;

    public SolveLevel solveLevel;

    public Image restartBtn;

    public GUIStyle style;

    /// <summary>
    /// Time of the last accepted rewarded-ad request; both free-hint entry points ignore calls
    /// within 5 s of it.
    /// </summary>
    float lastInsentive;
    /// <summary>
    /// Setting lastInsentive to the current time means ad requests made in the first 5 s after
    /// start are ignored.
    /// </summary>
    private void Start()
    {
        Instance = this;

        Sound_Manager.Instance.start_music();
        lastInsentive = Time.time;
        for (int a = 0; a < rankScripts.Length; a++)
        {
            rankScripts[a].InitialSetup();
        }
        // A player with both catReached and lvlReached at 0 gets the tutorial overlay instead of
        // the banner; overlay_Active then blocks hints, restarts and result checks.
        if (user_data.Instance.catReached == 0 && user_data.Instance.lvlReached == 0)
        {
            GUI_manager.Instance.overlay_Active = true;
            tutorialObject.SetActive(true);
        }
        else
        {
            brandings.instance.show_banner();
        }
    }
    /// <summary>
    /// Walks 30 packs of 10 levels, joins each level's words, and records the grid GridGen makes
    /// for them. It waits 0.1 s per level, so the 300 levels take about 30 s. The results end up in
    /// the log and in levelDataPreview, one line per level.
    /// </summary>
    IEnumerator CalcLevelsTemp()
    {
        GridGen tempGridGen = new GridGen();

        string strOut = "";
        for (int o = 0; o < 30; o++)
        {
            for (int l = 0; l < 10; l++)
            {
                string totalWord = "";
                string[] words = Words_data_base.gameLevelContainer.GetLevelData(o, l);
                foreach (string w in words)
                {
                    totalWord += w;
                }

                strOut += tempGridGen.generateGrid(totalWord) + "\n";
                yield return new WaitForSeconds(0.1f);
            }
        }
        Debug.Log(strOut);
        levelDataPreview = strOut;
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Holds the last layout made by generate_puzzle, or "Already Set" when the level came with its
    /// own design.
    /// </summary>
    public string levelDataPreview = "Torlalin is cool!";

    /// <summary>
    /// The order of steps matters here. assign_category_letters must fill levels_words before
    /// level_word takes it, and resolve_level_specs must build the grid before assign_tile_depths
    /// reorders it. The words come from user_data.current_level while the design uses lvl, so the
    /// two only match when lvl equals current_level, as restart_level passes.
    /// </summary>
    public void start_match(int lvl)
    {
        Sound_Manager.Instance.play_sfx("menu");
        // Stars start at 3 on every start or restart; sub_stars takes one away per wrong word or
        // hint, down to 0.
        user_data.Instance.current_stars = 3;
        assign_category_letters();
        // The reported level number is (category - 1) * 10 + level + 1. For example, category 3
        // and level 4 give 2 * 10 + 4 + 1 = 25. The same formula is used by the hint and complete
        // events.
        brandings.instance.FirebaseEvent(brandings.firebaseTasks.start_Level, brandings.firebaseValues.level, ((user_data.Instance.current_category - 1) * 10) + user_data.Instance.current_level + 1);
        level_num = lvl;
        level_word = levels_words;
        // current_category is 1-based, while the level container is indexed from 0, hence the - 1.
        grid_size = Words_data_base.gameLevelContainer.GetPackTiles(user_data.Instance.current_category - 1);
        // An empty design string makes generate_puzzle build a layout with GridGen instead.
        string s = Words_data_base.gameLevelContainer.GetLevelDesign(user_data.Instance.current_category - 1, lvl);

        resolve_level_specs(level_word, grid_size, s);
        little_counter = 0.2f;
        match_over = false;
        retry_delay = false;
        solved = false;
        assign_tile_depths();
        StartCoroutine(animate_letters(0.2f));
        inGame = true;
    }

    /// <summary>
    /// word_combined is appended to, not reset, so it only holds this level's letters if reset_game
    /// has emptied it first. word_count ends equal to words_to_find.Count, and check_results keeps
    /// the two equal.
    /// </summary>
    public void resolve_level_specs(string[] word, int g, string des)
    {
        // On a restart the hint boxes already made by SB are kept, and only reset_game's
        // SB.ResetGrid touches them.
        if (!restarting)
        {
            SB.GenerateHints(word);
        }

        int i = 0;
        grid_tiling = g;
        foreach (string w in word)
        {
            i++;
            word_combined += w;
            words_to_find.Add(w);
        }
        word_count = i;
        generate_grid(grid_tiling);
        generate_puzzle(des);

        // restarting is cleared only after the puzzle is built, because reset_game and the hint
        // step above both read it during a restart.
        restarting = false;
    }

    /// <summary>
    /// Each supported tile count uses its own origin, spacing and tile scale. Any other value of
    /// tiled creates nothing, which leaves All_letters empty for generate_puzzle.
    /// </summary>
    public void generate_grid(float tiled)
    {
        float origin_x = 105;
        float origin_y = 90;
        float set_space_x = 250;
        float set_space_y = 210;
        // Even rows (i = 0, 2, ...) fill columns left to right and odd rows fill them right to
        // left, so creation order snakes through the board. On a 9-tile board the order is
        // (0,0)(1,0)(2,0), then (2,1)(1,1)(0,1), then (0,2)(1,2)(2,2).
        bool rev = false;
        // A fresh board clears the red "unsolvable" tint that Check_Solvable may have put on the
        // restart button.
        restartBtn.color = Color.white;

        if (tiled == 4)
        {
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        // The position is origin plus spacing times column and row. With 4 tiles,
                        // the cell at column 1, row 1 sits at (105 + 250, 90 + 210) = (355, 300).
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(1, 1, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        // The trigger is placed at the same local position as its tile and gets
                        // that cell's coordinates. Check_Solvable later reads the board back
                        // through these coordinates.
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(1, 1, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }
        if (tiled == 9)
        {
            origin_x = 70;
            origin_y = 50;
            set_space_x = 160;
            set_space_y = 140;
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        // For example, on the 9-tile board, column 2 of row 1 lands at (70 + 320,
                        // 50 + 140) = (390, 190).
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.6f, 0.65f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.6f, 0.65f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }
        if (tiled == 16)
        {
            origin_x = 50;
            origin_y = 30;
            set_space_x = 122;
            set_space_y = 109;
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.45f, 0.45f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.45f, 0.45f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }

        if (tiled == 25)
        {
            origin_x = 30;
            origin_y = 25;
            set_space_x = 100;
            set_space_y = 85;
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.38f, 0.38f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.38f, 0.38f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }

        if (tiled == 36)
        {
            origin_x = 30;
            origin_y = 20;
            set_space_x = 80;
            set_space_y = 72;
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }

        if (tiled == 49)
        {
            origin_x = 20;
            origin_y = 20;
            set_space_x = 70;
            set_space_y = 60;
            float square_size = Mathf.Sqrt(tiled);
            int setter = (int)square_size;
            for (int i = 0; i < square_size; i++)
            {
                if (!rev)
                {
                    rev = true;
                    for (int ri = 0; ri < setter; ri++)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.27f, 0.27f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
                else
                {
                    rev = false;
                    for (int ri = setter - 1; ri >= 0; ri--)
                    {
                        GameObject go = Instantiate(Letter_tile, area_container.position, area_container.rotation) as GameObject;
                        go.transform.parent = area_container.transform;
                        go.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        go.transform.localScale = new Vector3(0.27f, 0.27f, 1);
                        All_letters.Add(go.GetComponent<letter_script>());
                        GameObject t = Instantiate(gridTriggerBase, area_container.position, area_container.rotation) as GameObject;
                        t.transform.parent = area_container.transform;
                        t.transform.localPosition = new Vector3(origin_x + (set_space_x * ri), origin_y + (set_space_y * i), 0);
                        GridTrigger trigger = t.GetComponent<GridTrigger>();
                        trigger.x_Loc = ri;
                        trigger.y_Loc = i;
                        grid_Triggers.Add(trigger);
                    }
                }
            }
        }
    }
    public void OnGUI()
    {
    }

    /// <summary>
    /// Layout character i goes to All_letters[i], which follows the snaking creation order. The
    /// layout and the tile list must therefore both have at least word_combined.Length entries.
    /// </summary>
    public void generate_puzzle(string levelLayout)
    {
        SetHintState();
        List<char> letter_pool = new List<char>();
        //Sets the letters in the word
        for (int i = 0; i < word_combined.Length; i++)
        {
            letter_pool.Add(word_combined[i]);
        }
        // Only an empty design string triggers generation; a non-empty one is used as given.
        if (levelLayout == string.Empty)
        {
            GridGen gridcreator = new GridGen();
            levelLayout = gridcreator.generateGrid(word_combined);
            levelDataPreview = levelLayout;
            Debug.Log("Generated level==" + levelLayout);
        }
        else
        {
            levelDataPreview = "Already Set";
        }
        for (int i = 0; i < word_combined.Length; i++)
        {
            var ind = UnityEngine.Random.Range(0, letter_pool.Count - 1);
            if (levelLayout != string.Empty)
            {
                All_letters[i].set_letter(levelLayout[i].ToString());
                // The sprite index comes from the letter's position in language_letters; see
                // get_index_from_string for what happens when there is no match.
                All_letters[i].set_index(get_index_from_string(levelLayout[i].ToString()));
            }
            else
            {
                Debug.LogError("ERROR FAILED TO PULL LEVEL!!!");
            }
        }
    }

    /// <summary>
    /// Ignored while an overlay is showing. Otherwise it sets restarting before the teardown, so
    /// reset_game resets the hint grid instead of clearing it and start_match keeps the existing
    /// hints.
    /// </summary>
    public void restart_level()
    {
        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }
        restarting = true;
        restartBtn.color = Color.white;
        IS.unregister_letters();
        reset_game();
        start_match(user_data.Instance.current_level);
    }

    /// <summary>
    /// A linear scan in which the last matching entry wins. A letter missing from language_letters
    /// returns 0, the same as the first letter.
    /// </summary>
    public int get_index_from_string(string L)
    {
        int i = 0;
        for (int a = 0; a < language_letters.Length; a++)
        {
            if (language_letters[a] == L)
            {
                i = a;
            }
        }
        return (i);
    }

    /// <summary>
    /// Walks the tiles from last to first and sets each one's sibling index to All_letters.Count -
    /// 1. The Unity UI draws siblings in index order, so this rearranges how tiles overlap their
    /// siblings in area_container.
    /// </summary>
    private void assign_tile_depths()
    {
        for (int R = All_letters.Count - 1; R >= 0; R--)
        {
            RectTransform rt = All_letters[R].GetComponent<RectTransform>();
            rt.SetSiblingIndex(All_letters.Count - 1);
        }
    }

    public void play_sfx(string sfx)
    {
        Sound_Manager.Instance.play_sfx(sfx);
    }

    public void assign_category_letters()
    {
        int c = user_data.Instance.current_category - 1;
        int l = user_data.Instance.current_level;

        levels_words = Words_data_base.gameLevelContainer.GetLevelData(c, l);
    }

    /// <summary>
    /// Looks up word_string[ind], which throws ArgumentOutOfRangeException when ind is outside the
    /// list. It then returns the letter's index in language_letters, using the same
    /// last-match-wins, default-0 rule as get_index_from_string.
    /// </summary>
    public int get_letter_from_index(int ind)
    {
        int li = 0;
        string a = word_string[ind];
        for (int i = 0; i < language_letters.Length; i++)
        {
            if (a == language_letters[i])
            {
                li = i;
            }
        }
        return (li);
    }

    /// <summary>
    /// Only waits dif seconds; it changes no state.
    /// </summary>
    private IEnumerator animate_letters(float dif)
    {
        yield return new WaitForSeconds(dif);
    }

    /// <summary>
    /// Tears the board down and returns to the "logo" screen rather than starting a new match.
    /// </summary>
    public void reset_board()
    {
        IS.unregister_letters();
        reset_game();
        GUI_manager.Instance.show_screen("logo");
    }

    /// <summary>
    /// The lists are replaced with new ones rather than cleared, so any code still holding the old
    /// list objects keeps their old contents. Setting inGame to false stops Update from handling
    /// input until start_match runs again.
    /// </summary>
    public void reset_game()
    {
        // A restart keeps the hint boxes and only resets their grid; a full reset clears them.
        if (!restarting)
        {
            SB.ClearTiles();
        }
        else
        {
            SB.ResetGrid();
        }

        Debug.Log("Game Reset");
        for (int i = 0; i < All_letters.Count; i++)
        {
            if (All_letters[i] != null)
            {
                All_letters[i].delete_letters();
            }
        }

        for (int i = 0; i < grid_Triggers.Count; i++)
        {
            grid_Triggers[i].DeleteThis();
        }

        grid_Triggers = new List<GridTrigger>();
        word_combined = "";
        proposed_word = "";
        words_to_find = new List<string>();
        big_letters = new List<letter_script>();
        All_letters = new List<letter_script>();
        little_counter = 0.2f;
        match_over = false;
        retry_delay = false;
        solved = false;
        word_string = new List<string>();
        inGame = false;
    }

    /// <summary>
    /// Ignored while an overlay is showing. With hints in stock, it acts only if SB.CanHint(): one
    /// hint is spent, a star is lost and the hint buttons are refreshed. With no hints left, it
    /// opens the "out_hints_scene" screen instead.
    /// </summary>
    public void use_hint()
    {
        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }
        if (user_data.Instance.hints > 0)
        {
            if (SB.CanHint())
            {
                SB.GetHint();
                user_data.Instance.use_hint();
                sub_stars();
                SetHintState();
                brandings.instance.FirebaseEvent(brandings.firebaseTasks.use_Hint, brandings.firebaseValues.level, ((user_data.Instance.current_category - 1) * 10) + user_data.Instance.current_level + 1);
            }
        }
        else
        {
            GUI_manager.Instance.show_screen("out_hints_scene");
        }
    }

    /// <summary>
    /// Success callback for the in-game rewarded ad. It gives the hint without touching the stored
    /// hint count, but still costs a star.
    /// </summary>
    public void use_hint_Free()
    {
        SB.GetHint();
        sub_stars();
        SetHintState();
        hide_rewardFail();
        brandings.instance.FirebaseEvent(brandings.firebaseTasks.use_Hint_Vid, brandings.firebaseValues.level, ((user_data.Instance.current_category - 1) * 10) + user_data.Instance.current_level + 1);
    }

    /// <summary>
    /// Every hint button is shown or hidden together, according to whether SB can still give a
    /// hint.
    /// </summary>
    public void SetHintState()
    {
        foreach (GameObject go in hintObjects)
        {
            go.SetActive(SB.CanHint());
        }
    }

    /// <summary>
    /// Stars never drop below 0; starting from 3, the fourth penalty has no effect.
    /// </summary>
    public void sub_stars()
    {
        if (user_data.Instance.current_stars > 0)
        {
            user_data.Instance.current_stars--;
        }
    }

    /// <summary>
    /// The throttle time is updated before the overlay check, so a request blocked by an overlay
    /// still starts a new 5 s wait.
    /// </summary>
    public void free_hint_requested_Store()
    {
        if (Time.time - lastInsentive < 5)
        {
            return;
        }
        lastInsentive = Time.time;
        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }
        Debug.Log("FreeHint_Store");
        brandings.instance.show_reward_ad(free_hint_recived, free_hint_failed);
    }
    /// <summary>
    /// Adds one hint to the stored count rather than using it, and closes any no-ad popup.
    /// </summary>
    public void free_hint_recived()
    {
        user_data.Instance.get_Hints(1);
        hide_rewardFail();
    }
    /// <summary>
    /// Store variant of the no-ad popup. noAdActive also makes Update skip all input until
    /// hide_rewardFail runs.
    /// </summary>
    public void free_hint_failed()
    {
        noAdActive = true;
        noAdPop.SetActive(true);
        noAdPopGame.SetActive(false);
        noAdPopStore.SetActive(true);
    }
    /// <summary>
    /// In-game variant of the same popup, showing noAdPopGame instead of noAdPopStore.
    /// </summary>
    public void free_hint_use_failed()
    {
        noAdActive = true;
        noAdPop.SetActive(true);
        noAdPopGame.SetActive(true);
        noAdPopStore.SetActive(false);
    }
    public void hide_rewardFail()
    {
        noAdActive = false;
        noAdPop.SetActive(false);
        noAdPopGame.SetActive(false);
        noAdPopStore.SetActive(false);
    }

    /// <summary>
    /// Unlike the store path, this does not check for an overlay, and the ad is only shown when a
    /// hint can actually be given.
    /// </summary>
    public void free_hint_requested()
    {
        if (Time.time - lastInsentive < 5)
        {
            return;
        }
        lastInsentive = Time.time;
        Debug.Log("FreeHint_Game");

        if (SB.CanHint())
        {
            brandings.instance.show_reward_ad(use_hint_Free, free_hint_use_failed);
        }
    }

    /// <summary>
    /// Stores the word that check_results will compare on the next release.
    /// </summary>
    public void input_result(string word)
    {
        proposed_word = word;
    }

    public void check_movement()
    {
        for (int i = 0; i < All_letters.Count; i++)
        {
            if (All_letters[i] != null)
            {
                All_letters[i].move_tile();
            }
        }
    }

    /// <summary>
    /// Ignored while an overlay is showing. A match removes the word from words_to_find and
    /// decrements word_count, which keeps the two equal. It then shows the word through SB and
    /// tells every tile to run move_tile.
    /// </summary>
    public void check_results()
    {
        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }
        bool c = false;
        for (int i = 0; i < word_count; i++)
        {
            if (proposed_word == words_to_find[i])
            {
                word_count--;
                c = true;
                Sound_Manager.Instance.play_sfx("found");
                words_to_find.RemoveAt(i);
                SB.ShowWord(proposed_word);
                Debug.Log(All_letters);
                check_movement();
            }
        }
        // In category 2, level 0 "CARE" and level 6 "CLAM" are accepted in place of "RACE" and
        // "CALM" while those are still to be found, and those are removed in their place.
        if (!c && user_data.Instance.current_category == 2 && user_data.Instance.current_level == 0 && proposed_word == "CARE" && words_to_find.Contains("RACE"))
        {
            word_count--;
            c = true;
            Sound_Manager.Instance.play_sfx("found");
            words_to_find.Remove("RACE");
            SB.ShowWord(proposed_word);
            check_movement();
        }
        if (!c && user_data.Instance.current_category == 2 && user_data.Instance.current_level == 6 && proposed_word == "CLAM" && words_to_find.Contains("CALM"))
        {
            word_count--;
            c = true;
            Sound_Manager.Instance.play_sfx("found");
            words_to_find.Remove("CALM");
            SB.ShowWord(proposed_word);
            check_movement();
        }


        // On a hit, the selected tiles are deleted and Check_Solvable runs 0.6 s later. When
        // word_count reaches 0, the level is marked solved and Update's countdown ends the match.
        if (c || testMode)
        {
            for (int i = 0; i < big_letters.Count; i++)
            {
                big_letters[i].delete_letters();
            }
            StartCoroutine(Check_Solvable());
            if (word_count == 0 || testMode)
            {
                brandings.instance.FirebaseEvent(brandings.firebaseTasks.complete_Level, brandings.firebaseValues.level, ((user_data.Instance.current_category - 1) * 10) + user_data.Instance.current_level + 1);
                solved = true;
                user_data.Instance.solve_level();
                // catReached is compared with the 0-based category. Rank scripts are told about a
                // new completion when lvlReached equals current_level + 1 in the reached category,
                // or when an earlier category's level 9 (the tenth) is finished; in that second
                // case triggeredUnlockAnim is also set.
                if (user_data.Instance.catReached == (user_data.Instance.current_category - 1))
                {
                    if ((user_data.Instance.current_level + 1) == user_data.Instance.lvlReached)
                    {
                        for (int i = 0; i < rankScripts.Length; i++)
                        {
                            rankScripts[i].NewLevelComplete();
                        }
                    }
                }
                else if (user_data.Instance.catReached > (user_data.Instance.current_category - 1) && user_data.Instance.current_level == 9)
                {
                    Game_Manager.Instance.triggeredUnlockAnim = true;
                    for (int i = 0; i < rankScripts.Length; i++)
                    {
                        rankScripts[i].NewLevelComplete();
                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < big_letters.Count; i++)
            {
                big_letters[i].unpress();
                big_letters[i].animate_shake();
            }
            sub_stars();
        }
        // Runs for hits and misses alike, so the next drag always starts with no registered
        // letters and every tile unselectable.
        IS.unregister_letters();
        first_letter_selected = false;
        reset_selectables();
    }

    public void reset_selectables()
    {
        for (int i = 0; i < All_letters.Count; i++)
        {
            All_letters[i].selectable = false;
        }
    }
    /// <summary>
    /// A zero-direction Physics2D.Raycast at the pointer's world position works as a point test for
    /// whatever collider is under the cursor. Input is skipped entirely while a house ad or the
    /// no-ad popup is showing.
    /// </summary>
    void Update()
    {
        if (GUI_manager.Instance.houseAds.gameObject.active || noAdActive)
        {
            return;
        }
        RaycastHit2D ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (ray.collider && inGame)
        {
            //-------------Press High
            if (Input.GetMouseButton(0) && !solved)
            {
                // out_of_bounds stays set until the button is released, so after a drag leaves the
                // board no more tiles can be added in that drag.
                if (!retry_delay && !match_over && !out_of_bounds)
                {
                    if (ray.transform.tag == "Letters")
                    {
                        if (!ray.transform.gameObject.GetComponent<letter_script>().pressed)
                        {
                            var rt = ray.transform.GetComponent<RectTransform>();
                            float dis;
                            // The hit must be within the tile's x scale of its center, in world
                            // units. On the 9-tile board (scale 0.6) that means within 0.6 units.
                            dis = Vector2.Distance(new Vector2(rt.transform.position.x, rt.transform.position.y), new Vector2(ray.point.x, ray.point.y));
                            if (dis <= ray.transform.localScale.x)
                            {
                                if (big_letters.Count == 0)
                                {
                                    ray.transform.gameObject.GetComponent<letter_script>().press();
                                    big_letters.Add(ray.transform.gameObject.GetComponent<letter_script>());
                                }
                                else
                                {
                                    float dis_2;

                                    //Gets the distance on mouse position to letter selected. The further the distace the less accurate
                                    dis_2 = Vector2.Distance(new Vector2(big_letters[big_letters.Count - 1].transform.position.x, big_letters[big_letters.Count - 1].transform.position.y), new Vector2(ray.point.x, ray.point.y));

                                    // A later tile is only taken if the pointer is within 3 times
                                    // the tile scale of the previous selected tile. On the 16-tile
                                    // board (scale 0.45) that is 1.35 world units.
                                    if (dis_2 < ((rt.transform.localScale.x) * 3f))
                                    {
                                        ray.transform.gameObject.GetComponent<letter_script>().press();
                                        big_letters.Add(ray.transform.gameObject.GetComponent<letter_script>());
                                    }
                                }
                            }
                        }
                    }
                    else if (ray.transform.tag == "Back" && inGame)
                    {
                        out_of_bounds = true;
                    }
                }
            }
        }
        else if (inGame && Input.GetMouseButton(0) && big_letters.Count != 0)
        {
            Vector3 box = Camera.main.WorldToScreenPoint(big_letters[big_letters.Count - 1].transform.position);
            float watch = Vector2.Distance(box, Input.mousePosition);
            Vector3 small = Camera.main.WorldToScreenPoint(big_letters[big_letters.Count - 1].transform.position + new Vector3(1, 0, 0));
            // bl is the screen distance covered by one world unit in x at the last tile, so range
            // is 5 tile widths in pixels. For example, scale 0.45 and bl = 100 give 0.45 * 100 * 5
            // = 225 px.
            float bl = Vector2.Distance(new Vector2(box.x, box.y), new Vector2(small.x, small.y));
            float range = (big_letters[big_letters.Count - 1].transform.localScale.x * bl) * 5f;
            if (watch > range)
            {
                out_of_bounds = true;
            }
        }

        //----------Press let go, Make sure next frame does nothing
        if (Input.GetMouseButtonUp(0) && inGame)
        {
            check_results();
            big_letters = new List<letter_script>();
            out_of_bounds = false;
        }

        //---------Press Delay
        if (solved && !match_over)
        {
            little_counter -= Time.deltaTime;
            if (little_counter <= 0)
            {
                match_over = true;
                reset_game();
                GUI_manager.Instance.show_screen("finish_scene");
                user_data.Instance.CheckEU();
                // An EU player with no stored choice gets the GDPR popup, and the banner is
                // removed until SetGDPR shows it again.
                if (user_data.currEUState == user_data.euState.EU && !user_data.Instance.euStatusSet)
                {
                    gdprPoppup.SetActive(true);
                    brandings.instance.destroy_banner();
                }
            }
        }
    }

    /// <summary>
    /// Both answers mark the choice as made and set notInEU to false; only euAllowedAds differs.
    /// The banner is shown again in both cases.
    /// </summary>
    public void SetGDPR(bool permissionState)
    {
        gdprPoppup.SetActive(false);
        brandings.instance.show_banner();
        if (permissionState)
        {
            user_data.Instance.euStatusSet = true;
            user_data.Instance.euAllowedAds = true;
            user_data.Instance.notInEU = false;

        }
        else
        {
            user_data.Instance.euStatusSet = true;
            user_data.Instance.euAllowedAds = false;
            user_data.Instance.notInEU = false;

        }

    }

    public void privacy()
    {
        brandings.instance.privacy_btn();
    }

    public void contact()
    {
        GUI_manager.Instance.show_screen("mail");
    }

    public void terms()
    {
        brandings.instance.terms_btn();
    }

    /// <summary>
    /// Calls reset_all_data on the player data, which erases saved progress.
    /// </summary>
    public void restore()
    {
        user_data.Instance.reset_all_data();
    }
    /// <summary>
    /// Waits 0.6 s, then rebuilds the board as a char grid, passes it with the remaining words to
    /// solveLevel, and flags the restart button red if the level can no longer be finished.
    /// </summary>
    IEnumerator Check_Solvable()
    {
        //Calculation Part

        yield return new WaitForSeconds(0.6f);
        //Coverting the grid to a multi array for our GridGenerator to be able to use
        int size = (int)Mathf.Sqrt(grid_Triggers.Count);
        // The side length is the square root of the trigger count; 16 triggers give a 4 x 4 grid.
        char[][] gridLayout = new char[size][];
        for (int i = 0; i < size; i++)
        {
            gridLayout[i] = new char[size];
        }
        for (int i = 0; i < grid_Triggers.Count; i++)
        {
            if (grid_Triggers[i].letterTarget == null)
            {
                // The grid is indexed [x][y], column first. A cell whose trigger has no letter is
                // marked '!', and otherwise it holds the first character of the tile's letter.
                gridLayout[grid_Triggers[i].x_Loc][grid_Triggers[i].y_Loc] = '!';
            }
            else
            {
                gridLayout[grid_Triggers[i].x_Loc][grid_Triggers[i].y_Loc] = grid_Triggers[i].letterTarget.letter[0];
            }
        }
        string output = "";
        for (int i = 0; i < gridLayout.Length; i++)
        {
            output += "\n";
            for (int l = 0; l < gridLayout[i].Length; l++)
            {
                output += gridLayout[i][l];
            }
        }
        solveLevel.Solve(gridLayout, words_to_find);
        yield return new WaitForSeconds(0.1f);
        // The result is read 0.1 s after Solve is called.
        if (!solveLevel.IsCompletable())
        {
            restartBtn.color = Color.red;
            // The first time this happens before the tutorial is finished, the tutorial is marked
            // complete and the second tutorial panel is shown under the overlay.
            if (user_data.Instance.tutorialComplete == 0)
            {
                user_data.Instance.Complete_Tutorial();
                GUI_manager.Instance.overlay_Active = true;
                tutorialObject2.SetActive(true);
            }
        }
    }
}
