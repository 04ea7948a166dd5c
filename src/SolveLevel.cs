using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells whether the words left can all still be found: in some order, each along a path of
/// distinct touching cells (diagonals too), where after each word its cells empty and the letters
/// above fall straight down. The grid is [x][y], y = 0 the bottom row, '!' an empty cell.
/// </summary>
public class SolveLevel : MonoBehaviour
{
    private bool completable;
    private int size;
    // Boards with their words left that were already searched and failed.
    private HashSet<string> tried = new HashSet<string>();

    public void Solve(char[][] grid, List<string> words)
    {
        size = grid.Length;
        tried.Clear();
        char[] cells = new char[size * size];
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                cells[x * size + y] = grid[x][y] == '\0' ? '!' : grid[x][y];
            }
        }
        completable = Search(cells, new List<string>(words));
    }

    public bool IsCompletable()
    {
        return completable;
    }

    private bool Search(char[] cells, List<string> words)
    {
        if (words.Count == 0)
        {
            return true;
        }
        List<string> sorted = new List<string>(words);
        sorted.Sort();
        if (!tried.Add(new string(cells) + "|" + string.Join(",", sorted)))
        {
            return false;
        }
        for (int w = 0; w < words.Count; w++)
        {
            List<string> rest = new List<string>(words);
            rest.RemoveAt(w);
            foreach (char[] next in BoardsAfter(cells, words[w]))
            {
                if (Search(next, rest))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Every different board left after finding the word along one of its paths.
    /// </summary>
    private List<char[]> BoardsAfter(char[] cells, string word)
    {
        List<char[]> boards = new List<char[]>();
        HashSet<string> seen = new HashSet<string>();
        bool[] used = new bool[cells.Length];
        for (int c = 0; c < cells.Length; c++)
        {
            Walk(cells, word, 0, c, used, boards, seen);
        }
        return boards;
    }

    private void Walk(char[] cells, string word, int i, int c, bool[] used, List<char[]> boards, HashSet<string> seen)
    {
        if (used[c] || cells[c] != word[i])
        {
            return;
        }
        used[c] = true;
        if (i == word.Length - 1)
        {
            char[] next = Fall(cells, used);
            if (seen.Add(new string(next)))
            {
                boards.Add(next);
            }
        }
        else
        {
            int x = c / size;
            int y = c % size;
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    int nx = x + dx;
                    int ny = y + dy;
                    if ((dx != 0 || dy != 0) && nx >= 0 && ny >= 0 && nx < size && ny < size)
                    {
                        Walk(cells, word, i + 1, nx * size + ny, used, boards, seen);
                    }
                }
            }
        }
        used[c] = false;
    }

    /// <summary>
    /// Empties the removed cells and lets each column's letters fall to the bottom in order.
    /// </summary>
    private char[] Fall(char[] cells, bool[] removed)
    {
        char[] next = new char[cells.Length];
        for (int x = 0; x < size; x++)
        {
            int to = 0;
            for (int y = 0; y < size; y++)
            {
                if (!removed[x * size + y] && cells[x * size + y] != '!')
                {
                    next[x * size + to++] = cells[x * size + y];
                }
            }
            while (to < size)
            {
                next[x * size + to++] = '!';
            }
        }
        return next;
    }
}
