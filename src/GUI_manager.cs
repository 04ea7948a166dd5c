/*
 * Drives the game's menus by keeping one screen active at a time, chosen by a string key held in
 * cur_scene. show_screen hides the current screen, remembers it in to_disable (unless the shop is
 * being left) and shows the requested one, setting the back button's icon and mode as it goes.
 * back_btn and the Escape/Menu handling in Update use cur_scene and to_disable to decide where
 * "back" leads. Update also animates the shown hint count toward user_data's value and times the
 * back-button debounce. continue_btn advances level and category progress and, at most once per
 * 180 seconds, shows an interstitial or a house ad in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_manager : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so it is null for any script that reads it before this component has started.
	/// </summary>
	public static GUI_manager Instance;
	/// <summary>
	/// While true, back_btn ignores every press; continue_btn sets it when it shows the house ads.
	/// </summary>
	public bool overlay_Active;
	public Transform gameplay_scene;
	public Transform logo_scene;
	public Transform category_scene;
	public Transform levels_scene;
	public Transform watch_ad_scene;
	public Transform setting_scene;
	public Transform finish_scene;
	public Transform out_hints_scene;
	public Transform paused_scene;
	public Transform confirm_quit_scene;
	public Transform shop_scene;
	public Transform mail_scene;
	public Loading blackOutLoading;
	public Transform houseAds;
	public Category_manager CM;
	public Image Back_btn;
	public Sprite back_sprite;
	public Sprite home_Sprite;
	public Sprite setting_sprite;
	/// <summary>
	/// expectedHints is the real count from user_data, and currHints is the float that is shown;
	/// Update moves currHints toward expectedHints each frame.
	/// </summary>
	private int expectedHints;
	private float currHints;
	public float lerpSpeed = 5f;
	public ParticleSystem progressSparkleParticlay;
	public Text hints_amount;
	public MultiHouseAd houseAdsHolder;

	/// <summary>
	/// Starts empty, so the first show_screen call hides nothing before it shows its screen.
	/// </summary>
	public string cur_scene = string.Empty;
	/// <summary>
	/// Key of the screen shown before the current one, which disable_me, the shop and mail back
	/// paths and back_from_quit use as their target.
	/// </summary>
	public string to_disable = string.Empty;

	/// <summary>
	/// back_btn_active and back_d form a debounce: a press sets back_d to 1 and Update counts it
	/// down to 0.
	/// </summary>
	private bool back_btn_active = false;
	private float back_d;
	/// <summary>
	/// Set when the quit confirmation is opened from the logo screen by back_btn and cleared by
	/// back_from_quit; while it is set, Update ignores Escape and Menu.
	/// </summary>
	private bool promoting_quit = false;
	private float lastAdShownAt;
	// Use this for initialization
	void Start ()
	{
		// Both counts start equal to the saved value, so the hint display does not animate at
		// launch.
		expectedHints = user_data.Instance.hints;
		currHints = user_data.Instance.hints;
		hints_amount.text = string.Empty + user_data.Instance.hints;
		Instance = this;
		lastAdShownAt = Time.time;
		show_screen ("logo");
	}

	/// <summary>
	/// Hides only the screen named in to_disable, using the same keys as show_screen; an empty or
	/// unknown key does nothing, and cur_scene is left unchanged.
	/// </summary>
	public void disable_me(){
		switch (to_disable) {
		case "gameplay":
			gameplay_scene.gameObject.SetActive (false);
			break;
		case "logo":
			logo_scene.gameObject.SetActive (false);
			break;
		case "cat":
			category_scene.gameObject.SetActive (false);
			break;
		case "levels":
			levels_scene.gameObject.SetActive (false);
			break;
		case "watch_ad":
			watch_ad_scene.gameObject.SetActive (false);
			break;
		case "setting_scene":
			setting_scene.gameObject.SetActive (false);
			break;
		case "finish_scene":
			finish_scene.gameObject.SetActive (false);
			break;
		case "out_hints_scene":
			out_hints_scene.gameObject.SetActive (false);
			break;
		case "paused_scene":
			paused_scene.gameObject.SetActive (false);
			break;
		case "confirm_quit_scene":
			confirm_quit_scene.gameObject.SetActive (false);
			break;
		case "shop":
			shop_scene.gameObject.SetActive (false);
			break;
		case "mail":
			mail_scene.gameObject.SetActive (false);
			break;
		default:
			break;
		}
	}
	public void show_screen(string sce){
		//close all
		switch (cur_scene) {
		case "gameplay":
			gameplay_scene.gameObject.SetActive (false);
			break;
		case "logo":
			logo_scene.gameObject.SetActive (false);
			break;
		case "cat":
			// Before the category or levels screen is hidden, its manager is refreshed, because
			// both screens are shown again with fresh state.
			Category_manager.Instance.show_locked ();
			category_scene.gameObject.SetActive (false);
			break;
		case "levels":
			Levels_manager.Instance.start_level_selection ();
			levels_scene.gameObject.SetActive (false);
			break;
		case "watch_ad":
			watch_ad_scene.gameObject.SetActive (false);
			break;
		case "setting_scene":
			setting_scene.gameObject.SetActive (false);
			break;
		case "finish_scene":
			finish_scene.gameObject.SetActive (false);
			Level_text_script.Instance.clear_text (1);
			break;
		case "out_hints_scene":
			out_hints_scene.gameObject.SetActive (false);
			break;
		case "paused_scene":
			paused_scene.gameObject.SetActive (false);
			break;
		case "confirm_quit_scene":
			confirm_quit_scene.gameObject.SetActive (false);
			break;
		case "shop":
			shop_scene.gameObject.SetActive (false);
			break;
		case "mail":
			mail_scene.gameObject.SetActive (false);
			break;
		default:
			break;
		}
		//turn on setected
		if (cur_scene != "shop"){
			// When the shop is being left, to_disable keeps the screen from before the shop, so
			// back never bounces between the shop and the screen it was opened from.
			to_disable = cur_scene;
		}
		cur_scene = sce;
		// For an unknown key, cur_scene is still updated but no screen is shown and the back
		// button keeps its old mode.
		switch (sce) {
		case "gameplay":
			change_back_btn ("gameplay");
			gameplay_scene.gameObject.SetActive (true);
			break;
		case "logo":
			// On the logo screen the button gets the settings icon and mode, so pressing it opens
			// settings instead of going back.
			change_back_btn ("settings");
			logo_scene.gameObject.SetActive (true);
			break;
		case "cat":
			change_back_btn ("back");
			category_scene.gameObject.SetActive (true);
			// show_locked runs after activation, on the component attached to the screen object
			// itself.
			category_scene.gameObject.GetComponent<Category_manager> ().show_locked ();
			break;
		case "levels":
			change_back_btn ("back");
			levels_scene.gameObject.SetActive (true);
			levels_scene.gameObject.GetComponent<Levels_manager> ().check_resolved_levels ();
			break;
		case "watch_ad":
			change_back_btn ("back");
			watch_ad_scene.gameObject.SetActive (true);
			break;
		case "setting_scene":
			change_back_btn ("back");
			setting_scene.gameObject.SetActive (true);
			break;
		case "finish_scene":
			change_back_btn ("back");
			finish_scene.gameObject.SetActive (true);
			break;
		case "out_hints_scene":
			change_back_btn ("back");
			out_hints_scene.gameObject.SetActive (true);
			break;
		case "paused_scene":
			change_back_btn ("back");
			paused_scene.gameObject.SetActive (true);
			break;
		case "confirm_quit_scene":
			change_back_btn ("back");
			confirm_quit_scene.gameObject.SetActive (true);
			break;
		case "shop":
			change_back_btn ("back");
			shop_scene.gameObject.SetActive (true);
			Debug.Log ("Shop");
			break;
		case "mail":
			change_back_btn ("back");
			mail_scene.gameObject.SetActive (true);
			Debug.Log ("Mail");
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Sets the back button icon and stores the mode in back_mode, which back_btn reads. Any other
	/// string still overwrites back_mode, after which back_btn ignores presses.
	/// </summary>
	public void change_back_btn(string t){
		if (t == "back") {
			Back_btn.sprite = back_sprite;
		} else if (t == "settings") {
			Back_btn.sprite = setting_sprite;
		} else if (t == "gameplay"){
			Back_btn.sprite = home_Sprite;
		}
		back_mode = t;
	}
	/// <summary>
	/// Handles the back button and the keyboard back action: it plays a sound, starts the
	/// one-second debounce and picks the previous screen from a fixed map, keyed by cur_scene.
	/// </summary>
	public void back_btn (){
		if (overlay_Active) {
			return;
		}
		if (back_mode == "back" || back_mode == "gameplay") {
			if (back_btn_active) {
				return;
			}
			Sound_Manager.Instance.play_sfx ("back");
			back_d = 1f;
			back_btn_active = true;
			switch (cur_scene) {
			case "gameplay":
				// On gameplay the board is reset only while the level is unsolved, and no screen
				// change happens here.
				if (!Game_Manager.Instance.solved) {
					Game_Manager.Instance.reset_board ();
				}
				Level_text_script.Instance.clear_text (2);
				break;
			case "logo":
				promoting_quit = true;
				show_screen ("confirm_quit_scene");
				Application.Quit ();
				break;
			case "cat":
				show_screen ("logo");
				Level_text_script.Instance.clear_text (2);
				break;
			case "levels":
				show_screen ("cat");
				Level_text_script.Instance.clear_text (2);
				break;
			// The watch_ad and confirm_quit_scene cases only get the sound and the debounce.
			case "watch_ad":
				break;
			case "setting_scene":
				show_screen ("logo");
				break;
			case "finish_scene":
				show_screen ("levels");
				break;
			case "out_hints_scene":
				show_screen ("gameplay");
				break;
			case "paused_scene":
				show_screen ("levels");
				break;
			case "confirm_quit_scene":
				break;
			case "shop":
				// Example: gameplay, then out_hints_scene, then shop leaves to_disable as
				// "out_hints_scene", so back from the shop goes straight to gameplay.
				if (to_disable == "out_hints_scene") {
					show_screen ("gameplay");
				} else {
					show_screen (to_disable);
				}
				break;
			case "mail":
				show_screen (to_disable);
				break;
			default:
				break;
			}
		} else if (back_mode == "settings") {
			// Settings mode skips the debounce and does not read cur_scene.
			Sound_Manager.Instance.play_sfx ("menu");
			show_screen ("setting_scene");
		}
	}
	public void back_from_quit (){
		Sound_Manager.Instance.play_sfx ("back");
		promoting_quit = false;
		Debug.Log (to_disable);
		// After the quit prompt is opened from the logo, to_disable is "logo", so this returns
		// there.
		show_screen (to_disable);
	}
	public void continue_btn (){
		Sound_Manager.Instance.play_sfx ("menu");
		// Levels count from 0, so level 9 is the tenth and last, and the text shows level + 1.
		// Category 30 is handled as the final one: finishing its last level returns to the logo
		// without unlocking anything.
		if (user_data.Instance.current_category != 30) {
			if (user_data.Instance.current_level == 9) {
				// Example: finishing category 4, level 9 sets current_category to 5, calls
				// unlock_category(4) and resets the level to 0.
				user_data.Instance.current_category++;
				user_data.Instance.unlock_category (user_data.Instance.current_category - 1);
				user_data.Instance.current_level = 0;
				Debug.Log ("****finished****");
				show_screen ("cat");
				Level_text_script.Instance.clear_text (2);
			} else {
				user_data.Instance.current_level += 1;
				show_screen ("gameplay");
				Game_Manager.Instance.start_match (user_data.Instance.current_level);
				Level_text_script.Instance.add_category (user_data.Instance.current_category);
				Level_text_script.Instance.add_level (user_data.Instance.current_level + 1);
			}
		} else {
			if (user_data.Instance.current_level == 9) {
				show_screen ("logo");
			} else {
				user_data.Instance.current_level += 1;
				show_screen ("gameplay");
				Game_Manager.Instance.start_match (user_data.Instance.current_level);
				Level_text_script.Instance.add_category (user_data.Instance.current_category);
				Level_text_script.Instance.add_level (user_data.Instance.current_level + 1);
			}
		}
		// Ads are tried only when more than 180 seconds have passed since the last try, counted
		// from Start at first.
		if (Time.time - lastAdShownAt > 180) {
			lastAdShownAt = Time.time;
			// houseAd alternates between tries: when it is false an interstitial is shown, and
			// when it is true the house ads overlay is shown, but only if any are available. The
			// flag flips either way.
			if (!user_data.Instance.houseAd) {
				GameObject.Find ("Brandings").GetComponent<brandings> ().show_inter ();
			}
			if (user_data.Instance.houseAd && houseAdsHolder.AreAds ()) {
				houseAds.gameObject.SetActive (true);
				Instance.overlay_Active = true;
				brandings.instance.destroy_banner ();
			}
			user_data.Instance.houseAd = !user_data.Instance.houseAd;
			user_data.Instance.addelay = 3;
			blackOutLoading.InitLoad ();
		}
	}
	public void quit_game (){
		Application.Quit ();
	}
	private string back_mode;
	// Update is called once per frame
	void Update ()
	{
		// Example at lerpSpeed 5: the count rises at 25 per second while more than 15 behind, at
		// 15 per second while more than 5 behind, and at 5 per second after that. Falling is
		// always at 5 per second, and the clamps stop it overshooting.
		expectedHints = user_data.Instance.hints;

		if (currHints < expectedHints){
			if (expectedHints - currHints > 15) {
				currHints += Time.deltaTime * lerpSpeed * 5;
			}
			else if (expectedHints - currHints > 5) {
				currHints += Time.deltaTime * lerpSpeed * 3;
			}
			else
			{
				currHints += Time.deltaTime * lerpSpeed;
			}
			if (currHints >= expectedHints)
			{
				currHints = expectedHints;
			}
		}
		if (currHints > expectedHints){
			currHints -= Time.deltaTime * lerpSpeed;
			if (currHints <= expectedHints)
			{
				currHints = expectedHints;
			}
		}

		// The float is truncated, so 7.9 shows as 7.
		hints_amount.text = string.Empty + ((int)currHints).ToString();
		if (progressSparkleParticlay != null){
			var em = progressSparkleParticlay.emission;
			// Sparkles emit only while the shown count is still moving toward the real one.
			if (currHints != expectedHints){
				em.rateOverTime = 20f;
			}
			else{
				em.rateOverTime = 0f;
			}
		}

		if (back_btn_active) {
			back_d -= Time.deltaTime;
			if (back_d <= 0) {
				back_btn_active = false;
			}
		}
		if (Input.GetKeyDown (KeyCode.Menu) || Input.GetKeyDown (KeyCode.Escape)) {
			if (!promoting_quit) {
				// Escape and Menu do nothing while the no-ad panel, the house ads or the GDPR
				// popup is up.
				if (Game_Manager.Instance.noAdActive || houseAds.gameObject.active || Game_Manager.Instance.gdprPoppup.active) {
					return;
				}
				// Logo opens the quit prompt, the quit prompt closes itself, and every other
				// screen uses back_btn, including its overlay check and debounce.
				if (cur_scene == "logo") {
					Sound_Manager.Instance.play_sfx ("menu");
					show_screen ("confirm_quit_scene");
				} else if (cur_scene == "confirm_quit_scene") {
					back_from_quit ();
				} else {
					back_btn ();
				}
			}
		}
	}
}
