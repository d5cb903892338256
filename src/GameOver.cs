using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game over panel: the round's score and the best score.
/// </summary>
public class GameOver : MonoBehaviour
{

    public Text ScoreText;
    public Text BestScoreText;

    public void UpdateNum()
    {
        ScoreText.text = string.Empty + GameController.SCORE;
        BestScoreText.text = string.Empty + GameController.bestScore;
    }
}
