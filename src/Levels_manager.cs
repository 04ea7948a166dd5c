/*
 * Runs the level-selection screen for the current category and starts the level the player picks.
 * set_levels_images reads the category's tile count, sets every tab in levels20 to the matching
 * grid layout and fills the first ten tabs with their levels' letters. check_resolved_levels then
 * marks those ten tabs as solved, current or locked from user_data progress and starts the click
 * delay. start_game ignores clicks until Update has counted c_de down to zero; after that it
 * records the level, switches to the gameplay screen and fills the header.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels_manager : MonoBehaviour {

    public static Levels_manager Instance;
    public Level_Tab_control[] levels20;
    public Level_Tab_control[] levels10;

    public string[] levels_words = new string[0];

    public GameObject lvls10_container;
    public GameObject lvls20_container;

    public ScrollRect SR;
    public RectTransform content1;
    public RectTransform content2;

    private int category = 0;

    public float click_delay = 1.0f;
    /// <summary>
    /// Seconds left before start_game accepts a click; check_resolved_levels sets it to click_delay
    /// and Update reduces it every frame.
    /// </summary>
    private float c_de = 0;

    public Text catTitle;
    public Text catSize;

    public ScrollRect scrollRect;

    void Start()
    {
        scrollRect.verticalNormalizedPosition = 1.0f;
        Instance = this;
    }

    void OnEnable()
    {
        scrollRect.verticalNormalizedPosition = 1.0f;
    }

    /// <summary>
    /// level is 0-based, and the header shows level + 1. When test_override is set, the level comes
    /// from user_data after Override_test instead of from the caller.
    /// </summary>
    public void start_game(int level)
    {
        if (Instance == null)
            Instance = this;

        // Clicks that arrive within click_delay seconds of check_resolved_levels are dropped.
        if (c_de <= 0)
        {
            
            if (user_data.Instance.test_override == true)
            {
                user_data.Instance.Override_test();
                level = user_data.Instance.current_level;
            }
            else
            {
                user_data.Instance.current_level = level;
            }

            GUI_manager.Instance.show_screen("gameplay");

            Game_Manager.Instance.start_match(level);
            
            Level_text_script.Instance.add_category(user_data.Instance.current_category);
            Level_text_script.Instance.add_level(level + 1);
        }
    }

    public void start_level_selection()
    {
        content1.localPosition = new Vector2(0f, 0f);
        content2.localPosition = new Vector2(0f, 0f);
    }

    public void set_levels_images(int level)
    {
        catTitle.text = Words_data_base.gameLevelContainer.GetTitle(user_data.Instance.current_category - 1);        

        // packTiles is the total tile count, a square number: 4, 9, 16, 25, 36 and 49 map to
        // layouts 1 to 6 (2x2 to 7x7). Any other value leaves the tabs' previous layout and the
        // catSize text unchanged.
        int packTiles = Words_data_base.gameLevelContainer.GetPackTiles(user_data.Instance.current_category - 1);
        

        //2x2
        if (packTiles == 4)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(1);
                catSize.text = "2x2";
            }
        }

        //3x3
        if (packTiles == 9)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(2);
                catSize.text = "3x3";
            }
        }

        //4x4
        if (packTiles == 16)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(3);
                catSize.text = "4x4";
            }
        }

        //5x5
        if (packTiles == 25)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(4);
                catSize.text = "5x5";
            }
        }

        //6x6
        if (packTiles == 36)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(5);
                catSize.text = "6x6";
            }
        }

        //7x7
        if (packTiles == 49)
        {
            for (int i = 0; i < levels20.Length; i++)
            {
                levels20[i].change_level_typ(6);
                catSize.text = "7x7";
            }
        }     


        // Runs after the layout is chosen, because assign_letters writes into the array that
        // level_type picks.
        set_letters();
        assign_levels_Letters();
    }

    public void set_letters()
    {   
        // current_category is 1-based, so one is subtracted to get the category index used by the
        // data container.
        int l = user_data.Instance.current_category - 1;
        int r = user_data.Instance.current_level;

        levels_words = Words_data_base.gameLevelContainer.GetLevelData(l , r);
    }

    /// <summary>
    /// For levels 0 to 9 of the category, joins each level's words into one string and passes it to
    /// the matching tab; words "CAT" and "DOG" become "CATDOG". A level with no data is logged and
    /// skipped, and that tab keeps its old letters.
    /// </summary>
    public void assign_levels_Letters()
    {
        Debug.Log(levels_words);

        int l = user_data.Instance.current_category - 1;

        // The count is fixed at ten, so levels20 must hold at least ten tabs.
        for (int i = 0; i < 10; i++)
        {
            string[] _levels_words = Words_data_base.gameLevelContainer.GetLevelData(l , i);
            if(_levels_words == null){
                Debug.LogError("NULL LVL@"+ l + "-" + i);
                continue;
            }
            string str = string.Empty;
            for (int j = 0; j < _levels_words.Length; j++)
            {
                str += _levels_words[j];
            }
            rand_and_assign(i, str);

        }        
    }

    public void rand_and_assign(int lvl, string letters)
    {
        levels20[lvl].assign_letters(letters);
    }

    /// <summary>
    /// Compares the 0-based category with catReached and each tab index with lvlReached. All levels
    /// in earlier categories are solved and all levels in later ones are locked. In the reached
    /// category, levels below lvlReached are solved, that level is current and the rest are locked.
    /// For example, with catReached 2, lvlReached 4 and category 3 (index 2), tabs 0 to 3 are
    /// solved, tab 4 is current and tabs 5 to 9 are locked.
    /// </summary>
    public void check_resolved_levels()
    {
        category = user_data.Instance.current_category;

        // Starts the click delay so a tap that opened this screen cannot also start a level.
        c_de = click_delay;

        for (int i = 0; i < 10; i++)
        {
            if (category - 1 < user_data.Instance.catReached)
            {
                solve_level(i);
            }
            else if (category - 1 == user_data.Instance.catReached)
            {
                if (user_data.Instance.lvlReached < i)
                {
                    lock_level(i);
                }
                else if (user_data.Instance.lvlReached == i)
                {
                    show_current(i);
                }
                else
                {
                    solve_level(i);
                }
            }
            else
            {
                lock_level(i);
            }
        }
    }

    public void solve_level(int i)
    {
        levels20[i].solve_level();
    }

    public void lock_level(int i)
    {
        levels20[i].lock_level();
    }

    public void show_current(int i)
    {
        levels20[i].show_current();
    }

    void Update()
    {
        if (c_de > 0)
        {
            c_de -= Time.deltaTime;
        }
    }
}
