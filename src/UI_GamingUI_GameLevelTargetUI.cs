/*
 * Singleton panel that shows the level goal before play. At Start it enables the one sub-panel
 * that matches the level's completion type, then hides itself. The game manager later calls Show
 * when the status becomes ShowLevelTarget. Once the loading screen reports it is hidden, the panel
 * plays its slide tween once, and while it updates it plays a show sound on a timer. Showed moves
 * the controller to StartGame and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GamingUI_GameLevelTargetUI : Cyvotor_ComponentSingletonObject<UI_GamingUI_GameLevelTargetUI>
{
    public GameObject clearAllItemUI;
    public GameObject itemObj;
    public GameObject openTopUI;

    public Text limitText;

    public Transform itemGrid;
    public UI_GameUI_TargetItemUI targetItemUI;

    public AudioClip showAudio;

    /// <summary>
    /// Set once the slide tween has started, so the tween runs only once per instance.
    /// </summary>
    private bool isShowed;

    public Cyvotor_TweenRuntime tweenPosition;


    void Start()
    {
        switch (GameController.getGameLevel.completeType)
        {
            case GameLevelCompleteType.ClearAllItem:
                clearAllItemUI.SetActive(true);
                itemObj.SetActive(false);
                openTopUI.SetActive(false);
                break;
            case GameLevelCompleteType.SaveItem:
                clearAllItemUI.SetActive(false);
                itemObj.SetActive(true);
                openTopUI.SetActive(false);
                break;
            case GameLevelCompleteType.OpenTop:
                clearAllItemUI.SetActive(false);
                itemObj.SetActive(false);
                openTopUI.SetActive(true);
                break;
        }

        Hide();
        time = Time.time;
    }

    /// <summary>
    /// Holds Time.time from the last Start or Show; timeV is the seconds elapsed since then.
    /// </summary>
    float time;
    bool playAudio;

    public float timeV;

    void Update()
    {
        if (UI_LoadingUI.getIsHide && !isShowed)
        {
            tweenPosition.Play();
            isShowed = true;
        }

        timeV = Time.time - time;

        // The show sound first plays when timeV is between 0.2 and 1 second. It plays again after
        // 2.3 seconds, which clears the flag. Because timeV then stays above 1, it stays silent
        // until Show resets the timer. Example: Show at time 10 gives a sound near 10.2 and
        // another after 12.3, then nothing more.
        if (!playAudio)
        {
            if (timeV > 0.2f && timeV < 1f)
            {
                Cyvotor_AudioManager.inter.Play(showAudio);
                playAudio = true;
            }
        }
        else
        {
            if (timeV > 2.3f)
            {
                Cyvotor_AudioManager.inter.Play(showAudio);
                playAudio = false;
            }
        }
    }

    public void Showed()
    {
        GameController.inter.SetGameStatus(GameStatus.StartGame);
        gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        // Resets the timer so the sound sequence restarts from this Show.
        time = Time.time;
    }
}
