/*
 * Checks the game's rules part by part: the level solver, the grid generator, the level container,
 * saved progress, hint display, board checks, screen navigation, ad pacing and purchases. Most
 * tests start the game through GameTest helpers such as StartPlaying, OpenLevel, Tap, Swipe and
 * SolveBoard. They drive it with taps, drags and simulated time through Host, then read the static
 * User, Game and Gui state. State changed outside those helpers is put back by the test itself, as
 * the consent test does with currEUState in its finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, grouped by part.</summary>
public class RuleTests : GameTest
{
    // SolveLevel. One column, bottom to top: A X B.
    static char[][] Column(params char[] letters)
    {
        // Only the first inner array holds the given letters; every cell of the other two is '!',
        // so any word has to come from those three letters.
        return new[] { letters, new[] { '!', '!', '!' }, new[] { '!', '!', '!' } };
    }

    [Fact]
    public void SolveLevel_tries_every_order_since_letters_fall_between_words()
    {
        var solver = new SolveLevel();
        // X lies between A and B, so AB can only be found once X is gone and B falls onto A; the
        // solver must therefore try X before AB.
        solver.Solve(Column('A', 'X', 'B'), new List<string> { "AB", "X" });
        Assert.True(solver.IsCompletable());
        // With AB alone, X can never be removed, so A and B never touch.
        solver.Solve(Column('A', 'X', 'B'), new List<string> { "AB" });
        Assert.False(solver.IsCompletable());
        // A gap under a letter (a cell never written counts as empty) closes once a word is found.
        solver.Solve(new[] { new[] { 'A', '\0', 'B' }, new[] { 'X', '!', '!' }, new[] { '!', '!', '!' } }, new List<string> { "AB", "X" });
        // The unwritten '\0' cell between A and B acts as empty, so finding X in the other array
        // is enough for AB to follow.
        Assert.True(solver.IsCompletable());
        // An empty word list leaves nothing to find and counts as completable.
        solver.Solve(Column('A', 'X', 'B'), new List<string>());
        Assert.True(solver.IsCompletable());
    }

    // GridGen
    [Theory]
    [InlineData(4)]
    [InlineData(9)]
    [InlineData(16)]
    [InlineData(25)]
    [InlineData(36)]
    [InlineData(49)]
    public void GridGen_lays_every_letter_once_along_a_path_of_touching_cells(int size)
    {
        // A 7x7 walk can miss in all of its 10000 tries (then '?' cells stay): a fixed seed.
        Random.InitState(size);
        // The letters are consecutive and distinct: size 4 gives "ABCD", and size 49 runs on past
        // 'Z' into the characters after it.
        string letters = new string(Enumerable.Range(0, size).Select(i => (char)('A' + i)).ToArray());
        var gen = new GridGen();
        string grid = gen.generateGrid(letters);
        // Sorting the grid's characters must give back the input exactly, so each letter is laid
        // once and no '?' cell is left.
        Assert.Equal(letters, string.Concat(grid.OrderBy(c => c)));
        int n = gen.wordGridArray.GetLength(0);
        var at = new Dictionary<char, (int x, int y)>();
        for (int x = 0; x < n; x++)
            for (int y = 0; y < n; y++)
                at[gen.wordGridArray[x, y].character] = (x, y);
        // Each pair of consecutive letters must lie at Chebyshev distance 1, diagonals included:
        // (2,3) and (3,4) give max(1,1) = 1.
        for (int i = 1; i < size; i++)
        {
            (int x, int y) a = at[letters[i - 1]], b = at[letters[i]];
            Assert.Equal(1, System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y)));
        }
    }

    // LevelContainer
    [Fact]
    public void LevelContainer_answers_an_unknown_pack_with_nothing_and_adds_levels_to_new_and_existing_packs()
    {
        var data = new LevelContainer();
        // Pack 3 holds nothing yet, so every getter answers an empty array, an empty string or 0.
        Assert.Empty(data.GetLevelData(3, 0));
        Assert.Equal(string.Empty, data.GetLevelDesign(3, 0));
        Assert.Equal(string.Empty, data.GetTitle(3));
        Assert.Equal(0, data.GetPackTiles(3));
        Assert.Equal(0, data.GetEXP(3, 0));
        data.AddLevel(3, "Pets", "CAT|DOG|", 9, "CATDOGXYZ", 10);
        data.AddLevel(3, "Ignored", "EMU", 16, "", 15);
        // Splitting "CAT|DOG|" on '|' keeps the trailing empty entry, and the second AddLevel
        // leaves the title and tile count from the first.
        Assert.Equal(new[] { "CAT", "DOG", "" }, data.GetLevelData(3, 0));
        Assert.Equal("Pets", data.GetTitle(3));
        Assert.Equal(9, data.GetPackTiles(3));
        Assert.Equal(new[] { "EMU" }, data.GetLevelData(3, 1));
        // The maximum EXP is the sum of both levels' EXP: 10 + 15 = 25.
        Assert.Equal(25, data.GetMaxEXP(3));
    }

    // user_data
    [Fact]
    public void Progress_moves_only_when_the_furthest_level_is_solved()
    {
        // Reaching (2, 4) makes category 3, level 4 the furthest level, as the third tap here
        // shows: category 3 pairs with catReached 2.
        StartPlaying(catReached: 2, lvlReached: 4);
        Tap("play", "cat3");
        User.current_category = 3;
        User.current_level = 2;
        // Category 3, level 2 is behind the furthest level, so lvlReached stays 4.
        User.solve_level();
        Assert.Equal(4, User.lvlReached);
        User.current_category = 2;
        User.current_level = 4;
        // Category 2, level 4 is not the furthest level either.
        User.solve_level();
        Assert.Equal((2, 4), (User.catReached, User.lvlReached));
        User.current_category = 3;
        User.solve_level();
        // Solving the furthest level moves lvlReached to 5 and also saves it.
        Assert.Equal((2, 5), (User.catReached, User.lvlReached));
        Assert.Equal(5, PlayerPrefs.GetInt("lvlReached"));
    }

    [Fact]
    public void A_category_end_unlocks_the_next_rewards_a_hint_and_ranks_up()
    {
        // Level 10 is the last one in category 1, so solving it moves to catReached 1 with
        // lvlReached 0 and raises hints from 5 to 6.
        StartPlaying(lvlReached: 9);
        OpenLevel(1, 10);
        SolveBoard();
        Assert.Equal((1, 0, 6), (User.catReached, User.lvlReached, User.hints));
        // One simulated second later, the rank bar stands ready at rank 2 with an empty fill.
        Host.Run(1);
        RankScript rank = Game.rankScripts[0];
        Assert.Equal(RankScript.RankBarState.ready, rank.currRankBarState);
        Assert.Equal("2", rank.rank_txt.text);
        Assert.Equal(0f, rank.progressBar.fillAmount);
        Tap("continue");
        Assert.Equal("cat", Gui.cur_scene);
        Assert.Equal((2, 0), (User.current_category, User.current_level));
        Assert.True(Player.Tap("cat2"));
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    [InlineData(16, 3)]
    public void Hint_reward_grows_with_the_category(int category, int reward)
    {
        // The tests start with 5 hints; the reward is 1 for category 1, 2 for category 2 and 3 for
        // category 16.
        Start();
        User.reward_hint(category);
        Assert.Equal(5 + reward, User.hints);
        Assert.Equal(5 + reward, PlayerPrefs.GetInt("hints"));
    }

    [Fact]
    public void Saved_data_loads_back()
    {
        Start();
        User.hints = 7;
        User.catReached = 4;
        User.lvlReached = 3;
        User.adsDissabled = true;
        User.sfxVol = 0.5f;
        // lvlReached and sfxVol are not cleared before loading, so only hints, catReached and
        // adsDissabled prove that loading restores them.
        User.save_game();
        User.hints = 0;
        User.catReached = 0;
        User.adsDissabled = false;
        User.load_game();
        Assert.Equal((7, 4, 3, true, 0.5f), (User.hints, User.catReached, User.lvlReached, User.adsDissabled, User.sfxVol));
    }

    // HintDisplay
    [Fact]
    public void Hints_reveal_every_first_letter_before_any_second_and_a_found_word_shows_whole()
    {
        Start();
        Game.SB.GenerateHints(new[] { "CAT", "HORSE", "OX" });
        // Three calls show the first letters C, H and O, and the fourth shows A, the second letter
        // of CAT, so "CA_ H____ O_" follows.
        Game.SB.GetHint();
        Game.SB.GetHint();
        Game.SB.GetHint();
        Game.SB.GetHint();
        Assert.Equal("CA_ H____ O_", Player.Hints());
        Game.SB.ShowWord("HORSE");
        Assert.Equal("CA_ HORSE O_", Player.Hints());
        // HORSE is now whole, but X in OX and T in CAT are still hidden, so hints can still be
        // given.
        Assert.True(Game.SB.CanHint());
        // A first word longer than a line (12) still breaks at the next space.
        Game.SB.GenerateHints(new[] { "HIPPOPOTAMUSES", "OX" });
        Assert.Equal("______________ __", Player.Hints());
    }

    // Game_Manager: the board, check_results and Check_Solvable
    [Fact]
    public void A_level_without_a_design_gets_its_board_from_GridGen()
    {
        StartPlaying(catReached: 5);
        Tap("play", "cat6", "level1", "back");
        // The design is empty, so the board letters come from KIWI and MANGO: sorted, they give
        // AGIIKMNOW, 9 tiles.
        Words_data_base.gameLevelContainer.AddLevel(5, "Fruits", "KIWI|MANGO", 9, "", 10);
        User.current_level = 10;
        Gui.show_screen("gameplay");
        Game.start_match(10);
        Host.Run(1);
        Assert.Equal("AGIIKMNOW", string.Concat(Player.Board().Where(char.IsLetter).OrderBy(c => c)));
        Assert.Equal("____ _____", Player.Hints());
    }


    [Fact]
    public void A_wrong_word_costs_a_star_but_never_below_zero()
    {
        StartPlaying();
        OpenLevel(1, 1);
        // A drag over two cells forms a word not on the list, which leaves 2 stars.
        Player.Drag((0, 0), (1, 0));
        Host.Run(1);
        Assert.Equal(2, User.current_stars);
        User.current_stars = 0;
        Game.input_result("BEAN");
        Game.check_results();
        Assert.Equal(0, User.current_stars);
        // The board is written row by row: cells are separated by spaces and rows by a newline,
        // and the failed word leaves it unchanged.
        Assert.Equal("B A\nR E", Player.Board());
        Assert.False(Game.solved);
    }

    [Fact]
    public void Care_is_taken_for_race_in_category_two()
    {
        StartPlaying(catReached: 1);
        OpenLevel(2, 1);
        Assert.Equal("C A\nR E", Player.Board());
        Player.Drag((0, 0), (1, 0), (0, 1), (1, 1));
        // Two frames let the CARE drag finish before the second release is simulated.
        Host.Run(2 * Host.FrameTime);
        // A second tap before the finish screen releases CARE again.
        Input.mouseHeld = true;
        Input.Release();
        Host.Run(1);
        Assert.Equal("finish_scene", Gui.cur_scene);
    }

    [Fact]
    public void A_board_left_unsolvable_turns_restart_red_and_shows_the_second_tutorial_once()
    {
        StartPlaying(catReached: 5);
        OpenLevel(6, 1);
        // Swipe forms the word, sets the expected remaining words and, with solvable false,
        // expects the check to find the board unsolvable.
        Assert.True(Swipe("LEMON", new List<string> { "LIME" }, solvable: false));
        Assert.Equal(Color.red, Game.restartBtn.color);
        Assert.True(Game.tutorialObject2.activeSelf);
        Tap("close_tutorial", "restart");
        Assert.Equal(Color.white, Game.restartBtn.color);
        Swipe("LEMON", new List<string> { "LIME" }, solvable: false);
        Assert.Equal(Color.red, Game.restartBtn.color);
        // The second unsolvable board turns restart red again, but the tutorial stays hidden
        // because it is shown only once.
        Assert.False(Game.tutorialObject2.activeSelf);
    }

    [Fact]
    public void A_four_by_four_board_is_judged_on_its_real_letters()
    {
        StartPlaying(catReached: 10);
        OpenLevel(11, 1);
        List<string> words = Game.levels_words.ToList();
        // Either of the first two words may be the one that can be taken first, so each is tried
        // with the other words left; restart must stay white.
        Assert.True(Swipe(words[0], words.Skip(1).ToList()) || Swipe(words[1], words.Where((w, i) => i != 1).ToList()));
        Assert.Equal(Color.white, Game.restartBtn.color);
    }

    [Fact]
    public void An_eu_player_is_asked_for_consent_after_a_level()
    {
        // A local listener answers the game's web requests so the test can control the EU check.
        TcpListener listener = Listen();
        Task.Run(() =>
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                var reader = new StreamReader(client.GetStream());
                // Only the request line matters here; the loop after it skips the headers up to
                // the blank line that ends them.
                string request = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                // The request line carries an absolute URI; only the pubvendors config request
                // gets the EEA flag, and every other request gets an empty body.
                string body = request.StartsWith("GET http://adservice.google.com/getconfig/pubvendors ") ? "{\"is_request_in_eea_or_unknown\": true}" : "";
                client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + body.Length + "\r\n\r\n" + body));
            }
        });
        try
        {
            StartPlaying();
            OpenLevel(1, 1);
            SolveBoard();
            // Frames are stepped for up to 10 seconds until the EU answer has been read into
            // currEUState.
            Assert.True(SpinWait.SpinUntil(() => { Host.Frame(); return user_data.currEUState == user_data.euState.EU; }, 10000));
            Tap("continue");
            SolveBoard();
            // After the EU state is known, the consent popup appears at the end of the next level.
            Assert.True(Game.gdprPoppup.activeSelf);
            Tap("agree");
            Assert.True(User.euStatusSet && User.euAllowedAds);
            Assert.False(Game.gdprPoppup.activeSelf);
        }
        finally
        {
            // currEUState is static, so it is reset here or later tests would start as EU players.
            user_data.currEUState = user_data.euState.notKnown;
        }
    }

    // GUI_manager
    [Theory]
    [InlineData("levels", "cat")]
    [InlineData("cat", "logo")]
    [InlineData("finish_scene", "levels")]
    [InlineData("setting_scene", "logo")]
    [InlineData("paused_scene", "levels")]
    [InlineData("out_hints_scene", "gameplay")]
    [InlineData("confirm_quit_scene", "confirm_quit_scene")]
    public void Back_goes_where_each_screen_says(string screen, string after)
    {
        StartPlaying();
        Tap("play", "cat1");
        // Each case opens a screen directly from the category view; confirm_quit_scene stays put
        // when back is pressed.
        Gui.show_screen(screen);
        Gui.back_btn();
        Assert.Equal(after, Gui.cur_scene);
    }

    [Fact]
    public void Continue_after_the_last_level_of_the_last_category_goes_to_the_logo()
    {
        // Category 30, level 9 has no next level, so continue falls back to the logo.
        StartPlaying(catReached: 30);
        User.current_category = 30;
        User.current_level = 9;
        Gui.continue_btn();
        Assert.Equal("logo", Gui.cur_scene);
    }

    [Fact]
    public void At_most_one_ad_every_180_seconds()
    {
        StartPlaying(lvlReached: 5);
        OpenLevel(1, 1);
        SolveBoard();
        // More than 180 seconds have passed, so this continue shows an ad behind the loading
        // blackout.
        Host.Run(181);
        Gui.continue_btn();
        Assert.True(Gui.blackOutLoading.loadingObj.activeSelf);
        Assert.True(User.houseAd);
        Host.Run(5);
        // Only about 5 seconds after that ad, no second ad is shown.
        SolveBoard();
        Gui.continue_btn();
        Assert.False(Gui.blackOutLoading.loadingObj.activeSelf);
        Assert.True(User.houseAd);
    }

    // IAPManager
    [Fact]
    public void An_unpaid_purchase_never_calls_back_and_a_paid_remove_ads_hides_its_button()
    {
        StartPlaying();
        bool called = false;
        // Nothing marks hint5 as owned, so the callback must not run.
        IAPManager.Instance.Purchase(IAP.IAPKey.wordpuzzlehint5, (k, r, e) => called = true);
        Assert.False(called);
        PluginInterface.BillingInstance.MarkOwned("wordpuzzleremoveads");
        User.hints = 0;
        // The buy goes through the shop reached from an empty hint count; the hints stay at 0
        // because remove-ads gives none.
        Tap("play", "cat1", "level1", "hint", "shop", "wordpuzzleremoveads");
        Assert.True(User.adsDissabled);
        Assert.False(Player.Tap("wordpuzzleremoveads"));
        Assert.Equal(0, User.hints);
    }
}
