using UnityEngine;

/// <summary>
/// The current level: the one chosen in the menu, and the settings that the track sets up for it.
/// </summary>
public class GlobalScripts
{
    public static int CurrLevelIndex { get { return PlayerPrefs.GetInt("SelectedLevelIndex"); } }
    public static int TotalCheckpoint;
    public static int totalenemy;
    public static bool modeSelection;
}
