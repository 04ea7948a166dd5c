/*
 * Removes the rating button once the player has rated. Clicking it runs the rating action and then
 * destroys this object, and if user_data.rated is 1 when it is enabled, it is destroyed at once.
 * Start shows normal_btn and hides centerd_btn when both are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rating_btn_disabler : MonoBehaviour {

    public bool replace = false;
    public Sprite replacement;
    public Image rating_btn;
    public GameObject normal_btn;
    public GameObject centerd_btn;

    bool activated = false;

	// Use this for initialization
	void Start () {
         if(normal_btn != null && centerd_btn != null)
         {
             normal_btn.SetActive(true);
             centerd_btn.SetActive(false);
         }
	}

    public void click_btn()
    {
        brandings.instance.rate_btn();
        Destroy(gameObject);
    }

    void OnEnable()
    {
        if(user_data.Instance.rated == 1)
        {
            Destroy(gameObject);
        }
    }
}
