using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Holds the player's progress, hints, purchase and consent flags and audio volumes, and persists
/// them with PlayerPrefs. The first read of Instance creates a GameObject carrying this component
/// and calls Create, which either writes fresh defaults or loads the saved values. solve_level
/// advances the reached category and level when the frontier level is beaten, starts the consent
/// region lookup and saves; the score getters turn the reached position into experience values from
/// Words_data_base.
/// </summary>
public class user_data : MonoBehaviour
{

    public enum euState { notKnown,EU,NotEU };

    private static user_data _Instance = null;
    public static user_data Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameObject().AddComponent<user_data>();
                // Create runs before the caller gets the instance, so saved values are already
                // loaded on first access.
                _Instance.Create();
            }
            return _Instance;
        }
    }

    public bool test_override;
    public int cat_test;
    public int lvl_test;

    //Current status in game
    public int catReached;
    public int lvlReached;
    
    //consent shits
    public static euState currEUState = euState.notKnown;
    public bool euStatusSet = false;
    public bool euAllowedAds = false;
    public bool notInEU = false;

    // the current selected level and category
    public int current_category;
    public int current_level;

    // has the player rated the game/player denied rating the game (in cause of possibly dissabling rating pop up)
    public int rated;

    // players current score used for making new puzzles
    public int current_stars;

    // players current hint quantity
    public int hints;

    // has the player remove adds using paid method
    public bool adsDissabled;

    // reset the player score and data to fresh data if needed
    public bool reset_all;

    public int addelay=0;

    public bool houseAd;

    public int tutorialComplete = 0;

    public float musicVol = 1f;
    public float sfxVol = 1f;

    public Words_data_base levelData;

    public bool scoreUpped = false;

    void Create()
    {
        // FirstLoad reads 0 when the key has never been written, so a fresh install takes the
        // reset path; reset_all is still false on a component the getter has just added.
        if (reset_all || PlayerPrefs.GetInt("FirstLoad") == 0)
        {
            reset_all_data();
            PlayerPrefs.SetInt("FirstLoad", 1);
        }
        else
        {
            load_game();
        }
        rated = PlayerPrefs.GetInt("rated");
    }
    void Start()
    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
    }

    public void save_game()
    {
        PlayerPrefs.SetInt("hints", hints);
        PlayerPrefs.SetInt("catReached", catReached);
        PlayerPrefs.SetInt("lvlReached", lvlReached);
        // Booleans are stored as the strings "TRUE" and "FALSE"; StrToBool treats anything else,
        // including a missing key, as false.
        PlayerPrefs.SetString("euStatusSet", BoolToStr(euStatusSet));
        PlayerPrefs.SetString("euAllowedAds", BoolToStr(euAllowedAds));
        PlayerPrefs.SetString("notInEU", BoolToStr(notInEU));
        PlayerPrefs.SetString("adsDissabled", BoolToStr(adsDissabled));
        PlayerPrefs.SetFloat("musicVol", musicVol);
        PlayerPrefs.SetFloat("sfxVol", sfxVol);
        PlayerPrefs.SetInt("tutorialComplete", tutorialComplete);
    }
    public void load_game()
    {
        hints = PlayerPrefs.GetInt("hints");
        catReached = PlayerPrefs.GetInt("catReached");
        lvlReached = PlayerPrefs.GetInt("lvlReached");
        euStatusSet = StrToBool(PlayerPrefs.GetString("euStatusSet"));
        euAllowedAds = StrToBool(PlayerPrefs.GetString("euAllowedAds"));
        notInEU = StrToBool(PlayerPrefs.GetString("notInEU"));
        adsDissabled = StrToBool(PlayerPrefs.GetString("adsDissabled"));
        musicVol = PlayerPrefs.GetFloat("musicVol", 1f);
        sfxVol = PlayerPrefs.GetFloat("sfxVol", 1f);
        tutorialComplete = PlayerPrefs.GetInt("tutorialComplete", 0);
    }

    /// <summary>
    /// Writes defaults, including 5 starting hints, then load_game reads them back; keys not
    /// written here fall back to load_game's defaults, such as full volume.
    /// </summary>
    public void reset_all_data()
    {
        PlayerPrefs.SetInt("rated", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("hints", 5);
        PlayerPrefs.SetInt("catReached", 0);
        PlayerPrefs.SetInt("lvlReached", 0);
        load_game();
    }
    public void use_hint()
    {
        // The count is not floored here, so a call at 0 hints leaves -1.
        hints--;
        PlayerPrefs.SetInt("hints", hints);
    }
    public void Override_test()
    {
        current_category = cat_test;
        current_level = lvl_test;
    }

    public void Complete_Tutorial()
    {
        tutorialComplete = 1;
        PlayerPrefs.SetInt("tutorialComplete", tutorialComplete);
    }

    public void unlock_category(int num)
    {
        save_game();
    }

    public void solve_level()
    {
        // Progress advances only when the solved level is the frontier, and catReached is compared
        // with current_category - 1. For example, with catReached 0 and lvlReached 3, solving
        // category 1, level 3 sets lvlReached to 4.
        if(current_category-1 == catReached && current_level == lvlReached)
        {
            scoreUpped = true;
            Debug.Log("Curr lvl complete");
            CheckEU();
            // Level 9 ends a category: it grants that category's hint reward and moves the
            // frontier to level 0 of the next one.
            if (current_level == 9)
            {
                reward_hint(catReached);
                catReached++;
                lvlReached = 0;
            }
            else
            {
                lvlReached = lvlReached + 1;
                randomTitle.instance.show_complete_text(true);
                Sound_Manager.Instance.play_sfx("comp");
            }
        }
        // Runs for every solve, frontier or replay, so the completion text and sound appear either
        // way.
        CalculateScoreStuff();
        save_game();
        Levels_manager.Instance.check_resolved_levels();
    }

    void CalculateScoreStuff()
    {
        randomTitle.instance.show_complete_text(true);
        Sound_Manager.Instance.play_sfx("comp");
    }

    public int GetScore()
    {
        return Words_data_base.gameLevelContainer.GetEXP(catReached, Mathf.Max(lvlReached - 1, 0));
    }
    public int GetPrevScore()
    {
        return Words_data_base.gameLevelContainer.GetEXP(catReached -1, lvlReached -1);
    }

    public int GetPreviousScore()
    {
        // scoreUpped is a one-shot flag. After a frontier solve, the first call returns the
        // experience one level further back and clears the flag. With lvlReached 4 this is
        // GetEXP(catReached, 2), while GetScore gives GetEXP(catReached, 3); at lvlReached 0 or 1
        // it returns 0.
        if (!scoreUpped)
        {
            return Words_data_base.gameLevelContainer.GetEXP(catReached, Mathf.Max(lvlReached - 1, 0));
        }
        else
        {
            scoreUpped = false;
            if (lvlReached <= 1)
                return 0;
            else
                return Words_data_base.gameLevelContainer.GetEXP(catReached, lvlReached - 2);
        }
    }

    public void reward_hint(int catIn)
    {
        // Categories 0 and 1 give 1 hint, 2 through 15 give 2, and 16 onwards give 3; the new
        // total is stored immediately.
        if (catIn < 2)
            hints = hints + 1;
        else
        {
            if (catIn < 16)
                hints = hints + 2;
            else
                hints = hints + 3;
        }
        PlayerPrefs.SetInt("hints", hints);
    }

    public void get_Hints(int hintQuant)
    {
        hints = hints + hintQuant;
        PlayerPrefs.SetInt("hints", hints);
    }

    public void get_No_Ads()
    {
        adsDissabled = true;
        PlayerPrefs.SetString("adsDissabled", BoolToStr(adsDissabled));
    }

   
    public void rankup()
    {

    }
    void Update()
    {
        
    }

    //EU stuff I guess? dnno if needed or not tbh
    public void CheckEU()
    {
        // Queried only while no answer is stored; an in-region answer leaves euStatusSet false, so
        // the lookup repeats on later frontier solves.
        if (euStatusSet == false)
            StartCoroutine(CheckIsInEEAOrUnknown());
    }

    IEnumerator CheckIsInEEAOrUnknown()
    {
        EUClass myObject;
        myObject = new EUClass();
        WWW www = new WWW("https://adservice.google.com/getconfig/pubvendors");
        while (!www.isDone)
            yield return null;
        // On a failed request nothing changes, and currEUState keeps its previous value.
        if (string.IsNullOrEmpty(www.error))
        {
            myObject = JsonUtility.FromJson<EUClass>(www.text);
            Debug.Log("EU STAUS = " +myObject.is_request_in_eea_or_unknown);
            if (myObject.is_request_in_eea_or_unknown)
            {
                Debug.Log("EU");
                currEUState = euState.EU;
            }
            else
            {
                Debug.Log("Not EU");
                currEUState = euState.NotEU;
                // The response arrives after solve_level has already saved, so these flags reach
                // PlayerPrefs only at a later save_game.
                euStatusSet = true;
                euAllowedAds = true;
                notInEU = true;
            }
        }
    }
    string BoolToStr(bool boolIn)
    {
        if (boolIn)
            return "TRUE";
        return "FALSE";
    }
    bool StrToBool(string strIn)
    {
        if (strIn == "TRUE")
            return true;
        return false;
    }


}
/// <summary>
/// JsonUtility matches fields by name, so is_request_in_eea_or_unknown must keep the response's
/// exact key name.
/// </summary>
[System.Serializable]
public class EUClass
{
    public bool is_request_in_eea_or_unknown;

}
