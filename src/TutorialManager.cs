using UnityEngine;

/// <summary>
/// The tutorial that the first round shows with time frozen. Its throttle button ends it and the
/// round starts.
/// </summary>
public class TutorialManager : MonoBehaviour
{

    public enum tutoPhase
    {
        THROTTLE
    }

    public static tutoPhase tutorialPhase;

    //Wired to the tutorial's throttle button
    public void Throttle()
    {
        if (GameController.gameState == GameController.GameState.TUTORIAL && tutorialPhase == tutoPhase.THROTTLE)
        {
            GameController.Instance.SetGame();
        }
    }
}
