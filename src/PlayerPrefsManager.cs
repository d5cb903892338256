using UnityEngine;

/// <summary>
/// Persistent best score and gems. Gems are kept under "GEMS", the key ShopManager also writes.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour
{

    public int LoadBestScore()
    {
        return PlayerPrefs.GetInt("BESTSCORE");
    }

    public void SaveBestScore(int _bestScore)
    {
        PlayerPrefs.SetInt("BESTSCORE", _bestScore);
    }

    public int LoadGems()
    {
        return PlayerPrefs.GetInt("GEMS");
    }

    public void SaveGems(int _gems)
    {
        PlayerPrefs.SetInt("GEMS", _gems);
    }
}
