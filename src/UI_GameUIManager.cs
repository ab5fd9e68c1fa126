/*
 * Routes game controller events to the matching screens. At Start it subscribes three handlers,
 * but only if a controller instance already exists. Game status changes open the level-target
 * panel, the win panel or the add-steps game-over panel, and score events go to the score HUD.
 */
using UnityEngine;

public class UI_GameUIManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // If no controller exists at Start, nothing is subscribed and this component never reacts
        // for the rest of its life.
        if (GameController.inter != null)
        {
            GameController.inter.onGameStatusChange += OnGameStatusChange;
            GameController.inter.onGamingStatusChange += OnGamingStatusChange;
            GameController.inter.onShowGameScoreHUD += OnShowGameScoreHUD;
        }
    }

    void OnGamingStatusChange(GamingStatus changeGamingStatus)
    {

    }

    void OnGameStatusChange(GameStatus changeGameStatus)
    {
        // Any status other than these three is ignored.
        switch (changeGameStatus)
        {
            case GameStatus.ShowLevelTarget:
                UI_GamingUI_GameLevelTargetUI.instance.Show();
                break;
            case GameStatus.LevelWin:
                UI_LevelCompletedUI.Show();
                break;
            case GameStatus.LevelLose:
                UI_GameOver_AddStepUI.Show();
                break;
        }
    }

    void OnShowGameScoreHUD(int score, Vector3 showPosition)
    {
        // The score is shown as plain decimal text at the position the controller passes in.
        ScoreHUDRoot.inter.Show(score.ToString(), showPosition);
    }
}
