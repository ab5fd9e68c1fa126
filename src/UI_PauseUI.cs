/*
 * Pause menu reached through a static instance. Show activates it and freezes game time by setting
 * timeScale to 0. Hide deactivates it and sets timeScale back to 1. The buttons resume, restart or
 * leave the game scene, and toggle the audio manager's static music and sound flags. Each toggle
 * button is grayed while its flag is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PauseUI : MonoBehaviour
{
    private static UI_PauseUI _inter;

    public GUI_Button homeButton;
    public GUI_Button playButton;
    public GUI_Button restartButton;
    public GUI_Button musicButton;
    public GUI_Button soundButton;

    public Text levelLabel;

    public static UI_PauseUI inter { get { return _inter; } }

    void Awake()
    {
        _inter = this;
    }

    void Start ()
    {
        homeButton.SetNewListener(homeButton_OnClick);
        playButton.SetNewListener(playButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        musicButton.SetNewListener(musicButton_OnClick);
        soundButton.SetNewListener(soundButton_OnClick);

        // Level numbers are shown one-based.
        levelLabel.text = (GameController.getGameLevel.levelID + 1).ToString();

        // Hiding at Start also sets timeScale to 1, so every scene with this menu begins unpaused.
        Hide();

        UpdateButton();
    }

    void Update ()
    {
	
    }

    void homeButton_OnClick(GameObject go)
    {
        // Going home costs one life, which is saved before the level scene loads.
        PlayerDataManager.inter.lives--;
        PlayerDataManager.inter.Save();
        UI_LoadingUI.LoadLevel("Level");
        // timeScale is global, so Hide restores it to 1 after starting the load; otherwise the
        // next scene would inherit the frozen 0.
        Hide();
    }

    void playButton_OnClick(GameObject go)
    {
        Hide();
    }

    void restartButton_OnClick(GameObject go)
    {
        UI_LoadingUI.LoadLevel("Game");
        Hide();
    }

    void musicButton_OnClick(GameObject go)
    {
        // The flag is static, so the change applies beyond this menu; UpdateButton then shows the
        // new state.
        Cyvotor_AudioManager.musiceOff = !Cyvotor_AudioManager.musiceOff;
        UpdateButton();
        Debug.Log("Music:" + Cyvotor_AudioManager.musiceOff);
    }

    void soundButton_OnClick(GameObject go)
    {
        Cyvotor_AudioManager.soundOff = !Cyvotor_AudioManager.soundOff;
        UpdateButton();
        Debug.Log("Sound:" + Cyvotor_AudioManager.soundOff);
    }

    void UpdateButton()
    {
        // A gray button means that channel is off.
        if(Cyvotor_AudioManager.musiceOff)
        {
            musicButton.GetComponent<GUI_Materials>().SetGrayShader();
        }
        else
        {
            musicButton.GetComponent<GUI_Materials>().CancelGrayShader();
        }

        if (Cyvotor_AudioManager.soundOff)
        {
            soundButton.GetComponent<GUI_Materials>().SetGrayShader();
        }
        else
        {
            soundButton.GetComponent<GUI_Materials>().CancelGrayShader();
        }
    }

    public static void Show()
    {
        inter.gameObject.SetActive(true);
        Time.timeScale = 0f;
    }

    public static void Hide()
    {
        inter.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }
}
