using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the finished game, through the scenes the start program builds.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// First throws InvalidOperationException when no component of type T has that name, so a wrong
    /// or missing name fails the test there rather than giving null.
    /// </summary>
    static T Find<T>(string name) where T : Component { return Host.FindAll<T>().First(c => c.name == name); }
    static string TextOf(string name) { return Find<Text>(name).text; }

    /// <summary>The smallest scale that the button's pulse reaches in the 5 s after the given seconds.</summary>
    static float LeastScale(string button, float seconds)
    {
        // The transform is looked up before the wait, so the same button object is still sampled
        // after the given seconds have run.
        Transform pulsing = Find<Button>(button).transform;
        Host.Run(seconds);
        float least = float.MaxValue;
        // Samples 300 single frames after the wait and keeps the smallest x scale; a result of 1
        // means the button never shrank below its rest size in that window.
        for (int frame = 0; frame < 300; frame++)
        {
            Host.Frame();
            least = Math.Min(least, pulsing.localScale.x);
        }
        return least;
    }

    [Fact]
    public void Start_loads_the_game_and_shows_a_new_player_the_tutorial()
    {
        Start();
        Assert.Equal("logo", Gui.cur_scene);
        Assert.NotNull(GameObject.Find("Brandings"));
        Assert.Null(GameObject.Find("Boot"));
        Assert.Equal("Version: " + Application.version, TextOf("version"));
        Assert.Equal("0/100", Game.rankScripts[0].scorebreakdown.text);
        Assert.True(Game.tutorialObject.activeSelf && Gui.overlay_Active);
        Assert.True(Sound_Manager.Instance.Music_source.isPlaying);

        // After progress past the first level is saved, a second Start reloads from the same prefs
        // file, and the tutorial and overlay must then stay hidden.
        User.lvlReached = 1;
        User.save_game();
        Start();
        Assert.False(Game.tutorialObject.activeSelf || Gui.overlay_Active);
    }

    [Fact]
    public void Categories_open_up_to_the_furthest_reached_and_a_pick_fills_the_levels_screen()
    {
        // With catReached 1, the buttons cat1 and cat2 are open and cat3 is not.
        StartPlaying(catReached: 1);
        Tap("play");
        Assert.Equal("cat", Gui.cur_scene);
        Assert.True(Find<Button>("cat2").interactable);
        Assert.False(Find<Button>("cat3").interactable);
        Tap("cat2");
        Assert.Equal("levels", Gui.cur_scene);
        // current_category keeps the button's number (2), while
        // Level_data_is_served_by_pack_and_level gets the same Verbs title through GetTitle(1).
        Assert.Equal(2, User.current_category);
        Assert.Equal("Verbs", TextOf("category_title"));
    }

    [Fact]
    public void Levels_show_solved_open_and_locked_tabs_with_letter_previews()
    {
        // lvlReached 1 gives the first tab SOLVED, the second NOT SOLVED and the third LOCKED;
        // tapping level2 then sets current_level to 1.
        StartPlaying(lvlReached: 1);
        Tap("play", "cat1");
        Level_Tab_control[] tabs = Levels_manager.Instance.levels20;
        Assert.Equal(new[] { "SOLVED", "NOT SOLVED", "LOCKED" }, tabs.Take(3).Select(t => t.solved_text.text));
        Assert.False(tabs[2].GetComponent<Button>().interactable);
        Assert.Equal("2x2", TextOf("category_size"));
        Assert.True(tabs[0].set1.activeSelf);
        Assert.Equal("BEAR", string.Concat(tabs[0].letters2x2.Select(i => i.sprite.name)));
        Tap("level2");
        Assert.Equal("gameplay", Gui.cur_scene);
        Assert.Equal(1, User.current_level);
    }

    [Fact]
    public void Board_is_laid_from_the_level_design_with_hint_boxes_and_titles()
    {
        StartPlaying();
        OpenLevel(1, 1);
        Assert.Equal("B A\nR E", Player.Board());
        Assert.Equal("____", Player.Hints());
        Assert.Equal("Animals", TextOf("category"));
        Assert.Equal("LEVEL: 1", TextOf("level"));
    }

    [Fact]
    public void A_swiped_word_leaves_the_board_shows_in_the_hints_and_the_letters_fall()
    {
        StartPlaying(catReached: 5);
        OpenLevel(6, 1);
        // Category 6, level 1 is a 3x3 board, as the 9 letters checked after a restart show; LIME
        // is swiped along a path that leaves LEMON still findable.
        Assert.True(Swipe("LIME", new List<string> { "LEMON" }));
        Assert.Equal("_____ LIME", Player.Hints());
        string[] rows = Player.Board().Split('\n');
        // Board rows run top to bottom with letters at every second character, so after LIME
        // leaves, its four cells show as '.' gaps.
        Assert.Equal(4, rows.Sum(r => r.Count(c => c == '.')));
        // For each of the three columns, no row may hold a letter directly above a '.' in the row
        // below, which would mean the letters did not fall.
        for (int col = 0; col < 3; col++)
            Assert.False(Enumerable.Range(0, 2).Any(r => rows[r][col * 2] != '.' && rows[r + 1][col * 2] == '.'), "a letter floats over a gap");
        Assert.Equal(Color.white, Game.restartBtn.color);
        // Stars stay at 3 while no hint has been used;
        // A_hint_reveals_a_letter_and_at_zero_hints_the_shop_is_offered shows one hint dropping
        // them to 2.
        Assert.Equal(3, User.current_stars);
    }

    [Fact]
    public void Finishing_a_level_saves_progress_and_continue_opens_the_next()
    {
        StartPlaying();
        OpenLevel(1, 1);
        SolveBoard();
        Assert.Equal("finish_scene", Gui.cur_scene);
        Assert.Contains(TextOf("finish_title"), Find<randomTitle>("randomTitle").words);
        Assert.Equal(1, PlayerPrefs.GetInt("lvlReached"));
        // Finishing one level adds 10 to the rank score, against the 0/100 a new player starts
        // with.
        Assert.Equal("10/100", TextOf("rank_score"));
        // Waits 20 s on the finish screen and checks that the continue button's scale then stays
        // at 1 for the sampled frames.
        Assert.Equal(1f, LeastScale("continue", 20), 3);
        Tap("continue");
        Assert.Equal("gameplay", Gui.cur_scene);
        Assert.Equal("LEVEL: 2", TextOf("level"));
        Assert.Equal("N O\nI L", Player.Board());
    }

    [Fact]
    public void Restart_lays_the_level_again()
    {
        StartPlaying(catReached: 5);
        OpenLevel(6, 1);
        Swipe("LIME", new List<string> { "LEMON" });
        Tap("restart");
        Assert.DoesNotContain(".", Player.Board());
        // After the restart, the board again holds all 9 letters with no gaps, and the whole level
        // can still be solved.
        Assert.Equal(9, Game.All_letters.Count);
        SolveBoard();
        Assert.Equal("finish_scene", Gui.cur_scene);
    }

    [Fact]
    public void A_hint_reveals_a_letter_and_at_zero_hints_the_shop_is_offered()
    {
        StartPlaying();
        OpenLevel(1, 1);
        // One hint reveals the first letter of BEAR, takes 5 hints down to 4 and updates the
        // counter text.
        Tap("hint");
        Assert.Equal("B___", Player.Hints());
        Assert.Equal(4, User.hints);
        Assert.Equal(2, User.current_stars);
        Assert.Equal("4", Gui.hints_amount.text);
        Assert.Equal(1f, LeastScale("hint", 50), 3);
        User.hints = 0;
        // With no hints left, tapping hint brings up the shop button, and back from the shop
        // returns to gameplay.
        Tap("hint", "shop");
        Assert.Equal("shop", Gui.cur_scene);
        Tap("back");
        Assert.Equal("gameplay", Gui.cur_scene);
    }

    [Fact]
    public void A_free_hint_without_a_video_shows_the_no_ad_popup_and_with_one_reveals_a_letter()
    {
        StartPlaying();
        OpenLevel(1, 1);
        // The 5 s waits give the game time to ask for a video before the free-hint button is
        // tapped; with no fill the no-ad popup opens instead.
        Host.Run(5);
        Tap("free_hint");
        Assert.True(Game.noAdPop.activeSelf && Game.noAdPopGame.activeSelf);
        Tap("close_no_ad");
        Assert.False(Game.noAdPop.activeSelf);
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.GiveFill();
        Host.Run(5);
        Tap("free_hint");
        Assert.Equal("B___", Player.Hints());
        // A free hint after GiveFill reveals a letter without spending any, so the count stays at
        // the 5 that StartPlaying saved.
        Assert.Equal(5, User.hints);
        User.hints = 0;
        Tap("hint", "shop");
        Host.Run(5);
        Tap("free_hint_store");
        Assert.True(Game.noAdPop.activeSelf && Game.noAdPopStore.activeSelf);
        Tap("close_no_ad");
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.GiveFill();
        Host.Run(5);
        Tap("free_hint_store");
        // In the store, the free hint adds one to the count instead of revealing a letter, taking
        // 0 to 1.
        Assert.Equal(1, User.hints);
    }

    [Fact]
    public void Shop_purchases_grant_only_when_paid_and_restore_brings_back_remove_ads()
    {
        StartPlaying();
        User.hints = 0;
        OpenLevel(1, 1);
        // Tapping the product before MarkOwned must grant nothing; after MarkOwned, the same tap
        // adds 15 hints.
        Tap("hint", "shop", "wordpuzzlehint2");
        Assert.Equal(0, User.hints);
        PluginInterface.BillingInstance.MarkOwned("wordpuzzlehint2");
        Tap("wordpuzzlehint2");
        Assert.Equal(15, User.hints);
        PluginInterface.BillingInstance.MarkOwned("wordpuzzleremoveads");
        // Three backs return from the shop to the screen with restore, which must bring back the
        // owned remove-ads item and save it as the string TRUE.
        Tap("back", "back", "back", "restore");
        Assert.True(User.adsDissabled);
        Assert.Equal("TRUE", PlayerPrefs.GetString("adsDissabled"));
    }

    [Fact]
    public void Settings_change_and_save_volumes_open_links_take_consent_and_reset_progress()
    {
        StartPlaying(lvlReached: 3);
        User.save_game();
        Tap("back");
        Assert.Equal("setting_scene", Gui.cur_scene);
        // Setting the music slider must change the playing volume and save musicVol at once.
        Assert.True(Player.Set("music", "0.25"));
        Assert.Equal(0.25f, Sound_Manager.Instance.Music_source.volume);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("musicVol"));
        Tap("mute_sounds", "privacy", "terms", "contact", "gdpr");
        Assert.True(Sound_Manager.Instance.sound_source.mute);
        // Four link buttons are tapped but only three URLs are expected, in tap order, so gdpr
        // must open a consent choice rather than a URL.
        Assert.Equal(new[] { "https://studio.example/privacy", "https://studio.example/terms", "mailto:support@studio.example" }, Application.openedURLs);
        Tap("disagree");
        Assert.True(User.euStatusSet && !User.euAllowedAds);
        Tap("reset");
        Assert.Equal(0, User.lvlReached);
    }

    [Fact]
    public void Mail_sends_the_typed_subject_and_message_to_the_contact_address()
    {
        StartPlaying();
        Tap("back", "mail");
        Assert.Equal("mail", Gui.cur_scene);
        Player.Set("subject", "Hello there");
        Player.Set("message", "Nice game");
        Tap("send");
        Assert.True(Find<SendMailScript>("mail").loading_send.activeSelf);
        Host.Run(4);
        // Send shows the loading panel, and 4 s later the mail link carries the typed subject and
        // message form-encoded, with spaces as +.
        Assert.Equal("mailto:support@studio.example?subject=Hello+there&body=Nice+game", Application.openedURLs.Last());
        Assert.False(Find<SendMailScript>("mail").loading_send.activeSelf);
        Tap("support");
        // The support link instead percent-encodes its subject and body, which start with the game
        // name, version and an OS tag.
        Assert.StartsWith("mailto:support@studio.example?subject=Word%20Grid%20V%3A1.0.0&body=%5BOS%3A", Application.openedURLs.Last());
    }

    [Fact]
    public void Back_steps_through_the_screens_and_quit_asks_first()
    {
        StartPlaying();
        Tap("play", "cat1");
        // Two backs tapped without running time between them move only one screen, from levels to
        // cat, so the second tap made during the transition is ignored.
        Player.Tap("back");
        Player.Tap("back");
        Host.Run(0.2f);
        Assert.Equal("cat", Gui.cur_scene);
        Host.Run(1);
        Tap("back");
        Assert.Equal("logo", Gui.cur_scene);
        Input.PressKey(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.Equal("confirm_quit_scene", Gui.cur_scene);
        Tap("no");
        Assert.Equal("logo", Gui.cur_scene);
        // Menu opens the same quit confirmation as Escape; yes then asks the host to quit.
        Input.PressKey(KeyCode.Menu);
        Host.Run(0.1f);
        Tap("yes");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void Rate_opens_the_store_and_the_button_stays_away()
    {
        StartPlaying();
        Tap("rate");
        Assert.Equal("market://details?id=example.wordgrid", Application.openedURLs.Single());
        Assert.Equal(1, User.rated);
        // After rating, the rate button is gone, and it stays gone after a fresh Start from the
        // same prefs.
        Assert.False(Player.Tap("rate"));
        Start();
        Assert.False(Player.Tap("rate"));
    }

    [Fact]
    public void Progress_is_kept_across_runs()
    {
        StartPlaying();
        OpenLevel(1, 1);
        SolveBoard();
        Start();
        Assert.Equal(1, User.lvlReached);
        Assert.False(Game.tutorialObject.activeSelf);
        Tap("play", "cat1");
        Assert.Equal("SOLVED", Levels_manager.Instance.levels20[0].solved_text.text);
    }

    [Fact]
    public async Task Logger_sends_each_log_message_as_a_get_through_the_proxy_setting()
    {
        TcpListener listener = Listen();
        // Accepts one connection on a background task and returns only the first request line,
        // which must arrive within 10 s of Start.
        Task<string> request = Task.Run(() =>
        {
            using TcpClient client = listener.AcceptTcpClient();
            using var reader = new StreamReader(client.GetStream());
            return reader.ReadLine();
        });
        Start();
        Assert.Same(request, await Task.WhenAny(request, Task.Delay(10000)));
        // The request line uses the absolute URL of a request sent through a proxy, which shows
        // the game used the WWW_PROXY setting.
        Assert.Matches("^GET http://www.remotelogcat.com/log.php\\?apikey=YOUR_API_KEY&channel=RALVEVIA_(Log|Error)&log=.+ HTTP/1.1$", await request);
    }

    [Fact]
    public void Level_data_is_served_by_pack_and_level()
    {
        Start();
        LevelContainer data = Words_data_base.gameLevelContainer;
        // Pack 1, level 0 holds the word RACE, laid on the board as REAC.
        Assert.Equal(new[] { "RACE" }, data.GetLevelData(1, 0));
        Assert.Equal("REAC", data.GetLevelDesign(1, 0));
        Assert.Equal("Verbs", data.GetTitle(1));
        Assert.Equal(49, data.GetPackTiles(29));
        Assert.Equal(10, data.GetEXP(29, 9));
        Assert.Equal(100, data.GetMaxEXP(29));
        // Pack 29 already has levels 0 to 9, so the added level becomes index 10.
        data.AddLevel(29, "Vegetables", "BEAN|LEEK", 49, "", 10);
        Assert.Equal(new[] { "BEAN", "LEEK" }, data.GetLevelData(29, 10));
        string grid = new GridGen().generateGrid("CALM");
        // generateGrid must return exactly the word's letters in some order, so only the sorted
        // letters are compared.
        Assert.Equal("ACLM", string.Concat(grid.OrderBy(c => c)));
    }
}
