using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The category screen: one button per category, open up to the furthest category reached.
/// </summary>
public class Category_manager : MonoBehaviour
{
    public static Category_manager Instance;

    public Button[] categories;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Button i is category i + 1; catReached counts from 0, so categories past it are locked.
    /// </summary>
    public void show_locked()
    {
        for (int i = 0; i < categories.Length; i++)
        {
            categories[i].interactable = i <= user_data.Instance.catReached;
        }
    }

    /// <summary>
    /// category counts from 1, like user_data.current_category.
    /// </summary>
    public void select_category(int category)
    {
        Sound_Manager.Instance.play_sfx("menu");
        user_data.Instance.current_category = category;
        // Levels_manager.Instance is set only once the levels screen has started, so the screen's
        // own component is used.
        GUI_manager.Instance.levels_scene.GetComponent<Levels_manager>().set_levels_images(category);
        GUI_manager.Instance.show_screen("levels");
    }
}
