// The start program's player: typed commands become presses, drags and keys on the running game,
// and the screen is printed as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed command lines into actions on the built scene and prints the current screen as text.
/// Command dispatches to Tap, Drag, Set, a key press, a wait or quit, then advances frames through
/// Host.Run so the game can react before Screen is read. Drag and Board both use TileAt, which
/// turns the player's top-down row into the grid's bottom-up y and looks up that cell among
/// Game_Manager's grid triggers. Screen collects the screen name, open popups, interactable
/// buttons, texts, sliders, fields and, during play, the board and hint boxes. urlsShown is the
/// only state kept between calls.
/// </summary>
public static class Player
{
    /// <summary>
    /// Number of Application.openedURLs entries that Screen has already printed, so each opened URL
    /// is reported once; nothing here resets it.
    /// </summary>
    static int urlsShown;

    /// <summary>Runs one typed command, then about one second of frames; returns a note when the
    /// command could not be carried out.</summary>
    public static string Command(string line)
    {
        // Runs of spaces collapse, and a blank line gives no parts, so it returns null without
        // running any frames.
        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        string note = null;
        string name = parts.Length > 1 ? parts[1] : string.Empty;
        switch (parts[0])
        {
            case "tap":
                if (!Tap(name)) note = "no button " + name + " can be pressed";
                break;
            case "drag":
                // Each word after drag is a C,R cell; a word without a comma or with a non-number
                // makes Cell throw, and Command does not catch that.
                note = Drag(parts.Skip(1).Select(Cell).ToArray());
                break;
            case "set":
                // Every word after the name is joined back with single spaces, so a field can
                // receive text that contains spaces.
                if (!Set(name, string.Join(" ", parts.Skip(2)))) note = "no slider or field " + name;
                break;
            case "key":
                // Any key name other than menu presses Escape.
                Input.PressKey(name == "menu" ? KeyCode.Menu : KeyCode.Escape);
                break;
            case "wait":
                // wait returns before the trailing run, so it advances exactly the given seconds;
                // the invariant culture means 0.5 must be written with a dot.
                Host.Run(float.Parse(name, CultureInfo.InvariantCulture));
                return null;
            case "quit":
                Host.quitRequested = true;
                return null;
            default:
                // An unknown command runs no frames and returns the usage line as its note.
                return "commands: tap NAME, drag C,R C,R ..., set NAME VALUE, key escape|menu, wait SECONDS, quit";
        }
        // A little over a second of frames lets clicks and screen changes take effect before the
        // caller prints the screen.
        Host.Run(1.1f);
        return note;
    }

    static (int, int) Cell(string text)
    {
        // "2,3" gives column 2, row 3; any parts after the second comma are ignored.
        string[] p = text.Split(',');
        return (int.Parse(p[0]), int.Parse(p[1]));
    }

    public static bool Tap(string name)
    {
        // Only an interactable button with exactly this name counts; when several match, the first
        // one FindAll returns is pressed.
        Button button = Host.FindAll<Button>().FirstOrDefault(b => b.name == name && b.interactable);
        button?.onClick.Invoke();
        return button != null;
    }

