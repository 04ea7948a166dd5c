using UnityEngine;

/// <summary>
/// Callback type that receives the ad slot id.
/// </summary>
public delegate void EventAdImage(string slotId);

/// <summary>
/// Both constants name one file: an asset path, and the form Resources.Load takes.
/// </summary>
public static class GlobalVars
{
    #region levels

    //You are using the raw data in the assets folder
    public const string levelLocation = "Assets/Resources/jsonMissions.txt";
    //Use where you are using resources in the program
    public const string levelResourcesLoc = "jsonMissions";

    #endregion
}
