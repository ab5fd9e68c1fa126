/*
 * Keeps the player's lives, coins, diamonds and daily counters in one lazily created,
 * scene-persistent instance. Save mirrors all of them to PlayerPrefs and Load reads them back.
 * Init loads and, when TimeManager reports a new day, resets the daily counters and saves. Update
 * regenerates lives from the seconds TimeManager reports since its lives timestamp, one life per
 * getLivesTime seconds, up to maxLives. isNewDay and that timestamp hold loaded values only after
 * TimeManager has loaded.
 */
using UnityEngine;

public class PlayerDataManager : MonoBehaviour
{
    [System.Serializable]
    public class PlayerNewDayData{
        public int videoGetDiamond;
        public int videoGetLives;
        public int videoGetMoves;
        public int videoGetSpinWheel;
        public int spinWheelCount = 1;
        public int completedLevelCount;
        public int completedNewLevelCount;
        public int getStarCount;
        public int rechargeCount;
        public int buyDailyDiamondGoods = 1;

        public void Reset()
        {
            videoGetDiamond = videoGetLives = videoGetMoves = videoGetSpinWheel = 0;
            spinWheelCount = 2;
            completedLevelCount = completedNewLevelCount = getStarCount = rechargeCount = 0;
            buyDailyDiamondGoods = 1;
        }
    }

    public PlayerNewDayData _playerNewDayData = new PlayerNewDayData();

    static PlayerDataManager _inter;

