using UnityEngine;

/// <summary>
/// Counters of bought bikes and themes, loaded when it wakes and saved by SaveStats.
/// </summary>
public class StatsManager : MonoBehaviour
{

    public static int unlockedBikes;
    public static int unlockedThemes;

    void Awake()
    {
        unlockedBikes = PlayerPrefs.GetInt("UNLOCKED_BIKES");
        unlockedThemes = PlayerPrefs.GetInt("UNLOCKED_THEMES");
    }

    public void SaveStats()
    {
        PlayerPrefs.SetInt("UNLOCKED_BIKES", unlockedBikes);
        PlayerPrefs.SetInt("UNLOCKED_THEMES", unlockedThemes);
    }
}
