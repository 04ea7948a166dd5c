/*
 * Singleton that fills the gameplay header with the current category's title and picture and the
 * level number, or clears them. Levels_manager.start_game calls add_category and then add_level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_text_script : MonoBehaviour {

    public Text Cat_Text;
    public Text Lvl_Text;

    public Image Cat_Pic;
    public GameObject Cat_Pic_Obj;
    public Sprite[] cat_Sprite;

    public static Level_text_script Instance = null;

    private int last_added = 0;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        clear_text(2);
    }

    /// <summary>
    /// num is 1-based: num - 1 indexes both the title list and cat_Sprite, so num 1 uses entry 0.
    /// </summary>
    public void add_category(int num)
    {
        Cat_Text.text = Words_data_base.gameLevelContainer.GetTitle(num - 1);        
        Cat_Pic.sprite = cat_Sprite[num - 1];
        Cat_Pic_Obj.SetActive(true);
        last_added = num;
    }    

    public void add_level(int num)
    {
        Lvl_Text.text = "LEVEL: " + num.ToString();     
        Cat_Pic_Obj.SetActive(true);
    }    

    /// <summary>
    /// num is not read; every header field is cleared and the picture is hidden.
    /// </summary>
    public void clear_text(int num)
    {
        Lvl_Text.text = string.Empty;
        Cat_Text.text = string.Empty;
        Cat_Pic_Obj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