    /// <summary>
    /// Created on first access on a new GameObject kept across scene loads.
    /// </summary>
    public static PlayerDataManager inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.name = "PlayerDataManger";
                _inter = go.AddComponent<PlayerDataManager>();
                GameObject.DontDestroyOnLoad(go);
            }
            return _inter;
        }
    }

    public PlayerNewDayData playerNewDayData
    {
        get
        {
            return _playerNewDayData;
        }
    }
    
    public bool canGetLivesForVideo
    {
        get
        {
            // Allows up to maxVideoGetLivesCount (10) video rewards per day; at 10 it returns
            // false.
            if(this.playerNewDayData.videoGetLives >= maxVideoGetLivesCount)
            {
                return false;
            }
            return true;
        }
    }

    public bool canGetDiamondForVideo
    {
        get
        {
            if(this.playerNewDayData.videoGetDiamond >= maxVideoGetDiamondCount)
            {
                return false;
            }
            return true;
        }
    }
    public bool canSpinWheel
    {
        get
        {
            // Allows a spin while free spins remain or while today's single video spin is unused.
            // For example, 0 spins and 0 video spins still gives true.
            if(this.playerNewDayData.spinWheelCount > 0 || this.playerNewDayData.videoGetSpinWheel < 1)
            {
                return true;
            }
            return false;
        }
    }
    int _lives;
    public int lives
    {
        get
        {
            return _lives;
        }
        set
        {
            // The timestamp restarts when lives rise, and also when lives drop from full, so
            // regeneration counts from the first life lost. Dropping 3 to 2 keeps the old
            // timestamp.
            if(value > _lives)
            {
                //开始计时
                TimeManager.SaveGetLivesTime();
            }else if(_lives == maxLives)
            {
                TimeManager.SaveGetLivesTime();
            }
            // Capped at maxLives and clamped to zero, then saved if changed.
            SetValidate(ref _lives, value > maxLives ? maxLives : value);
        }
    }

    public bool isFullLives
    {
        get
        {
            if (lives >= maxLives)
            {
                return true;
            }
            return false;
        }
    }

    int _coin;
    public int coin
    {
        get
        {
            return _coin;
        }
        set
        {
            // Goes through SetValidate, so coins are clamped at zero and have no upper cap.
            SetValidate(ref _coin, value);
        }
    }

    int _diamond;
    public int diamond
    {
        get
        {
            return _diamond;
        }
        set
        {
            SetValidate(ref _diamond, value);
        }
    }
    
    public const int maxLives = 5;
    public const int getLivesTime = 1800;

    public const int maxVideoGetDiamondCount = 10;
    public const int maxVideoGetLivesCount = 10;
    public const int maxVideoGetMovesCount = 10;
    public const int maxVideoGetSpinWheelCount = 1;
    public const int GetVideoDiamondQuota = 1;
    public const int GetVideoLivesQuota = 1;
    public const int GetVideoMovesQuota = 1;
    public const int GetVideoSpinWheelQuota = 1;
    public const int BuyFullLivesDiamondQuota = 10;
    
    public void Init()
    {
        // Load runs before the new-day check so the reset applies to the loaded values and not the
        // defaults.
        Load();
        if (TimeManager.isNewDay)
        {
            playerNewDayData.Reset();
            Save();
        }
    }
    
    public void GetDiamondForVideo()
    {
        playerNewDayData.videoGetDiamond++;
        // Adds to the field directly instead of through the setter, then saves explicitly.
        _diamond += GetVideoDiamondQuota;
        Save();
    }

    public void GetLivesForVideo()
    {
        playerNewDayData.videoGetLives++;
        // Adds to the field directly, so neither the maxLives cap nor the lives timestamp update
        // from the setter applies here.
        _lives += GetVideoLivesQuota;
        Save();
    }

    public void GetSpinWheelForVideo()
    {
        playerNewDayData.videoGetSpinWheel++;
        Save();
    }

    public void BuyDailyDiamondGoods()
    {
        playerNewDayData.buyDailyDiamondGoods--;
        Save();
    }

    /// <summary>
    /// Negative values become 0, and Save runs only when the stored value changes. Setting coin 10
    /// to -5 stores 0 and saves; setting it to 0 again does not save.
    /// </summary>
    protected void SetValidate(ref int currentValue,int newValue)
    {
        int validateSetValue = newValue;
        validateSetValue = validateSetValue < 0 ? 0 : validateSetValue;

        int cache = currentValue;
        currentValue = validateSetValue;
        if(cache != currentValue)
        {
            Save();            
        }        
    }

    public void BonusSpinWheelCount(int changeValidate)
    {
        int tarSpinWheelCount = playerNewDayData.spinWheelCount + changeValidate;
        // Works through ref because PlayerNewDayData is a class; for example, 2 spins plus -3 is
        // clamped to 0.
        SetValidate(ref playerNewDayData.spinWheelCount, tarSpinWheelCount);
    }

    public void BonusLives(int bonusCount)
    {
        // Zero or negative bonuses are ignored, and no maxLives cap is applied.
        if(bonusCount > 0)
        {
            _lives += bonusCount;
            Save();
        }
    }

    //获取通关后的奖励
    public void GetGameBonus(BonusData thisBonus)
    {
        if(thisBonus == null)
        {
            return;
        }

        // Coin and diamond go through their clamping setters, while boosters update and save their
        // own count under their own key.
        switch (thisBonus.type)
        {
            case BonusType.Coin:
                coin += thisBonus.count;
                break;
            case BonusType.Diamond:
                diamond += thisBonus.count;
                break;
            case BonusType.GameBooster:
                if(thisBonus.gameBooster != null)
                {
                    thisBonus.gameBooster.playerOwnCount += thisBonus.count;
                    thisBonus.gameBooster.Save();
                }
                break;
            case BonusType.Lives:
                BonusLives(thisBonus.count);
                break;
            case BonusType.SpinWheel:
                BonusSpinWheelCount(thisBonus.count);
                break;
        }
    }

    public void Load()
    {
        // PlayerPrefs.GetInt returns 0 for any key that has never been saved.
        _lives = PlayerPrefs.GetInt("PlayerLives");
        _coin = PlayerPrefs.GetInt("PlayerCoin");
        _diamond = PlayerPrefs.GetInt("PlayerDiamond");
        
        playerNewDayData.videoGetDiamond = PlayerPrefs.GetInt("Player_VideoGetDiamond");
        playerNewDayData.videoGetLives = PlayerPrefs.GetInt("Player_VideoGetLives");
        playerNewDayData.videoGetMoves = PlayerPrefs.GetInt("Player_VideoGetMoves");
        playerNewDayData.videoGetSpinWheel = PlayerPrefs.GetInt("Player_VideoGetSpinWheel");
        playerNewDayData.spinWheelCount = PlayerPrefs.GetInt("Player_SpinWheelCount");
        playerNewDayData.completedLevelCount = PlayerPrefs.GetInt("Player_CompletedLevelCount");
        playerNewDayData.completedNewLevelCount = PlayerPrefs.GetInt("Player_CompletedNewLevelCount");
        playerNewDayData.getStarCount = PlayerPrefs.GetInt("Player_GetStarCount");
        playerNewDayData.rechargeCount = PlayerPrefs.GetInt("Player_RechargeCount");
        playerNewDayData.buyDailyDiamondGoods = PlayerPrefs.GetInt("BuyDailyDiamondGoods");
    }

    public void Save()
    {
        PlayerPrefs.SetInt("PlayerLives", _lives);
        PlayerPrefs.SetInt("PlayerCoin", _coin);
        PlayerPrefs.SetInt("PlayerDiamond", _diamond);
        
        PlayerPrefs.SetInt("Player_VideoGetDiamond", playerNewDayData.videoGetDiamond);
        PlayerPrefs.SetInt("Player_VideoGetLives", playerNewDayData.videoGetLives);
        PlayerPrefs.SetInt("Player_VideoGetMoves", playerNewDayData.videoGetMoves);
        PlayerPrefs.SetInt("Player_VideoGetSpinWheel", playerNewDayData.videoGetSpinWheel);
        PlayerPrefs.SetInt("Player_SpinWheelCount", playerNewDayData.spinWheelCount);
        PlayerPrefs.SetInt("Player_CompletedLevelCount", playerNewDayData.completedLevelCount);
        PlayerPrefs.SetInt("Player_CompletedNewLevelCount", playerNewDayData.completedNewLevelCount);
        PlayerPrefs.SetInt("Player_GetStarCount", playerNewDayData.getStarCount);
        PlayerPrefs.SetInt("Player_RechargeCount", playerNewDayData.rechargeCount);
        PlayerPrefs.SetInt("BuyDailyDiamondGoods", playerNewDayData.buyDailyDiamondGoods);
    }

    void Update()
    {
        //检查是否获取能量
        //在体力没满的情况下
        if(inter.lives < maxLives)
        {
            //检查体力获取时间
            if(TimeManager.inter.getLastLivesTimeSpace > getLivesTime)
            {
                // Whole lives only: 4000 s since the timestamp gives 4000/1800 = 2 lives. The
                // timestamp then resets to now, so the leftover 400 s is not carried over.
                _lives += TimeManager.inter.getLastLivesTimeSpace/getLivesTime;
                _lives = _lives > maxLives ? maxLives : _lives;
                TimeManager.SaveGetLivesTime();
                Save();
            }
        }
    }
}