    public static bool Set(string name, string value)
    {
        // Sliders are tried before input fields, so a slider and a field with the same name
        // resolve to the slider.
        Slider slider = Host.FindAll<Slider>().FirstOrDefault(s => s.name == name);
        if (slider != null)
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            // The listeners are invoked explicitly with the new value, so the settings handlers
            // wired in Scenes run for a typed set.
            slider.onValueChanged.Invoke(slider.value);
            return true;
        }
        InputField field = Host.FindAll<InputField>().FirstOrDefault(f => f.name == name);
        // Only the text changes; no field event is invoked here.
        if (field != null) field.text = value;
        return field != null;
    }

    /// <summary>Presses the tile in the first cell (column, row with row 0 at the top), moves over
    /// the tiles of the next cells two frames each, and releases.</summary>
    public static string Drag(params (int col, int row)[] cells)
    {
        var tiles = new List<letter_script>();
        // All cells are resolved before any input is given, so one missing tile returns a note and
        // nothing gets pressed.
        foreach ((int col, int row) in cells)
        {
            letter_script tile = TileAt(col, row);
            if (tile == null) return "no tile at " + col + "," + row;
            tiles.Add(tile);
        }
        foreach (letter_script tile in tiles)
        {
            // The tile's world position becomes the pointer, held for two frame times per tile:
            // the first tile is pressed, and each later one is moved over.
            Input.mousePosition = tile.transform.position;
            Input.mouseHeld = true;
            Host.Run(2 * Host.FrameTime);
        }
        Input.Release();
        return null;
    }

    static int BoardSize() { return (int)Math.Sqrt(Game_Manager.Instance.grid_Triggers.Count); }

    public static letter_script TileAt(int col, int row)
    {
        // Rows count from the top but y_Loc counts from the bottom: on a size 5 board, row 0 is y
        // 4 and row 4 is y 0.
        int y = BoardSize() - 1 - row;
        GridTrigger cell = Game_Manager.Instance.grid_Triggers.FirstOrDefault(t => t.x_Loc == col && t.y_Loc == y);
        return cell == null ? null : cell.letterTarget;
    }

    /// <summary>The board as rows of letters, row 0 at the top, '.' for an empty cell.</summary>
    public static string Board()
    {
        int size = BoardSize();
        return string.Join("\n", Enumerable.Range(0, size).Select(row =>
            string.Join(" ", Enumerable.Range(0, size).Select(col => { letter_script t = TileAt(col, row); return t == null ? "." : t.letter; }))));
    }

    /// <summary>The hint boxes, a group per word: found or revealed letters, '_' for hidden.</summary>
    public static string Hints()
    {
        HintDisplay display = Game_Manager.Instance.SB.currPrefs;
        if (display == null) return string.Empty;
        // GroupBy keeps the first-seen order of wordIDs and the tile order inside each group, so
        // each group reads as one word's boxes.
        return string.Join(" ", display.tilesPool.GroupBy(t => t.wordID).Select(g => new string(g.Select(t => t.unlocked ? t.character : '_').ToArray())));
    }

    public static string Screen()
    {
        var s = new StringBuilder();
        // Until the Game scene has created GUI_manager, there is nothing to describe.
        if (GUI_manager.Instance == null) return "(loading)";
        string[] open = Scenes.popups.Where(p => p != null && p.activeInHierarchy).Select(p => p.name).ToArray();
        s.AppendLine("== screen: " + GUI_manager.Instance.cur_scene + (open.Length > 0 ? "   popup: " + string.Join(", ", open) : string.Empty));
        s.AppendLine("buttons: " + string.Join(" ", Host.FindAll<Button>().Where(b => b.interactable).Select(b => b.name)));
        foreach (Text t in Host.FindAll<Text>().Where(t => t.text != string.Empty && !t.name.EndsWith("_shadow")))
            s.AppendLine("  " + t.name + ": " + t.text);
        foreach (Slider slider in Host.FindAll<Slider>()) s.AppendLine("  " + slider.name + ": " + slider.value);
        foreach (InputField field in Host.FindAll<InputField>()) s.AppendLine("  " + field.name + ": " + field.text);
        // The board prints only while the gameplay screen is active and the grid triggers exist.
        if (GUI_manager.Instance.gameplay_scene.gameObject.activeInHierarchy && Game_Manager.Instance.grid_Triggers.Count > 0)
        {
            s.AppendLine("board:");
            s.AppendLine(Board());
            s.AppendLine("hints: " + Hints());
        }
        while (urlsShown < Application.openedURLs.Count) s.AppendLine("opened: " + Application.openedURLs[urlsShown++]);
        return s.ToString();
    }
}
