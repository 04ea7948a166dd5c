// The engine's part that the scene and prefab files would hold: builds the Boot and Game scenes in
// code, with every field filled and every button wired as the editor would have them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the Boot and Game object trees in code, fills each component's fields and wires every
/// button to its handler. Start resets the host, points prefs at a file, registers Game by name,
/// builds Boot and runs 1.5 seconds of frames so Boot can load Game. Game puts everything under a
/// Canvas root: the managers, a header, twelve inactive screens and the overlays, plus a separate
/// inactive Prefabs holder. The small helpers Node, Screen, Popup, Label and Btn create named
/// objects, and Popup also records each overlay in popups, which Player.Screen reads to list what
/// is open.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Overlays whose active state Player.Screen reports; Game clears the list first so a rebuild
    /// doesn't keep objects from an earlier build.
    /// </summary>
    public static readonly List<GameObject> popups = new List<GameObject>();

    /// <summary>A fresh start: clears the engine, keeps prefs in the given file, builds Boot and runs
    /// the frames until the Game scene has loaded.</summary>
    public static void Start(string prefsPath)
    {
        // The reset runs before the prefs path is set and the scene is registered, so every start
        // begins from an empty engine.
        Host.Reset();
        PlayerPrefs.path = prefsPath;
        // Game is only registered here, not built; it comes into being when Boot loads the scene
        // named Game.
        Host.RegisterScene("Game", Game);
        Host.Build(Boot);
        // 1.5 seconds of frames give Boot time to load Game before the start program prints the
        // first screen.
        Host.Run(1.5f);
    }

    public static void Boot()
    {
        // The three Boot objects are roots with no parent.
        Node("Boot", null).AddComponent<init_load>();
        Node("Brandings", null).AddComponent<brandings>();
        Node("Logger", null).AddComponent<Logger>();
    }

    public static void Game()
    {
        popups.Clear();
        // Every Game object hangs under Canvas except the Prefabs holder, so Canvas is the root of
        // the scene's visible tree.
        Transform canvas = Node("Canvas", null).transform;
        Node("Words_data_base", canvas).AddComponent<Words_data_base>();
        Node("IAPManager", canvas).AddComponent<IAPManager>();

        Sound_Manager sound = Node("Sound_Manager", canvas).AddComponent<Sound_Manager>();
        sound.Music_source = Node("Music", sound.transform).AddComponent<AudioSource>();
        sound.sound_source = Node("Sounds", sound.transform).AddComponent<AudioSource>();
        sound.music_on = sound.sfx_on = true;
        sound.background_music = new AudioClip("background_music");
        sound.back_btn = new AudioClip("back");
        sound.complete_lvl = new AudioClip("complete");
        sound.pack_comp = new AudioClip("pack");
        sound.menu_btn = new AudioClip("menu");
        sound.restart = new AudioClip("restart");
        sound.tileselect = new AudioClip("select");
        sound.usehint = new AudioClip("hint");
        sound.wordfound = new AudioClip("found");

        GUI_manager gui = Node("GUI_manager", canvas).AddComponent<GUI_manager>();
        Game_Manager gm = Node("Game_Manager", canvas).AddComponent<Game_Manager>();
        // SolveLevel is added to the manager's own object and handed to it through solveLevel.
        gm.solveLevel = gm.gameObject.AddComponent<SolveLevel>();
        // Letters A to Z in order, so index 0 is "A" and index 25 is "Z"; both sprite arrays
        // follow the same index.
        gm.language_letters = Enumerable.Range(0, 26).Select(i => ((char)('A' + i)).ToString()).ToArray();
        gm.unpressed_letters = gm.language_letters.Select(l => new Sprite(l)).ToArray();
        gm.pressed_letters = gm.language_letters.Select(l => new Sprite(l)).ToArray();
        gm.style = new GUIStyle();

        // Header
        Transform header = Node("Header", canvas).transform;
        // The back button calls gui.back_btn, and only its Image is handed to the GUI manager.
        gui.Back_btn = Btn("back", header, gui.back_btn).GetComponent<Image>();
        gui.back_sprite = new Sprite("back");
        gui.home_Sprite = new Sprite("home");
        gui.setting_sprite = new Sprite("settings");
        gui.hints_amount = Label("hints_amount", header);
        Level_text_script titles = header.gameObject.AddComponent<Level_text_script>();
        titles.Cat_Text = Label("category", header);
        titles.Lvl_Text = Label("level", header);
        titles.Cat_Pic_Obj = Node("category_picture", header);
        titles.Cat_Pic = titles.Cat_Pic_Obj.AddComponent<Image>();
        // Thirty pictures named category1 to category30, one for each of the thirty category
        // buttons made below.
        titles.cat_Sprite = Enumerable.Range(1, 30).Select(i => new Sprite("category" + i)).ToArray();

        Loading loading = Node("Loading", canvas).AddComponent<Loading>();
        // The blackout is a popup, so Player.Screen lists it whenever it is active; its curve
        // falls from 1 at the start to 0 at the end.
        loading.loadingObj = Popup("blackout", canvas);
        loading.image = loading.loadingObj.AddComponent<Image>();
        loading.animationCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        gui.blackOutLoading = loading;

        // Screens, all hidden until GUI_manager shows one
        gui.logo_scene = Screen("logo", canvas);
        gui.category_scene = Screen("cat", canvas);
        gui.levels_scene = Screen("levels", canvas);
        gui.gameplay_scene = Screen("gameplay", canvas);
        gui.watch_ad_scene = Screen("watch_ad", canvas);
        gui.setting_scene = Screen("setting_scene", canvas);
        gui.finish_scene = Screen("finish_scene", canvas);
        gui.out_hints_scene = Screen("out_hints_scene", canvas);
        gui.paused_scene = Screen("paused_scene", canvas);
        gui.confirm_quit_scene = Screen("confirm_quit_scene", canvas);
        gui.shop_scene = Screen("shop", canvas);
        gui.mail_scene = Screen("mail", canvas);

        // Logo
        Btn("play", gui.logo_scene, () => gui.show_screen("cat"));
        // Btn gets no click here because the listener needs the disabler, which is only added
        // next.
        Button rate = Btn("rate", gui.logo_scene, null);
        Rating_btn_disabler rating = rate.gameObject.AddComponent<Rating_btn_disabler>();
        rating.rating_btn = rate.GetComponent<Image>();
        rate.onClick.AddListener(rating.click_btn);
        gui.logo_scene.gameObject.AddComponent<VersionNbr>().version_Text = Label("version", gui.logo_scene);

        // Categories
        Category_manager categories = gui.category_scene.gameObject.AddComponent<Category_manager>();
        gui.CM = categories;
        // Range hands each lambda its own i, so cat1 selects category 1 and cat30 category 30,
        // which fits select_category counting from 1.
        categories.categories = Enumerable.Range(1, 30).Select(i => Btn("cat" + i, gui.category_scene, () => categories.select_category(i))).ToArray();

        // Levels
        Levels_manager levels = gui.levels_scene.gameObject.AddComponent<Levels_manager>();
        // The same ScrollRect fills both scrollRect and SR.
        levels.scrollRect = levels.SR = gui.levels_scene.gameObject.AddComponent<ScrollRect>();
        levels.lvls20_container = Node("levels", gui.levels_scene);
        levels.lvls10_container = Node("levels10", gui.levels_scene);
        levels.content1 = levels.lvls20_container.transform;
        levels.content2 = levels.lvls10_container.transform;
        levels.catTitle = Label("category_title", gui.levels_scene);
        levels.catSize = Label("category_size", gui.levels_scene);
        // Ten tabs, named level1 to level10, all inside the levels container; Tab's index counts
        // from 0, so level1 starts game 0.
        levels.levels20 = Enumerable.Range(0, 10).Select(i => Tab(i, levels)).ToArray();

        // Gameplay
        Transform board = Node("board", gui.gameplay_scene).transform;
        // At scale 0.008, a tile's 240-unit box spans about 1.92 world units.
        board.localScale = new Vector3(0.008f, 0.008f, 1);
        gm.area_container = board;
        // The floor is a solid collider 2000 by 100 at local (250, -60) under the board, which the
        // tiles' rigidbodies can rest on.
        BoxCollider2D floor = Node("floor", board).AddComponent<BoxCollider2D>();
        floor.transform.localPosition = new Vector3(250, -60, 0);
        floor.size = new Vector2(2000, 100);
        Button hint = Btn("hint", gui.gameplay_scene, gm.use_hint);
        Hint_btn_animation pulse = hint.gameObject.AddComponent<Hint_btn_animation>();
        pulse.delay = 5;
        pulse.scale_to = new Vector3(1.1f, 1.1f, 1);
        Button freeHint = Btn("free_hint", gui.gameplay_scene, gm.free_hint_requested);
        // The hint and free_hint buttons are handed over together as hintObjects.
        gm.hintObjects = new[] { hint.gameObject, freeHint.gameObject };
        gm.restartBtn = Btn("restart", gui.gameplay_scene, gm.restart_level).GetComponent<Image>();
        gm.IS = gui.gameplay_scene.gameObject.AddComponent<input_script>();
        gm.IS.input_txt = Label("word", gui.gameplay_scene);
        gm.SB = Node("hint_boxes", gui.gameplay_scene).AddComponent<ShowHintBoxes>();

        // Prefabs, under an inactive holder so they don't run
        Transform prefabs = Node("Prefabs", null, false).transform;
        gm.Letter_tile = LetterTile(prefabs);
        gm.gridTriggerBase = Node("gridTriggerBase", prefabs);
        GridTrigger trigger = gm.gridTriggerBase.AddComponent<GridTrigger>();
        trigger.collider = gm.gridTriggerBase.AddComponent<BoxCollider2D>();
        // Marked as a trigger, so tiles overlap this 10 by 10 box instead of colliding with it.
        trigger.collider.isTrigger = true;
        trigger.collider.size = new Vector2(10, 10);
        GameObject hintTile = Node("hint_tile", prefabs);
        hintTile.AddComponent<Image>();
        Node("Image", hintTile.transform, false).AddComponent<Image>();
        // One hint display per board size from 2x2 to 7x7, named hints4 to hints49, with twelve
        // letters to a line, scale 0.4 and spacing 0.5.
        int[] sizes = { 4, 9, 16, 25, 36, 49 };
        gm.SB.prefs = sizes.Select(s =>
        {
            HintDisplay display = Node("hints" + s, gm.SB.transform).AddComponent<HintDisplay>();
            display.maxSize = s;
            display.lettersToLine = 12;
            display.baseTile = hintTile;
            display.parentObj = display.gameObject;
            display.spacingLR = display.spacingUD = 0.5f;
            display.scale = 0.4f;
            return display;
        }).ToArray();

        // Finish
        gm.FS = gui.finish_scene.gameObject.AddComponent<finish_screen_snimations>();
        randomTitle title = Node("randomTitle", canvas).AddComponent<randomTitle>();
        title.Finishtext = Label("finish_title", gui.finish_scene);
        title.words = new[] { "GREAT!", "WELL DONE!", "AWESOME!", "BRILLIANT!" };
        title.packword = "CATEGORY COMPLETE!";
        // One rank display on the finish screen and one on the category screen; their
        // rank_text_shadow labels are left out by Player.Screen.
        gm.rankScripts = new[] { Rank(gui.finish_scene), Rank(gui.category_scene) };
        RankEffect effect = Node("rank_icon", gui.finish_scene).AddComponent<RankEffect>();
        effect.particles = effect.gameObject.AddComponent<ParticleSystem>();
        // The curve rises from 0 to 1 at the halfway point and falls back to 0.
        effect.aniamtion = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        effect.scaleOffset = new Vector3(0.2f, 0.2f, 0);
        Button next = Btn("continue", gui.finish_scene, gui.continue_btn);
        next.gameObject.AddComponent<Stars_Animation>().scale_to = new Vector3(1.1f, 1.1f, 1);

        // Out of hints, shop
        Btn("shop", gui.out_hints_scene, () => gui.show_screen("shop"));
        ShopMenu shop = gui.shop_scene.gameObject.AddComponent<ShopMenu>();
        // One button per IAPKey name, so each name serves as both the button name and the product
        // id; foreach gives each lambda its own product.
        foreach (string product in Enum.GetNames(typeof(IAP.IAPKey)))
            Btn(product, gui.shop_scene, () => shop.PurchaseItem(product));
        // Find looks up the wordpuzzleremoveads button that the loop just made, so this line has
        // to come after the loop.
        shop.removeAdsButton = gui.shop_scene.Find("wordpuzzleremoveads").gameObject;
        Btn("free_hint_store", gui.shop_scene, gm.free_hint_requested_Store);

        // Settings
        Settings_script settings = gui.setting_scene.gameObject.AddComponent<Settings_script>();
        settings.music_slider = Node("music", gui.setting_scene).AddComponent<Slider>();
        // The listener drops the float and calls the handler; Player.Set invokes onValueChanged
        // after assigning the value, so typed set commands reach it.
        settings.music_slider.onValueChanged.AddListener(v => settings.onMusic_change());
        settings.sound_slider = Node("sound", gui.setting_scene).AddComponent<Slider>();
        settings.sound_slider.onValueChanged.AddListener(v => settings.onSound_change());
        Btn("mute_music", gui.setting_scene, sound.mute_music);
        Btn("mute_sounds", gui.setting_scene, sound.mute_sounds);
        Btn("privacy", gui.setting_scene, settings.privacy_btn);
        Btn("terms", gui.setting_scene, settings.terms_btn);
        Btn("contact", gui.setting_scene, settings.contact_btn);
        Btn("mail", gui.setting_scene, gm.contact);
        Btn("gdpr", gui.setting_scene, settings.onShow_GDPR);
        Btn("restore", gui.setting_scene, settings.restore_btn);
        // The button named reset calls gm.restore, while the one named restore calls
        // settings.restore_btn.
        Btn("reset", gui.setting_scene, gm.restore);

        // Mail
        SendMailScript mail = gui.mail_scene.gameObject.AddComponent<SendMailScript>();
        mail.subject_field = Node("subject", gui.mail_scene).AddComponent<InputField>();
        mail.mail_field = Node("message", gui.mail_scene).AddComponent<InputField>();
        Btn("send", gui.mail_scene, mail.send);
        Btn("support", gui.mail_scene, mail.send_mail);
        mail.loading_send = Node("sending", gui.mail_scene);
        // The sending overlay is created active and added to popups directly, so Player.Screen
        // lists it for as long as it stays active.
        popups.Add(mail.loading_send);
        mail.send_status = Label("send_status", mail.loading_send.transform);
        mail.send_output = Label("send_output", mail.loading_send.transform);

        // Quit
        Btn("no", gui.confirm_quit_scene, gui.back_from_quit);
        Btn("yes", gui.confirm_quit_scene, gui.quit_game);

        // Popups and overlays
        gm.gdprPoppup = settings.gdprObj = Popup("gdpr", canvas);
        Label("gdpr_text", gm.gdprPoppup.transform, "May we show you personalised ads?");
        Btn("agree", gm.gdprPoppup.transform, () => gm.SetGDPR(true));
        Btn("disagree", gm.gdprPoppup.transform, () => gm.SetGDPR(false));
        gm.noAdPop = Popup("no_ad", canvas);
        // Both no-ad variants start inactive inside the no_ad popup, each with its own message,
        // and they share one close button.
        gm.noAdPopGame = Node("no_ad_game", gm.noAdPop.transform, false);
        Label("no_ad_game_text", gm.noAdPopGame.transform, "No video right now. Try again later.");
        gm.noAdPopStore = Node("no_ad_store", gm.noAdPop.transform, false);
        Label("no_ad_store_text", gm.noAdPopStore.transform, "No video right now. Visit the shop later.");
        Btn("close_no_ad", gm.noAdPop.transform, gm.hide_rewardFail);
        gm.tutorialObject = Tutorial("tutorial", canvas, "Drag across touching letters to spell a word.");
        gm.tutorialObject2 = Tutorial("tutorial2", canvas, "No way to finish now. Press restart to try again.");
        gui.houseAds = Popup("house_ad", canvas).transform;
        gui.houseAdsHolder = gui.houseAds.gameObject.AddComponent<MultiHouseAd>();
    }

    /// <summary>
    /// Deactivating after parenting also hides the object's children, since an inactive parent
    /// keeps active children out of the hierarchy; this is how screen and popup contents stay
    /// hidden.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        if (!active) go.SetActive(false);
        return go;
    }

    static Transform Screen(string name, Transform parent) { return Node(name, parent, false).transform; }

    static GameObject Popup(string name, Transform parent)
    {
        GameObject go = Node(name, parent, false);
        popups.Add(go);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // Labels start with the given text, empty by default, and Player.Screen skips empty texts.
        Text t = Node(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction click)
    {
        GameObject go = Node(name, parent);
        // Every button gets an Image, so callers can reach its graphic through
        // GetComponent<Image>.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // A null click leaves onClick empty, for buttons whose listener is added later, like rate.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static RankScript Rank(Transform parent)
    {
        RankScript rank = Node("rank", parent).AddComponent<RankScript>();
        rank.rank_txt = Label("rank_text", rank.transform);
        rank.rank_stxt = Label("rank_text_shadow", rank.transform);
        rank.scorebreakdown = Label("rank_score", rank.transform);
        rank.progressBar = Node("rank_bar", rank.transform).AddComponent<Image>();
        rank.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        return rank;
    }

    static GameObject Tutorial(string name, Transform parent, string text)
    {
        GameObject go = Popup(name, parent);
        Label(name + "_text", go.transform, text);
        TutorialAnimation animation = go.AddComponent<TutorialAnimation>();
        animation.rectObj = Node("pointer", go.transform).transform;
        // One tile Image per id, in the same order as tileIDs, all under the tutorial popup.
        animation.imageTiles = new[] { 2, 0, 19 }.Select(i => Node("tile", go.transform).AddComponent<Image>()).ToArray();
        animation.tileIDs = new[] { 2, 0, 19 };
        // Four pointer points: three along a row at x 0, 100 and 200, then one at y 100 above the
        // last.
        animation.lerpPossitions = new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(200, 0), new Vector2(200, 100) };
        Btn("close_tutorial", go.transform, animation.close_tutorial);
        return go;
    }

    static Level_Tab_control Tab(int index, Levels_manager levels)
    {
        Button button = Btn("level" + (index + 1), levels.lvls20_container.transform, () => levels.start_game(index));
        Level_Tab_control tab = button.gameObject.AddComponent<Level_Tab_control>();
        // The button's Image fills both tab and btn.
        tab.tab = tab.btn = button.GetComponent<Image>();
        tab.lvl_txt = Label("level_text", tab.transform, "LEVEL " + (index + 1));
        tab.lvl_txt_shadow = Label("level_text_shadow", tab.transform, "LEVEL " + (index + 1));
        tab.solved_text = Label("solved_text", tab.transform);
        tab.solved_text_shadow = Label("solved_text_shadow", tab.transform);
        tab.open_img = new Sprite("open");
        tab.locked_img = new Sprite("locked");
        tab.complete_img = new Sprite("complete");
        // Makes a holder named like 3x3 with size times size letter images under it, and passes
        // the holder back through set.
        Image[] Set(int size, out GameObject set)
        {
            GameObject s = Node(size + "x" + size, tab.transform);
            set = s;
            return Enumerable.Range(0, size * size).Select(i => Node("letter", s.transform).AddComponent<Image>()).ToArray();
        }
        // set1 to set6 hold the 2x2 to 7x7 grids, with 4 up to 49 images, the same sizes as the
        // hint displays.
        tab.letters2x2 = Set(2, out tab.set1);
        tab.letters3x3 = Set(3, out tab.set2);
        tab.letters4x4 = Set(4, out tab.set3);
        tab.letters5x5 = Set(5, out tab.set4);
        tab.letters6x6 = Set(6, out tab.set5);
        tab.letters7x7 = Set(7, out tab.set6);
        return tab;
    }

    /// <summary>The letter tile: its box about 240 by 222 in its own units, gravity, and four
    /// raycasters just outside the box (up, right, left, down).</summary>
    static GameObject LetterTile(Transform parent)
    {
        GameObject tile = Node("Letter_tile", parent);
        tile.tag = "Letters";
        tile.AddComponent<Image>();
        letter_script letter = tile.AddComponent<letter_script>();
        letter.shake_duration = 0.3f;
        letter.shake_strength = 0.3f;
        BoxCollider2D box = tile.AddComponent<BoxCollider2D>();
        // With a box of 240 by 222, the raycasters at 121 and 112 sit one unit past its half sizes
        // of 120 and 111.
        box.size = new Vector2(240, 222);
        // A gravity scale of 10 pulls the tile down ten times as hard as normal gravity.
        tile.AddComponent<Rigidbody2D>().gravityScale = 10;
        Vector3[] places = { new Vector3(0, 112, 0), new Vector3(121, 0, 0), new Vector3(-121, 0, 0), new Vector3(0, -112, 0) };
        letter.raycasters = places.Select(p =>
        {
            Transform t = Node("raycaster", tile.transform).transform;
            t.localPosition = p;
            return t;
        }).ToArray();
        return tile;
    }
}
