using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the start program does, with its own PlayerPrefs file, and plays it
/// through the start program's player.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "wordgrid-" + Guid.NewGuid() + ".json");

    // Errors the game logs (the stand-in writes them to standard error); a test fails on any.
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter stderr = Console.Error;
    TcpListener listener;

    protected GameTest()
    {
        Debug.quiet = true;
        Console.SetError(errors);
        PluginInterface.BillingInstance.ClearOwned();
    }

    public void Dispose()
    {
        Console.SetError(stderr);
        File.Delete(prefs);
        if (listener != null)
        {
            Environment.SetEnvironmentVariable(WWW.ProxySetting, null);
            listener.Stop();
        }
        Assert.Equal(string.Empty, errors.ToString());
    }

    protected void Start()
    {
        Scenes.Start(prefs);
    }

    /// <summary>A loopback listener that the WWW_PROXY setting points the game's requests at.</summary>
    protected TcpListener Listen()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable(WWW.ProxySetting, "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        return listener;
    }

    protected static Game_Manager Game { get { return Game_Manager.Instance; } }
    protected static GUI_manager Gui { get { return GUI_manager.Instance; } }
    protected static user_data User { get { return user_data.Instance; } }

    protected static void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(Player.Tap(name), "no button " + name);
            Host.Run(1.1f);
        }
    }

    /// <summary>A player whose saved progress is catReached and lvlReached, past the first
    /// tutorial that a new player sees.</summary>
    protected void StartPlaying(int catReached = 0, int lvlReached = 0)
    {
        PlayerPrefs.path = prefs;
        PlayerPrefs.SetInt("FirstLoad", 1);
        PlayerPrefs.SetInt("hints", 5);
        PlayerPrefs.SetInt("catReached", catReached);
        PlayerPrefs.SetInt("lvlReached", lvlReached);
        Start();
        if (catReached == 0 && lvlReached == 0) Tap("close_tutorial");
    }

    protected static void OpenLevel(int category, int level)
    {
        Tap("play", "cat" + category, "level" + level);
    }

    /// <summary>The board as SolveLevel reads it: [x][y], y = 0 the bottom row, '!' empty.</summary>
    protected static char[][] Grid()
    {
        int n = (int)Math.Sqrt(Game.grid_Triggers.Count);
        char[][] grid = new char[n][];
        for (int x = 0; x < n; x++)
        {
            grid[x] = new char[n];
            for (int y = 0; y < n; y++)
            {
                letter_script tile = Player.TileAt(x, n - 1 - y);
                grid[x][y] = tile == null ? '!' : tile.letter[0];
            }
        }
        return grid;
    }

    static IEnumerable<List<(int x, int y)>> Paths(char[][] grid, string word, List<(int x, int y)> path)
    {
        int n = grid.Length;
        IEnumerable<(int x, int y)> next = path.Count == 0
            ? Enumerable.Range(0, n * n).Select(i => (i / n, i % n))
            : Enumerable.Range(0, 9).Select(d => (path[^1].x + d / 3 - 1, path[^1].y + d % 3 - 1));
        foreach ((int x, int y) c in next.ToList())
        {
            if (c.x < 0 || c.y < 0 || c.x >= n || c.y >= n || path.Contains(c) || grid[c.x][c.y] != word[path.Count]) continue;
            var longer = new List<(int x, int y)>(path) { c };
            if (longer.Count == word.Length) yield return longer;
            else foreach (var p in Paths(grid, word, longer)) yield return p;
        }
    }

    static char[][] Fallen(char[][] grid, List<(int x, int y)> path)
    {
        return grid.Select((column, x) =>
        {
            char[] left = column.Where((c, y) => c != '!' && !path.Contains((x, y))).ToArray();
            return left.Concat(Enumerable.Repeat('!', column.Length - left.Length)).ToArray();
        }).ToArray();
    }

    /// <summary>Drags the word along a path that leaves the other words findable (or, with solvable
    /// false, one that does not); false when the board holds no such path.</summary>
    protected static bool Swipe(string word, List<string> rest, bool solvable = true)
    {
        char[][] grid = Grid();
        var solver = new SolveLevel();
        foreach (List<(int x, int y)> path in Paths(grid, word, new List<(int x, int y)>()))
        {
            solver.Solve(Fallen(grid, path), rest);
            if (solver.IsCompletable() != solvable) continue;
            Assert.Null(Player.Drag(path.Select(c => (c.x, grid.Length - 1 - c.y)).ToArray()));
            Host.Run(1.1f);
            return true;
        }
        return false;
    }

    /// <summary>Finds every word of the open level, in an order the board allows.</summary>
    protected static void SolveBoard()
    {
        var words = new List<string>(Game.levels_words);
        while (words.Count > 0)
        {
            string found = words.FirstOrDefault(w => Swipe(w, words.Where((o, i) => i != words.IndexOf(w)).ToList()));
            Assert.NotNull(found);
            words.Remove(found);
        }
        Host.Run(0.5f);
    }
}
