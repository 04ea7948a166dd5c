/*
 * Loads level data from the jsonMissions resource into a static LevelContainer at Start and offers
 * lookups by pack ID and level index. A LevelContainer holds LevelPacks, each with a tile size, a
 * name and a list of Levels; a Level has its words, a rawLetters string and an expUp reward. Most
 * lookups scan packs in order and use the first whose packID matches, while AddLevel appends to
 * that pack or creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class Words_data_base : MonoBehaviour
{
    //Let this be available for every class that needs it
    public static LevelContainer gameLevelContainer = new LevelContainer();

    //Purely for viewings
    public LevelContainer debugGameLevelContainer = new LevelContainer();

    public Words_data_base()
    {

    }

    public void Start()
    {

        TextAsset textAsset = Resources.Load("jsonMissions") as TextAsset;

        Debug.Log(textAsset);
        // This replaces the static container, so a class reading gameLevelContainer before this
        // Start runs sees the empty default; if the resource is missing, textAsset is null and
        // ToString throws here.
        gameLevelContainer = JsonUtility.FromJson<LevelContainer>(textAsset.ToString());
        // The inspector field now refers to the same instance, not a copy.
        debugGameLevelContainer = gameLevelContainer;

        Debug.Log(gameLevelContainer.levelPacks[0].levels[0].words[0]);

    }

}

[Serializable]
public class LevelContainer
{
    public List<LevelPack> levelPacks = new List<LevelPack>();

    /// <summary>
    /// levelID is an index into the pack's levels list, so an out-of-range value throws; an unknown
    /// packID returns an empty array.
    /// </summary>
    public string[] GetLevelData(int packID, int levelID)
    {
        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                Debug.Log("Fetched -" + levelPacks[i].levels.Count);
                Debug.Log(levelPacks[i].levels[levelID].words);
                return levelPacks[i].levels[levelID].words;
            }
        }
        Debug.Log("ERROR NOTHING");
        return new string[0];
    }

    /// <summary>
    /// Returns that level's rawLetters, or an empty string for an unknown packID.
    /// </summary>
    public string GetLevelDesign(int packID, int levelID)
    {
        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                Debug.Log("Fetched -" + levelPacks[i].levels.Count);
                Debug.Log(levelPacks[i].levels[levelID].words);
                return levelPacks[i].levels[levelID].rawLetters;
            }
        }
        Debug.Log("ERROR NOTHING");
        return string.Empty;
    }

    public string GetTitle(int packID)
    {
        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                return levelPacks[i].packName;
            }
        }

        return string.Empty;
    }

    public int GetPackTiles(int packID)
    {

        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                return levelPacks[i].tileSize;
            }
        }

        return 0;

    }

    public int GetEXP(int packID, int levelID)
    {

        int exp = 0;
        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                return levelPacks[i].levels[levelID].expUp;
            }
        }
        return (exp);

    }

    /// <summary>
    /// Sums expUp over every level of every pack with this ID; e.g. three levels at the default 10
    /// give 30. Returns 0 if no pack matches.
    /// </summary>
    public int GetMaxEXP(int packID)
    {
        int exp = 0;
        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                for (int x = 0; x < levelPacks[i].levels.Count;x++)
                exp += levelPacks[i].levels[x].expUp;
            }
        }
        return (exp);
    }

    /// <summary>
    /// levelToAdd is split on '|' into the word list, e.g. "CAT|ACT" gives ["CAT","ACT"], with
    /// empty segments kept. If the pack exists, packName and tileSize are ignored; otherwise a new
    /// pack is created with them.
    /// </summary>
    public void AddLevel(int packID, string packName, string levelToAdd, int tileSize, string design,int levelEXP)
    {

        Level toAdd = new Level();

        string[] _delim = { "|" };

        string[] _parts = levelToAdd.Split(_delim, StringSplitOptions.None);

        for (int i = 0; i < levelPacks.Count; i++)
        {
            if (packID == levelPacks[i].packID)
            {
                toAdd.words = _parts;
                toAdd.rawLetters = design;
                toAdd.expUp = levelEXP;
                levelPacks[i].levels.Add(toAdd);

                Debug.Log("Added-" + levelToAdd);
                return;
            }
        }
        
        LevelPack newPack = new LevelPack();
        newPack.packID = packID;
        newPack.packName = packName;
        toAdd.words = _parts;
        toAdd.rawLetters = design;
        toAdd.expUp = levelEXP;
        newPack.tileSize = tileSize;
        newPack.levels.Add(toAdd);

        Debug.Log("Added-" + levelToAdd);

        levelPacks.Add(newPack);
    }

}

[Serializable]
public class LevelPack
{
    public int tileSize;
    public List<Level> levels = new List<Level>();
    public int packID = 9999;
    public string packName = string.Empty;
}

[Serializable]
public class Level
{
    public string[] words;
    public string rawLetters = string.Empty;
    public int expUp = 10;

}
