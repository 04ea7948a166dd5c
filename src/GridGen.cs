/*
 * Builds a square letter grid in which the input string runs as one path through neighbouring
 * cells, diagonals included, and returns the grid flattened to a string. CalcPath resets
 * wordGridArray, puts the first character on a random cell and places each next one through
 * CheckPath, which moves the shared currPoss cursor only onto cells still holding '?'. A walk that
 * gets stuck starts over, up to 10000 times.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridGen : MonoBehaviour
{

    /// <summary>
    /// Cell of the most recently placed letter.
    /// </summary>
    public Vector2Int currPoss;
    public GridGenLetter[,] wordGridArray = new GridGenLetter[0, 0];
    
    public string generateGrid(string wordsIn)
    {
        return CalcPath(wordsIn);
    }

    string CalcPath(string wordsin)
    {
        Debug.Log("Wordin=" +wordsin);
        int gridSize = 0;
        int wordSize = wordsin.Length;
        int attempts = 10000;
        while (attempts > 0)
        {
            attempts--;
            // Only lengths 4, 9, 16, 25, 36 and 49 set a size, so the string exactly fills a 2x2
            // to 7x7 square; the grid is rebuilt on each attempt.
            if (wordSize == 4)
            {
                wordGridArray = new GridGenLetter[2, 2];
                gridSize = 2;
            }
            if (wordSize == 9)
            {
                wordGridArray = new GridGenLetter[3, 3];
                gridSize = 3;
            }
            if (wordSize == 16)
            {
                wordGridArray = new GridGenLetter[4, 4];
                gridSize = 4;
            }
            if (wordSize == 25)
            {
                wordGridArray = new GridGenLetter[5, 5];
                gridSize = 5;
            }
            if (wordSize == 36)
            {
                wordGridArray = new GridGenLetter[6, 6];
                gridSize = 6;
            }
            if (wordSize == 49)
            {
                wordGridArray = new GridGenLetter[7, 7];
                gridSize = 7;
            }

            for (int x = 0; x < gridSize; x++)
            {
                for (int y = 0; y < gridSize; y++)
                {
                    wordGridArray[x, y] = new GridGenLetter();
                }
            }
            // Integer Random.Range excludes its upper bound, so each coordinate is 0 to
            // gridSize-1.
            currPoss = new Vector2Int(Random.Range(0, gridSize), Random.Range(0, gridSize));

            wordGridArray[currPoss.x, currPoss.y].character = wordsin[0];

            for (int i = 1; i < wordsin.Length; i++)
            {
                bool found = true;
                List<char> tempList = new List<char>();
                for (int j = 0; j < 8; j++)
                {
                    tempList.Add(j.ToString()[0]);
                }

                string directionList = string.Empty;
                // Draws the digits 0 to 7 out of tempList one by one, giving a random order in
                // which this step tries the neighbours.
                for (int j = 0; j < 8; j++)
                {
                    int x = Random.Range(0, tempList.Count - 1);
                    directionList = directionList + tempList[x];
                    tempList.RemoveAt(x);
                }
                for (int j = 0; j < 8; j++)
                {
                    // An accepted direction has already written the letter and moved currPoss; if
                    // all eight fail, the attempt is abandoned.
                    int dir = (int)char.GetNumericValue(directionList[j]);
                    if (CheckPath(dir, wordsin[i]))
                    {
                        break;
                    }
                    else if (j == 7)
                    {
                        found = false;
                    }
                }
                if (found == false)
                {
                    break;
                }
                if (i == wordsin.Length - 1)
                {
                    string foundlvl = ConvertGrid(gridSize);
                    if (foundlvl != string.Empty)
                        return foundlvl;
                    Debug.Log("foundlvl=" + foundlvl);
                    Debug.Log(i);
                }
            }
        }
        // After 10000 failed attempts the last partial grid is returned, so it may still hold '?'
        // cells.
        return ConvertGrid(gridSize);
    }

    /// <summary>
    /// Reads rows from the top y down, alternating: even rows go left to right, odd rows right to
    /// left. For a 2x2 grid the order is (0,1), (1,1), (1,0), (0,0).
    /// </summary>
    public string ConvertGrid(int gridSize)
    {
        string finalString = string.Empty;

        int current = 0;
        for (int y = gridSize -1; y >= 0; y--)
        {
            if (current % 2 == 0)

                for (int x = 0; x < gridSize; x++)
                {
                    finalString = finalString + wordGridArray[x, y].character;
                    //converts the x,y vector to the normal format
                }
            else
                for (int x = gridSize-1; x >= 0; x--)
                {
                    finalString = finalString + wordGridArray[x, y].character;
                }
            current = current + 1;
        }
        Debug.Log(finalString);
        return finalString;
    }

    /// <summary>
    /// Direction 0 is (x, y-1), 2 is (x+1, y), 4 is (x, y+1) and 6 is (x-1, y); the odd numbers are
    /// the diagonals between them. An off-grid or filled target returns false and leaves currPoss
    /// unchanged.
    /// </summary>
    public bool CheckPath(int direction, char charIn)
    {
        Vector2Int tempPoss = new Vector2Int(999, 999);
        switch (direction)
        {
            case 0:
                tempPoss = new Vector2Int(currPoss.x, currPoss.y - 1);
                break;
            case 1:
                tempPoss = new Vector2Int(currPoss.x + 1, currPoss.y - 1);
                break;
            case 2:
                tempPoss = new Vector2Int(currPoss.x + 1, currPoss.y);
                break;
            case 3:
                tempPoss = new Vector2Int(currPoss.x + 1, currPoss.y + 1);
                break;
            case 4:
                tempPoss = new Vector2Int(currPoss.x, currPoss.y + 1);
                break;
            case 5:
                tempPoss = new Vector2Int(currPoss.x - 1, currPoss.y + 1);
                break;
            case 6:
                tempPoss = new Vector2Int(currPoss.x - 1, currPoss.y);
                break;
            case 7:
                tempPoss = new Vector2Int(currPoss.x - 1, currPoss.y - 1);
                break;
        }
        if (tempPoss.x >= 0 && tempPoss.y >= 0 && tempPoss.x < wordGridArray.GetLength(0) && tempPoss.y < wordGridArray.GetLength(1))
        {
            if (wordGridArray[tempPoss.x, tempPoss.y].character == '?')
            {
                wordGridArray[tempPoss.x, tempPoss.y].character = charIn;
                currPoss = tempPoss;
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
}
/// <summary>
/// '?' is the empty marker CheckPath looks for.
/// </summary>
public class GridGenLetter
{
    public GridGenLetter()
    {

    }
    public char character = '?';
}
