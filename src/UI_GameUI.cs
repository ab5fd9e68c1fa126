/*
 * Runs the in-game HUD from the current level and the gaming data that GameController exposes.
 * Start grays the stars, shows only the target panel that matches the level's completion type, and
 * passes the save-item panel and the replaced-item position to the gaming data. Each frame, Update
 * shows that panel's remaining count, fills the score bar and lights any earned stars. The pause
 * screen opens from the button or the Escape key. When no level is loaded, only the pause listener
 * is set up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI : MonoBehaviour {
    public GUI_Button pauseButton;
    public Image scoreBar;
    public Image[] scoreStar;
    public Text scoreLabel;
    public UI_GameUI_TargetItemUI clearAllItemUI;
    public UI_GameUI_TargetItemUI saveItemUI;
    public UI_GameUI_TargetItemUI openTopUI;
    public Transform replacedItemPos;
    public Sprite starDefulSprite, starGraySprite;
    private Color timeTextColor;
    private Cyvotor_TweenRuntime timeColorTween;
    void Start() {
        // This is registered before the no-level return, so the pause button works even when no
        // level is loaded.
        pauseButton.SetNewListener(paushButton_OnClick);
        if (GameController.getGameLevel==null)
            return;
        for (int i=0; i<scoreStar.Length; i++) {
            scoreStar[i].sprite = starGraySprite;
        }
        // Only one of the three panels stays active. A completion type outside these cases leaves
        // all three as the scene set them.
        switch (GameController.getGameLevel.completeType) {
            case GameLevelCompleteType.ClearAllItem:
                clearAllItemUI.gameObject.SetActive(true);
                saveItemUI.gameObject.SetActive(false);
                openTopUI.gameObject.SetActive(false);
                break;
            case GameLevelCompleteType.SaveItem:
                clearAllItemUI.gameObject.SetActive(false);
                saveItemUI.gameObject.SetActive(true);
                openTopUI.gameObject.SetActive(false);
                // This pairs level target 0 with the save-item panel's transform. Update reads the
                // same target index for its count.
                GameController.gamingData.SetLevelTargetGetTransform(GameController.gamingData.GetGamingLevelTarget(0), saveItemUI.transform);
                break;
            case GameLevelCompleteType.OpenTop:
                clearAllItemUI.gameObject.SetActive(false);
                saveItemUI.gameObject.SetActive(false);
                openTopUI.gameObject.SetActive(true);
                break;
        }
        // This runs for every completion type, not only SaveItem.
        GameController.gamingData.replacedItemsTransform = replacedItemPos;
    }


    void Update() {
        if (GameController.getGameLevel==null)
            return;
        int lblValue=0;
        switch(GameController.getGameLevel.completeType){
            case GameLevelCompleteType.ClearAllItem:
                lblValue = GameController.gamingData.itemTotalInMap;
                // A count of zero or less switches the panel to its compose icon instead of the
                // plain count.
                if (lblValue<= 0) {
                    clearAllItemUI.ShowComposeIcon();
                }
                else {
                    clearAllItemUI.HideComposeIcon();
                }
                clearAllItemUI.SetLabel(lblValue.ToString());
                break;
            case GameLevelCompleteType.SaveItem:
                GamingData.GamingLevelTargets t = GameController.gamingData.GetGamingLevelTarget(0);
                lblValue = (t.targetCount - t.playerGetCount);
                // Collecting more than the target would give a negative number, so the count is
                // clamped to 0.
                lblValue = lblValue < 0 ? 0 : lblValue;
                if (lblValue <= 0)
                {
                    saveItemUI.ShowComposeIcon();
                }
                else {
                    saveItemUI.HideComposeIcon();
                }
                saveItemUI.SetLabel(lblValue.ToString());
                break;
            case GameLevelCompleteType.OpenTop:
                lblValue = GameController.gamingData.openTopRaw;
                openTopUI.SetLabel(lblValue.ToString());
                if (lblValue <= 0) {
                    openTopUI.ShowComposeIcon();
                }
                else {
                    openTopUI.HideComposeIcon();
                }
                break;
        }

        scoreLabel.text = GameController.gamingData.getGameScore.ToString();

        // The bar is split into segments of 0 to 0.15, 0.15 to 0.6 and 0.6 to 1.0 between the star
        // thresholds. For example, with thresholds of 100, 300 and 600, one star and a score of
        // 200, the fill is 0.45 × (100 / 200) + 0.15 = 0.375.
        switch (GameController.gamingData.currentStarCount) {
            case 0:
                scoreBar.fillAmount = 0.15f * (GameController.gamingData.getGameScore * 1.0f / GameController.getGameLevel.GetStarScore(0));
                break;
            case 1:
                scoreBar.fillAmount = 0.45f * ((GameController.gamingData.getGameScore - GameController.getGameLevel.GetStarScore(0)) * 1.0f / (GameController.getGameLevel.GetStarScore(1) - GameController.getGameLevel.GetStarScore(0))) + 0.15f;
                // Stars only turn lit here and are never set back to gray, so a star stays lit
                // after it is earned. Each case lights its star and those below it, so a score
                // that jumps past a threshold lights the star it skipped.
                scoreStar[0].sprite = starDefulSprite;
                break;
            case 2:
                scoreBar.fillAmount = 0.4f * ((GameController.gamingData.getGameScore - GameController.getGameLevel.GetStarScore(1)) * 1.0f / (GameController.getGameLevel.GetStarScore(2) - GameController.getGameLevel.GetStarScore(1))) + 0.6f;
                scoreStar[0].sprite = starDefulSprite;
                scoreStar[1].sprite = starDefulSprite;
                break;
            case 3:
                // With three stars the bar is full, whatever the score.
                scoreBar.fillAmount = 1.0f;
                scoreStar[0].sprite = starDefulSprite;
                scoreStar[1].sprite = starDefulSprite;
                scoreStar[2].sprite = starDefulSprite;
                break;
        }


        // The activeSelf check stops Escape from opening the pause screen again while it is
        // already showing.
        if (Input.GetKeyDown(KeyCode.Escape) && UI_PauseUI.inter.gameObject.activeSelf == false) {
            UI_PauseUI.Show();
        }
    }

    private void paushButton_OnClick(GameObject go) {
        UI_PauseUI.Show();
    }
}
