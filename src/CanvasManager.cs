/*
 * Switches the game between its eight screens, each a CanvasGroup that the scene wires into these
 * fields. Every public Set method hands its group to ShowOnly, which makes that group fully
 * visible and clickable and the other seven invisible and click-through.
 */
using UnityEngine;

/// <summary>
/// One CanvasGroup a screen. Each SetXCG shows its group and hides the others.
/// </summary>
public class CanvasManager : MonoBehaviour
{

    public CanvasGroup MenuCG;
    public CanvasGroup GameCG;
    public CanvasGroup TutorialCG;
    public CanvasGroup ShopCG;
    public CanvasGroup SettingsCG;
    public CanvasGroup StatsCG;
    public CanvasGroup PauseCG;
    public CanvasGroup GameOverCG;

    public void SetMenuCG() { ShowOnly(MenuCG); }
    public void SetGameCG() { ShowOnly(GameCG); }
    public void SetTutorialCG() { ShowOnly(TutorialCG); }
    public void SetShopCG() { ShowOnly(ShopCG); }
    public void SetSettingsCG() { ShowOnly(SettingsCG); }
    public void SetStatsCG() { ShowOnly(StatsCG); }
    public void SetPauseCG() { ShowOnly(PauseCG); }
    public void SetGameOverCG() { ShowOnly(GameOverCG); }

    private void ShowOnly(CanvasGroup _shown)
    {
        // All eight fields must be set before any Set method runs, since a null group throws here.
        foreach (CanvasGroup CG in new[] { MenuCG, GameCG, TutorialCG, ShopCG, SettingsCG, StatsCG, PauseCG, GameOverCG })
        {
            // Alpha 1 marks the one shown screen, and the scene's Describe looks for exactly that
            // value.
            CG.alpha = CG == _shown ? 1.0f : 0.0f;
            CG.interactable = CG == _shown;
            CG.blocksRaycasts = CG == _shown;
        }
    }
}
