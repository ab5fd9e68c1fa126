/*
 * Daily bonus wheel run as a state machine in Update. Show draws 8 distinct bonuses into
 * curBonusData and labels the wheel slots. A spin click pays with a free daily spin, a video or
 * diamonds, and DoSpinWheel picks the prize by weighted chance before the wheel moves. The wheel
 * then accelerates and holds top speed until five turns. SlowDown then brakes it onto the chosen
 * slot, and Bonus shows and grants the prize. The wheel returns to Wait when the bonus panel
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_SpinWheelUI : Cyvotor_ComponentSingletonObject<UI_SpinWheelUI>
{
    [System.Serializable]
    public class SpinWheelAudioSetting
    {
        public AudioClip getBonusAudio;
        public AudioClip wheelingAudio;

        public AudioClip spinButtonAudio;
        public AudioClip buySpinAudio;
        public AudioClip buySpinErrorAudio;
    }

    public enum SpinWheelStatus
    {
        Wait,
        Accelerate,
        Spin,
        SlowDown,
        Bonus
    }

    public int spinPrice = 10;

    public List<GameBonusData> bonusData = new List<GameBonusData>();

    public SpinWheelAudioSetting audioSetting = new SpinWheelAudioSetting();

    /// <summary>
    /// This list is static and refilled on each Show, so it holds the bonuses currently on the
    /// wheel in slot order.
    /// </summary>
    public static List<GameBonusData> curBonusData = new List<GameBonusData>();

    public SpinWheelStatus status;

    public GUI_Button closeButton;
    public GUI_Button spinButton;

    public GameObject spinButton_SpinUI;
    public GameObject spinButton_VideoUI;
    public GameObject spinButton_BuySpinUI;

    public Text spinPriceText;
    public Text countText;

    public Transform wheel;

    public Transform bonusUI;
    public Image bonusImage;
    public Text bonusText;

    /// <summary>
    /// Index into curBonusData of the prize picked in DoSpinWheel. SlowDown aims at it and Bonus
    /// grants it.
    /// </summary>
    private int bonusItemID;

    /// <summary>
    /// angle is the wheel's accumulated z rotation in degrees, and speed is in degrees per second.
    /// </summary>
    private float speed;
    private float angle;
    private float a;
    private float targetAngle;

    private UI_SpinWheelUI_ItemUI[] items;

    void Start()
    {
        closeButton.SetNewListener(closeButton_OnClick);
        spinButton.SetNewListener(spinButton_OnClick);

        items = GetComponentsInChildren<UI_SpinWheelUI_ItemUI>();
        Hide();

        bonusUI.gameObject.SetActive(false);
        spinPriceText.text = spinPrice.ToString();
    }

    void SetStatus(SpinWheelStatus setStatus)
    {
        status = setStatus;
        switch (setStatus)
        {
            case SpinWheelStatus.Wait:
                closeButton.CancelGrayShader();
                spinButton.CancelGrayShader();
                break;

            case SpinWheelStatus.SlowDown:
                // The target is the slot angle (45 degrees per slot) plus the whole turns already
                // made, plus 3 more turns, offset by an integer from -18 to 17. Example:
                // bonusItemID 2 at angle 1800 gives 90 + 1800 + 1080 = 2970, before the offset.
                targetAngle = bonusItemID * 45 + (int)(angle / 360f) * 360 + 360 * 3 + Random.Range(-18, 18);
                break;

            case SpinWheelStatus.Bonus:
                bonusUI.gameObject.SetActive(true);
                bonusUI.GetComponent<Cyvotor_TweenRuntime>().Play();
                // The prize is granted when the wheel stops, not when the spin is paid for.
                GameBonusData gameBonus = curBonusData[bonusItemID];

                bonusImage.sprite = gameBonus.getIcon;
                bonusText.text = "X" + gameBonus.count;

                PlayerDataManager.inter.GetGameBonus(gameBonus);
                Cyvotor_AudioManager.inter.Play(audioSetting.getBonusAudio);
                break;
        }
    }

    void Update()
    {
        switch (status)
        {
            case SpinWheelStatus.Wait:
                // The button face shows which payment the next click will use: a free spin, a
                // video or diamonds.
                if (PlayerDataManager.inter.canSpinWheel)
                {
                    if (PlayerDataManager.inter.playerNewDayData.spinWheelCount > 0)
                    {
                        spinButton_SpinUI.SetActive(true);
                        spinButton_VideoUI.SetActive(false);
                        spinButton_BuySpinUI.SetActive(false);
                    }
                else
                    {
                        spinButton_SpinUI.SetActive(false);
                        spinButton_VideoUI.SetActive(true);
                        spinButton_BuySpinUI.SetActive(false);
                    }
                }
                else
                {
                    spinButton_SpinUI.SetActive(false);
                    spinButton_VideoUI.SetActive(false);
                    spinButton_BuySpinUI.SetActive(true);
                }
                break;

            case SpinWheelStatus.Accelerate:
                // Speed rises by 200 degrees per second every second, so the 500 cap is reached
                // after 2.5 seconds.
                speed += 200 * Time.deltaTime;
                if (speed >= 500)
                {
                    speed = 500f;
                    // SetStatus has no Spin case, so setting the field directly has the same
                    // effect.
                    status = SpinWheelStatus.Spin;
                }
                RotateWheel();
                break;

            case SpinWheelStatus.Spin:
                // angle was wrapped below 360 when the spin started, so this waits for about five
                // full turns. Snapping to 1800 gives SlowDown an exact starting point.
                if (angle >= 360 * 5)
                {
                    angle = 360 * 5;
                    SetStatus(SpinWheelStatus.SlowDown);
                }
                else
                {
                    RotateWheel();
                }
                break;

            case SpinWheelStatus.SlowDown:
                // The deceleration v²/(2d) stops the wheel over the remaining distance d, and
                // recomputing it each frame keeps the stop on target. Example: 500 degrees per
                // second with 1170 degrees left gives about 106.8 degrees per second squared.
                a = speed * speed / ((targetAngle - angle) * 2);
                speed -= a * Time.deltaTime;
                // Below 0.01 degrees per second the wheel counts as stopped, and the prize is
                // granted.
                if (speed <= 0.01f)
                {
                    speed = 0f;
                    SetStatus(SpinWheelStatus.Bonus);
                }
                RotateWheel();
                break;

            case SpinWheelStatus.Bonus:
                // Stays in Bonus until the bonus panel object is inactive. Moving to Wait then
                // clears the gray on both buttons.
                if(!bonusUI.gameObject.activeSelf)
                {
                    SetStatus(SpinWheelStatus.Wait);
                }
                break;
        }

        // Refreshed every frame, whatever the state.
        countText.text = PlayerDataManager.inter.playerNewDayData.spinWheelCount.ToString();
    }

    void RotateWheel()
    {
        angle += speed * Time.deltaTime;
        // Only the z rotation is written, so the wheel turns in the UI plane.
        wheel.localEulerAngles = new Vector3(0f, 0f, angle);
    }

    void closeButton_OnClick(GameObject go)
    {
        Hide();
    }

    void spinButton_OnClick(GameObject go)
    {
        // Clicks are ignored while the wheel is spinning or showing a prize.
        if (status != SpinWheelStatus.Wait)
        {
            return;
        }
        if (PlayerDataManager.inter.canSpinWheel)
        {
            if (PlayerDataManager.inter.playerNewDayData.spinWheelCount > 0)
            {
                DoSpinWheel();

                Cyvotor_AudioManager.inter.Play(audioSetting.spinButtonAudio);
            }
            else
            {
                // The free spins are used up: the daily video gives one more.
                ADManager.ShowVideo();
                // The spin is granted and started in the same click, right after the video call
                // returns.
                PlayerDataManager.inter.GetSpinWheelForVideo();
                DoSpinWheel();
                spinButton.SetGrayShader();
            }
        }
        else
        {
            if (PlayerDataManager.inter.diamond >= spinPrice)
            {
                // Diamonds are deducted before the spin. With too few, the store opens on the
                // diamond page and no spin starts.
                PlayerDataManager.inter.diamond -= spinPrice;
                DoSpinWheel();
            }
            
            else
            {
                UI_StoreUI.ShowPage(UI_StoreUI.StorePage.DiamaondPage);
            }
        }
    }

    void DoSpinWheel()
    {
        speed = 0f;
        // Wraps angle into the range 0 to 360 while keeping the visible position, so the five-turn
        // check and the turn count in SlowDown start fresh. Example: 2975 becomes 2975 - 8 × 360 =
        // 95.
        angle = angle - (int)(angle / 360f) * 360;

        status = SpinWheelStatus.Accelerate;

        // Weighted pick: sum all the probabilities, draw a float up to that total, and take the
        // entry whose cumulative range holds the draw. Example: weights 1, 3 and 6 give a total of
        // 10, and a draw of 2.5 falls in [1, 4), which picks index 1. An entry with weight 0 has
        // an empty range and is never picked.
        float totalProbability = 0f;
        for (int i = 0; i < curBonusData.Count; i++)
        {
            GameBonusData gameBonus = curBonusData[i];
            totalProbability += gameBonus.probability;
        }

        float probability = Random.Range(0f, totalProbability);

        totalProbability = 0f;
        for (int i = 0; i < curBonusData.Count; i++)
        {
            GameBonusData gameBonus = curBonusData[i];
            if (probability >= totalProbability && probability < totalProbability + gameBonus.probability)
            {
                bonusItemID = i;
                break;
            }
            totalProbability += gameBonus.probability;
        }

        // The daily spin count is adjusted by -1 on every payment path, including the diamond and
        // video ones.
        PlayerDataManager.inter.BonusSpinWheelCount(-1);
        // Both buttons stay gray until SetStatus(Wait) clears them after the prize.
        spinButton.SetGrayShader();
        closeButton.SetGrayShader();
    }

    public override void Show()
    {
        base.Show();

        List<GameBonusData> autoBonus = new List<GameBonusData>();

        autoBonus.AddRange(bonusData);

        List<GameBonusData> randomBonus = new List<GameBonusData>();

        // This draws without replacement, so bonusData needs at least 8 distinct entries, and the
        // draw order becomes the slot order.
        while (randomBonus.Count < 8)
        {
            GameBonusData gameBonus = autoBonus[Random.Range(0, autoBonus.Count)];
            randomBonus.Add(gameBonus);
            autoBonus.Remove(gameBonus);
        }

        curBonusData.Clear();
        curBonusData.AddRange(randomBonus);

        // items must not outnumber the 8 drawn bonuses, since slot i takes bonus i.
        for (int i = 0; i < items.Length; i++)
        {
            UI_SpinWheelUI_ItemUI spinWheelUIItem = items[i];
            GameBonusData gameBonus = randomBonus[i];
            spinWheelUIItem.SetUI(gameBonus.getIcon, "X" + gameBonus.count.ToString());
        }
    }
}
