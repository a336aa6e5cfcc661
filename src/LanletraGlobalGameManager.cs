using UnityEngine;

/// <summary>
/// Game-wide state kept across scenes: the chosen level and the saved progress.
/// </summary>
public class LanletraGlobalGameManager : PersistantSingleton<LanletraGlobalGameManager>
{
    public int currentLevel;

    public int getHighestUnlockedLevel()
    {
        // The saved "LevelIndex" is one-based and 0 when nothing is saved, so level 1 is always
        // unlocked.
        return Mathf.Max(PlayerPrefs.GetInt("LevelIndex"), 1);
    }
}
