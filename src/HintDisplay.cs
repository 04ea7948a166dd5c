/*
 * Builds one letter tile per character of a set of hint words, lays them out on centred lines, and
 * unlocks tiles either one letter or one whole word at a time. Generate creates tiles in word
 * order into both tilesPool and freeTiles, then CalculateLayout wraps the joined words into lines.
 * CalculatePlacementOnLine positions tiles by taking freeTiles from the front, so line characters
 * are matched to tiles purely by order. GetHint and GetWord rely on the same order, where a tile's
 * index in tilesPool equals its position among the words' letters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintDisplay : MonoBehaviour
{
	public GameObject baseTile;
	public GameObject parentObj;
	public int maxSize = 4;
	public Vector2 centerPoint = new Vector2(0, 0);
	public float scale = 1;
	public int lettersToLine = 4;
	public float spacingLR = 1;
	public float spacingUD = 1;

	/// <summary>
	/// Holds every tile in word-then-letter order; freeTiles holds the tiles still waiting for a
	/// position.
	/// </summary>
	public List<HintTileObject> tilesPool = new List<HintTileObject>();
	List<HintTileObject> freeTiles = new List<HintTileObject>();

	/// <summary>
	/// Destroys the previous tiles first, then creates one tile per character of every word, tagged
	/// with its word index; tiles are 1.13 times taller than wide.
	/// </summary>
	public void Generate(string[] wordsIn, int gridSize)
	{
		if (tilesPool != null)
		{
			for (int i = 0; i < tilesPool.Count; i++)
			{
				tilesPool[i].DestroyThis();
			}
		}
		tilesPool = new List<HintTileObject>();
		for (int i = 0; i < wordsIn.Length; i++)
		{
			for (int x = 0; x < wordsIn[i].Length; x++)
			{
				HintTileObject newHintTile = new HintTileObject();
				newHintTile.Init(
					Instantiate(baseTile),
					new Vector3(scale, scale*1.13f, scale),
					parentObj,
					i,
					wordsIn[i][x]);
				freeTiles.Add(newHintTile);
				tilesPool.Add(newHintTile);
			}
		}
		CalculateLayout(wordsIn);
	}

	public void CalculateLayout(string[] words)
	{
		// Words are joined with single spaces so the wrapping below can break lines only at word
		// boundaries.
		string newWord = string.Empty;
		for (int i = 0; i < words.Length; i++)
		{
			if (i != 0)
			{
				newWord += " ";
			}
			newWord += words[i];
		}

		List<string> finalWords = new List<string>();
		List<char> letterCount = new List<char>();
		for (int i = 0; i < newWord.Length; i++)
		{
			letterCount.Add(newWord[i]);
		}
		int tempCount = 0;
		// tempCount tracks the index of the last space seen. Once i reaches lettersToLine and a
		// space has been seen, everything before that space becomes a line and is removed.
		// Example: "CAT DOG" with lettersToLine 4 emits "CAT" at i = 4, leaving " DOG", whose
		// leading space is skipped when the last line is built.
		for (int i = 0; i < letterCount.Count; i++)
		{
			// At the final character, all that is left becomes the last line.
			if (i == letterCount.Count - 1)
			{
				string newVal = string.Empty;
				for (int x = 0; x < letterCount.Count; x++)
				{
					if (x == 0 && letterCount[x] == ' ')
					{
						//skip empty space at the start
					}
					else{
						newVal += letterCount[x].ToString();
					}
				}
				finalWords.Add(newVal);
				break;
			}
			if (letterCount[i] == ' ')
			{
				tempCount = i;
			}
			if (i >= lettersToLine && tempCount > 0)
			{
				string newVal = string.Empty;
				for (int x = 0; x < tempCount; x++)
				{
					if (x == 0 && letterCount[x] == ' ')
					{
						//skip empty space at the start
					}
					else{
						newVal += letterCount[x].ToString();
					}
				}
				finalWords.Add(newVal);
				letterCount.RemoveRange(0, tempCount);
				i = 0;
				tempCount = 0;
			}
		}

		for (int i = 0; i < finalWords.Count; i++)
		{
			// Three lines sit at +spacingUD, 0 and -spacingUD, and two lines at plus or minus half
			// of spacingUD. Any other count puts every line at centerPoint.y.
			if (finalWords.Count == 3)
			{
				if (i == 0)
				{
					CalculatePlacementOnLine(finalWords[i], centerPoint.y+spacingUD);
				}
				if (i == 1)
				{
					CalculatePlacementOnLine(finalWords[i], centerPoint.y);
				}
				if (i == 2)
				{
					CalculatePlacementOnLine(finalWords[i], centerPoint.y-spacingUD);
				}
			}
			else if (finalWords.Count == 2)
			{
				if (i == 0)
				{
					CalculatePlacementOnLine(finalWords[i], centerPoint.y+(spacingUD*0.5f));
				}
				if (i == 1)
				{
					CalculatePlacementOnLine(finalWords[i], centerPoint.y-(spacingUD*0.5f));
				}
			}
			else
			{
				CalculatePlacementOnLine(finalWords[i], centerPoint.y);
			}
		}
		
	}

	public void CalculatePlacementOnLine(string lineIn, float UDPoss)
	{
		// Centres the line on centerPoint.x. Example: 5 characters, spacingLR 1 and centre 0 give
		// a start of -2.5 + 0.5 = -2, so slots fall at -2, -1, 0, 1 and 2.
		float startPoint = centerPoint.x - ((lineIn.Length * spacingLR) * 0.5f);
		startPoint += spacingLR * 0.5f;

		for (int i = 0; i < lineIn.Length; i++)
		{
			// A space takes a slot but consumes no tile, keeping the gap between words.
			if (lineIn[i] != ' ')
			{
				freeTiles[0].tileObject.transform.localPosition = new Vector2(startPoint + (spacingLR * i), UDPoss);
				freeTiles.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// True while at least one tile is still locked.
	/// </summary>
	public bool CanHint()
	{
		foreach (HintTileObject tile in tilesPool)
		{
			if (!tile.unlocked)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds a run of consecutive tiles spelling targetWord, then unlocks those tiles and tints
	/// them green. startingBit is 999 while no run is in progress.
	/// </summary>
	public void GetWord(string targetWord)
	{
		List<int> operatorsToActivate = new List<int>();
		int startingBit = 999;
		for (int x = 0; x < tilesPool.Count; x++)
		{
			if (startingBit == 999 && tilesPool[x].character == targetWord[0])
			{
				startingBit = x;
				operatorsToActivate.Clear();
			}
			// Stops the scan once a full-length run has been collected.
			if (targetWord.Length == x - startingBit)
			{
				break;
			}
			if (startingBit != 999 && tilesPool[x].character == targetWord[x - startingBit])
			{
				operatorsToActivate.Add(x);
			}
			else
			{
				// A mismatch ends the run, but the same tile can start a new run if it equals the
				// word's first letter.
				startingBit = 999;
				if (tilesPool[x].character == targetWord[0])
				{
					startingBit = x;
					operatorsToActivate.Clear();
					operatorsToActivate.Add(x);
				}
			}
		}
		for (int i = 0; i < operatorsToActivate.Count; i++)
		{
			tilesPool[operatorsToActivate[i]].SetTileActive();
			tilesPool[operatorsToActivate[i]].imageReff.color = new Color(0.549f, 1f, 0.45f);//green
		}
	}
	public void ResetGrid()
	{
		for (int i = 0; i < tilesPool.Count; i++)
		{
			tilesPool[i].imageReff.color = Color.white;
		}
	}

	/// <summary>
	/// Builds one string per word with "N" for locked and "Y" for unlocked letters, then scans
	/// letter positions 0 to 29 across all words and unlocks the first locked tile it finds.
	/// Example: with "CAT" and "DOG" where C and D are unlocked, position 0 is all "Y", so the A at
	/// index 1 is unlocked.
	/// </summary>
	public void GetHint()
	{
		List<string> tileByWord = new List<string>();
		foreach (HintTileObject tile in tilesPool)
		{
			while (tileByWord.Count <= tile.wordID)
			{
				tileByWord.Add(string.Empty);
			}
			if (!tile.unlocked)
			{
				tileByWord[tile.wordID] += "N";
			}
			if (tile.unlocked)
			{
				tileByWord[tile.wordID] += "Y";
			}
		}
		for (int position = 0; position < 30; position++)
		{
			int wordStart = 0;
			for (int i = 0; i < tileByWord.Count; i++)
			{
				if (position < tileByWord[i].Length)
				{
					if (tileByWord[i][position] == 'N')
					{
						// wordStart is the sum of the lengths of earlier words, which turns a
						// word-relative position into a tilesPool index.
						tilesPool[wordStart + position].SetTileActive();
						return;
					}
				}
				wordStart += tileByWord[i].Length;
			}
		}
	}

	public void ClearTiles()
	{
		if (tilesPool != null)
		{
			for (int i = 0; i < tilesPool.Count; i++)
			{
				tilesPool[i].DestroyThis();
			}
		}
		tilesPool = new List<HintTileObject>();
	}
}

/// <summary>
/// One hint tile: its GameObject, its letter, the index of its word, and whether it has been
/// revealed.
/// </summary>
[System.Serializable]
public class HintTileObject
{
	public char character = '?';
	public int wordID;
	public GameObject tileObject;
	public bool unlocked;
	public GameObject imageReffBase;
	public Image imageReff;
	RectTransform rectTransform;
	

	/// <summary>
	/// The tile prefab needs a child named "Image", which stays the element that is shown or hidden
	/// and recoloured.
	/// </summary>
	public  void Init(GameObject baseTile, Vector3 spawnScale, GameObject parentObj, int wordVal, char letterID)
	{
		tileObject = baseTile;
		tileObject.SetActive(true);
		tileObject.transform.parent = parentObj.transform;
		rectTransform = tileObject.GetComponent<RectTransform>();

		tileObject.transform.localScale = spawnScale;
		character = letterID;
		wordID = wordVal;

		imageReffBase = tileObject.transform.Find("Image").gameObject;
		imageReff = imageReffBase.GetComponent<Image>();

	}

	public  void SetContents(int wordIDIn, char wordCharIn)
	{
		wordID = wordIDIn;
		character = wordCharIn;
	}

	public  void SetTileActive()
	{
		unlocked = true;
		// The sprite comes from Game_Manager's letter table, indexed by this tile's character.
		imageReff.sprite = Game_Manager.Instance.unpressed_letters[Game_Manager.Instance.get_index_from_string(character.ToString())];
		imageReffBase.SetActive(true);
	}

	public void DestroyThis()
	{
		MonoBehaviour.Destroy(tileObject);
	}
}
