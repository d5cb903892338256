using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's best score and gems texts, and the shop's gems text.
/// </summary>
public class TextManager : MonoBehaviour
{

    public Text MenuBestScoreText;
    public Text MenuGemsText;
    public Text ShopGemsText;

    public void UpdateMenuTexts()
    {
        MenuBestScoreText.text = string.Empty + GameController.bestScore;
        MenuGemsText.text = string.Empty + GameController.GEMS;
    }

    public void UpdateShopTexts()
    {
        ShopGemsText.text = string.Empty + GameController.GEMS;
    }
}
