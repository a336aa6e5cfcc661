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
        // unlocked; it counts on past the last of the seven stages, which stays the highest.
        return Mathf.Clamp(PlayerPrefs.GetInt("LevelIndex"), 1, 7);
    }
}
