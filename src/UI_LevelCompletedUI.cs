/*
 * Level-win panel reached through static calls that use the instance stored in Awake. Show fills
 * in the level number, bonus count, earned stars and score from the controller's data. It then
 * plays the win sound, slides the panel down into view and requests an interstitial ad. Hide
 * slides the panel back up. The buttons go home, reload the game scene, or set the next level and
 * return to the level scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelCompletedUI : MonoBehaviour
{
    private static UI_LevelCompletedUI inter = null;

    public static bool isShow;

    public GameObject background;

    public Text levelLabel;

    public  Image[] stars;
    public  Text scoreLabel;

    public Image awardIcon;
    public Text awardLabel;

    public  GUI_Button homeButton;
    public  GUI_Button restartButton;
    public  GUI_Button nextButton;

    public Cyvotor_PositionTween tweenPosition;

    public AudioClip winAudio;

    void Awake()
    {
        inter = this;
    }

    void Start ()
    {
        homeButton.SetNewListener(closeButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        nextButton.SetNewListener(nextButton_OnClick);


        Hide();
    }

    public static void Show()
    {
        inter.gameObject.SetActive(true);

        // levelID is zero-based, so level 0 is shown as 1.
        inter.levelLabel.text = (GameController.getGameLevel.levelID + 1).ToString();
        BonusData curBonus = GameController.gamingData.getCurBonus;
        // With no current bonus, the label reads X0.
        inter.awardLabel.text = "X" + (curBonus == null ? 0 : curBonus.count).ToString();

        Cyvotor_AudioManager.inter.StopMusice();

        Cyvotor_AudioManager.inter.Play(inter.winAudio);

        int starCount = GameController.gamingData.currentStarCount;

        // Earned stars start at zero scale and are chained so each star's scale tween starts when
        // the previous one finishes. With 3 stars earned, star 0 triggers star 1 and star 1
        // triggers star 2. Unearned stars are hidden. Nothing in Show starts star 0; OnUIFishing
        // does that.
        for (int i = 0; i < inter.stars.Length; i++)
        {
            if(i < starCount)
            {
                if(i > 0)
                {
                    inter.stars[i - 1].GetComponent<Cyvotor_ScaleTween>().AddOnFinished(inter.stars[i].GetComponent<Cyvotor_ScaleTween>().Play);
                }
                inter.stars[i].transform.localScale = Vector3.zero;
                inter.stars[i].gameObject.SetActive(true);
            }
            else
            {
                inter.stars[i].gameObject.SetActive(false);
            }
        }

        inter.scoreLabel.text = GameController.gamingData.getGameScore.ToString();

        isShow = true;

        // The panel slides from 1800 units above its resting position down to zero.
        inter.tweenPosition.fromVector = new Vector3(0f, 1800f, 0f);
        inter.tweenPosition.toVector = Vector3.zero;
        inter.tweenPosition.Play();
        inter.background.SetActive(true);

        ADManager.ShowInterstitial();
    }

    public static void Hide()
    {
        isShow = false;
        inter.tweenPosition.fromVector = Vector3.zero;
        inter.tweenPosition.toVector = new Vector3(0f, 1800f, 0f);
        inter.tweenPosition.Play();
        inter.background.SetActive(false);
    }

    void closeButton_OnClick(GameObject go)
    {
        UI_LoadingUI.LoadLevel("Level");
    }

    void restartButton_OnClick(GameObject go)
    {
        UI_LoadingUI.LoadLevel("Game");
    }

    void nextButton_OnClick(GameObject go)
    {
        LoadNextGameLevel();
    }

    /// <summary>
    /// While the panel is shown, this starts the first star's tween, and the chain built in Show
    /// plays the rest; with no stars earned it does nothing. While hidden, it deactivates this
    /// object.
    /// </summary>
    public void OnUIFishing()
    {
        if (isShow)
        {
            if (GameController.gamingData.currentStarCount > 0)
            {
                inter.stars[0].GetComponent<Cyvotor_ScaleTween>().Play();
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void LoadNextGameLevel()
    {
        // When there is no next level, it still returns to the level scene without changing the
        // current level.
        GameLevel gameLevel = GameController.getGameLevel.NextLevel();
        if (gameLevel != null)
        {
            GameController.SetGameLevel(gameLevel);
            // Marks that a new level has been set before the level scene loads.
            UI_GameLevelSelectUI.loadNewLevel = true;
            UI_LoadingUI.LoadLevel("Level");
        }
        else
        {
            UI_LoadingUI.LoadLevel("Level");
        }
    }
}
