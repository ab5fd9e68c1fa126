/*
 * Holds the runtime state of one level being played: score, moves, time, progress on each target,
 * counts of loaded items, and per-round item lists. The grid logic calls OnItemLoad when an item
 * lands in a lattice and OnItemDie when one dies. OnItemDie queues the item, drops it from the
 * tracking lists through RemoveGameItem, tallies it by death type and credits level targets.
 * UpdateRoundData, run at round end, refreshes round_outToPopItems and sends the round's dead
 * items back to GameItemPool. The remaining members answer UI and completion queries from the
 * level data and the progress entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamingData
{
    GameLevel curGameLevel;
    GamingLevelTargets[] levelTargets;
    int gameScore;
    int gameMoves;
    int gameTime;
    float m_magicPotion;
    LatticeMatrix m_latticeMatrix = new LatticeMatrix();
    /// <summary>
    /// Number of loaded game items per Item. OnItemLoad raises it and RemoveGameItem lowers it,
    /// never below 0.
    /// </summary>
    Dictionary<Item, int> InGamingItemCount = new Dictionary<Item, int>();
    Lattice m_currentTopLattice;
    /// <summary>
    /// Death tallies, split by death type; only Player deaths also count toward level targets.
    /// </summary>
    GamingGetItemDate PlayerDieItemCount = new GamingGetItemDate();
    GamingGetItemDate ItemSelfDieItemCount = new GamingGetItemDate();
    public List<GameItem> curMoveItems = new List<GameItem>();
    public List<GameItem> curDeathingItems = new List<GameItem>();
    public List<GameItem> haveRoundEventItems = new List<GameItem>();
    public List<GameItem> roundMoveItems = new List<GameItem>();
    /// <summary>
    /// Items loaded with the isOutToPop flag; UpdateRoundData copies this list into
    /// round_outToPopItems at every round end.
    /// </summary>
    List<GameItem> loadOutToPopItems = new List<GameItem>();
    public List<GameItem> round_outToPopItems = new List<GameItem>();
    /// <summary>
    /// Items that died this round, kept until UpdateRoundData hides them through GameItemPool.
    /// </summary>
    List<GameItem> round_PopItems = new List<GameItem>();
    /// <summary>
    /// Items given the aroundHavePop flag this round; UpdateRoundData clears the flag and the list.
    /// </summary>
    List<GameItem> round_aroundPopItems = new List<GameItem>();

    public Transform ITNTargetUIPos;
    public Transform replacedItemsTransform;
    public Transform movesTargetTransform;

    public GamingData(GameLevel levelData)
    {
        // Every level target gets its own GamingLevelTargets, filled by Copy, with progress
        // starting at 0; progress is counted on these entries.
        levelTargets = new GamingLevelTargets[levelData.levelTargetCount];
        for (int i = 0; i < levelData.levelTargetCount; i++)
        {
            GameLevelTarget levelTarget = levelData.GetLevelTarget(i);
            levelTargets[i] = new GamingLevelTargets();
            levelTargets[i].Copy(levelTarget);
            levelTargets[i].playerGetCount = 0;
        }
        gameMoves = levelData.movesLimit;
        curGameLevel = levelData;
        m_currentTopLattice = null;
    }

    public LatticeMatrix latticeMatrix
    {
        set { m_latticeMatrix = value; }
        get { return m_latticeMatrix; }
    }

    public Dictionary<Item, int> getInGamingItemCount
    {
        get { return InGamingItemCount; }
    }

    int m_itemTotalInMap = 0;

    BonusData m_curBonus;

    public float magicPotion
    {
        // Capped at 1; there is no lower bound.
        set { m_magicPotion = value > 1 ? 1 : value; }
        get { return m_magicPotion; }
    }

    public Lattice currentTopLattice
    {
        get { return m_currentTopLattice; }
    }

    #region 游戏关卡数据
    public int  targetCount
    {
        get { return levelTargets.Length; }
    }
    public int getGameScore
    {
        get { return gameScore; }
    }
    public int getGameMoves
    {
        get { return gameMoves; }
    }
    public int getGameTime
    {
        set
        {
            // Clamped to the range 0 to timeLimit: with a limit of 60, setting 75 stores 60 and
            // setting -3 stores 0.
            gameTime = value;
            gameTime = gameTime < 0 ? 0 : gameTime;
            gameTime = gameTime > curGameLevel.timeLimit ? curGameLevel.timeLimit : gameTime;
        }
        get { return gameTime; }
    }

    public int getGameTimeLeft
    {
        get
        {
            return curGameLevel.timeLimit - gameTime;
        }
    }
    public int currentStarCount
    {
        get
        {
            // Walks the star thresholds from the highest down and returns the number of the first
            // one the score strictly beats. With thresholds 100, 200 and 300, a score of 250 gives
            // 2, and a score of exactly 200 gives 1.
            for (int i = curGameLevel.starScoreCount - 1; i >= 0; i--)
            {
                if (gameScore > curGameLevel.GetStarScore(i))
                {
                    return i + 1;
                }
            }
            return 0;
        }
    }
    public int openTopRaw
    {
        get
        {
            if (curGameLevel == null)
            {
                return 0;
            }
            // Until a top lattice has been set, the full row count is reported.
            if (currentTopLattice == null)
            {
                return curGameLevel.yCount;
            }
            return currentTopLattice.y;
        }
    }

    public BonusData getCurBonus
    {
        get
        {
            int starCount = currentStarCount;
            // No bonus is given below the level's required star count.
            if (starCount < curGameLevel.starCount)
            {
                return null;
            }
            // Built once and cached, so stars gained after the first read do not change the bonus
            // returned.
            if (m_curBonus == null)
            {
                BonusData bonusData = new BonusData();
                BonusData curStarReward = curGameLevel.GetReward(starCount-1);
                BonusData needScoreReward = curGameLevel.GetReward(curGameLevel.starCount - 1);
                if (curStarReward != null)
                    bonusData.CopyData(curStarReward);
                if (needScoreReward != null)
                {
                    // The count is the reward for the current stars minus the reward at the
                    // required stars. With 1 star required and 3 reached, reward index 2 with
                    // count 30 minus index 0 with count 10 gives 20.
                    bonusData.count = curStarReward.count - needScoreReward.count;
                }
                m_curBonus = bonusData;
            }
            return m_curBonus;
        }
    }
    public int itemTotalInMap
    {
        // Counted on reading: OnItemLoad runs before the item is placed in its lattice.
        get { UpdateItemTotalInMap(); return m_itemTotalInMap; }
    }

    #endregion

    #region 游戏获得数据
    public bool IsGameLevelComplete
    {
        get
        {
            // Only these three completion types can report true; any other type falls through to
            // false.
            switch (curGameLevel.completeType)
            {
                case GameLevelCompleteType.ClearAllItem:
                    {
                        // ClearAllItem is judged by the matrix's row count, not by itemTotalInMap.
                        if (latticeMatrix.yCount <= 0)
                        {
                            return true;
                        }
                    }
                    break;
                case GameLevelCompleteType.SaveItem:
                    {
                        if (IsMeetGetItem)
                        {
                            return true;
                        }
                    }
                    break;
                case GameLevelCompleteType.OpenTop:
                    {
                        // OpenTop is met only once the top lattice has been set and is at row 0.
                        if (currentTopLattice != null)
                        {
                            if (currentTopLattice.y == 0)
                            {
                                return true;
                            }
                        }
                    }
                    break;
            }
            return false;
        }
    }

    public bool IsMeetGetItem
    {
        get
        {
            // A level with no targets passes at once, because the loop never runs.
            for (int i = 0; i < levelTargets.Length; i++)
            {
                if (levelTargets[i].playerGetCount < levelTargets[i].targetCount)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool IsMeetTimeOver
    {
        get
        {
            // Running out of time ends only time-limited levels; for other limit types this stays
            // false.
            if (getGameTimeLeft <= 0 && curGameLevel.levelLimit == GameLevelLimitType.Time)
            {
                return true;
            }
            return false;
        }
    }
    #endregion
    #region 获取关卡数据
    public bool IsTargetItem(Item thisItem)
    {
        // Reads the level's own targets rather than the progress entries, so a target that is
        // already completed still counts.
        for (int i = 0; i < curGameLevel.levelTargetCount; i++)
        {
            if (curGameLevel.GetLevelTarget(i).targetItem == thisItem)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsDefulTargetItem(Item thisItem)
    {
        if (thisItem.itemType == ItemType.Standard)
        {
            return this.IsTargetItem(thisItem);
        }
        return false;
    }

    public int getCurItemTotal
    {
        get
        {
            int total = 0;
            for (int i = 0; i < levelTargets.Length; i++)
            {
                // Sums raw progress, including any excess beyond a target's count.
                total += levelTargets[i].playerGetCount;
            }
            return total;
        }
    }

    public int getNeedItemTotal
    {
        get
        {
            return curGameLevel.itemTargetTotal; 
        }
    }
    #endregion

    public int getTargetScore
    {
        get { return curGameLevel.GetStarScore(0); }
    }
    public int getMaxScore
    {
        get { return curGameLevel.GetStarScore(curGameLevel.starScoreCount-1); }
    }

    public void SetCurrentTopLattice(Lattice setLattice)
    {
        // A null lattice is ignored, so once a top lattice is set it can be replaced but never
        // cleared.
        if (!Lattice.IsNull(setLattice))
        {
            m_currentTopLattice = setLattice;
        }
    }

    public int GetScoreFromStar(int starLevel)
    {
        // Star indices out of range give a score of 0.
        if (starLevel < curGameLevel.starScoreCount)
        {
            return curGameLevel.GetStarScore(starLevel);
        }
        return 0;
    }

    public GamingLevelTargets GetGamingLevelTarget(int inex)
    {
        // Indices at or past targetCount give null; the indexed getters below use the same bound.
        if (inex < levelTargets.Length)
        {
            return levelTargets[inex];
        }
        return null;
    }

    public int[] GetTargetItemCount(int inex)
    {
        if (inex < levelTargets.Length)
        {
            GamingLevelTargets levelTarget = levelTargets[inex];
            return new int[2]{levelTarget.playerGetCount,levelTarget.targetCount };
        }
        // Out of range, this gives an array of two zeros.
        return new int[2];
    }

    public string GetTargetItemString(int inex)
    {
        if (inex < levelTargets.Length)
        {
            GamingLevelTargets levelTarget = levelTargets[inex];
            return levelTarget.playerGetCount + "/" + levelTarget.targetCount;
        }
        return string.Empty;
    }

    public string GetTargetRemainingItemString(int inex)
    {
        if (inex < levelTargets.Length)
        {
            GamingLevelTargets levelTarget = levelTargets[inex];
            int cureentTaret = levelTarget.targetCount - levelTarget.playerGetCount;
            // Clamped at 0: a target of 5 with 7 collected shows "0".
            cureentTaret = cureentTaret < 0 ? 0 : cureentTaret;
            return cureentTaret.ToString();
        }
        return string.Empty;
    }

    public bool GetTargetItemCompose(int inex)
    {
        if (inex < levelTargets.Length)
        {
            GamingLevelTargets levelTarget = levelTargets[inex];
            if (levelTarget.playerGetCount >= levelTarget.targetCount)
            {
                return true;
            }
        }
        return false;
    }

    public Texture2D GetTargetItemTexture(int inex)
    {
        ItemSprite itemSprite = this.GetTargetItemSprite(inex);
        if (itemSprite == null)
        {
            return null;
        }
        return itemSprite.texture;
    }

    public ItemSprite GetTargetItemSprite(int inex)
    {
        if (inex < levelTargets.Length)
        {
            // Read through the base type, since only targetItem is needed.
            GameLevelTarget levelTarget = levelTargets[inex];
            return levelTarget.targetItem.GetUIShowSprite();
        }
        return null;
    }

    public Texture2D[] GetTargetItemTextures()
    {
        ItemSprite[] itemSprites = this.GetTargetItemSprites();
        Texture2D[] textures = new Texture2D[itemSprites.Length];
        for (int i = 0; i < textures.Length; i++)
        {
            ItemSprite itemSprite = itemSprites[i];
            if (itemSprite == null)
            {
                textures[i] = null;
            }
            else
            {
                textures[i] = itemSprite.texture;
            }
        }
        return textures;
    }

    public ItemSprite[] GetTargetItemSprites()
    {
        ItemSprite[] itemSprites = new ItemSprite[levelTargets.Length];
        for (int i = 0; i < levelTargets.Length; i++)
        {
            GameLevelTarget levelTarget = levelTargets[i];
            itemSprites[i] = levelTarget.targetItem.GetUIShowSprite();
        }
        return itemSprites;
    }


    public int GetItemDieCount(Item dieItem)
    {
        // Defaults to deaths caused by the player.
        return GetItemDieCount(dieItem, DoItemDeathType.Player);
    }

    public int GetItemDieCount(Item dieItem, DoItemDeathType doDeathType)
    {
        switch (doDeathType)
        {
            case DoItemDeathType.Player:
                {
                    return PlayerDieItemCount.GetItemCount(dieItem);
                }
            case DoItemDeathType.ItemSelf:
                {
                    return ItemSelfDieItemCount.GetItemCount(dieItem);
                }
        }
        return 0;
    }

    public int GetInGamingItemCount(Item thisItem)
    {
        if (InGamingItemCount.ContainsKey(thisItem))
        {
            return InGamingItemCount[thisItem];
        }
        return 0;
    }

    public int GetTargetItemNeedCount(Item thisItem)
    {
        for (int i = 0; i < targetCount; i++)
        {
            if (thisItem == levelTargets[i].targetItem)
            {
                return levelTargets[i].targetCount;
            }
        }
        return 0;
    }

    public void SetLevelTargetGetTransform(GamingLevelTargets target, Transform getTransform)
    {
        for (int i = 0; i < targetCount; i++)
        {
            // Matches by reference and updates every entry that matches.
            if (levelTargets[i] == target)
            {
                levelTargets[i].uiTransform = getTransform;
            }
        }
    }

    public Transform GetItemUITransform(GameItem thisGameItem)
    {
        if (thisGameItem == null)
        {
            return null;
        }
        // An item whose death events, for its own death type, add moves or time is sent to
        // movesTargetTransform. Otherwise the first unfinished target for the same Item supplies
        // its UI transform. Null means the item has no destination.
        switch (thisGameItem.itemDeathType)
        {
            case DoItemDeathType.Player:
                {
                    for (int i = 0; i < thisGameItem.playerDeathEventCount; i++)
                    {
                        ItemEvent itemEvent = thisGameItem.playerDeathEvents[i];
                        switch(itemEvent.eventType)
                        {
                            case ItemEventType.AddMoves:
                            case ItemEventType.AddTimes:
                                {
                                    return movesTargetTransform;
                                }
                        }
                    }
                }
                break;
            case DoItemDeathType.ItemSelf:
                {
                    for (int i = 0; i < thisGameItem.selfDeathEventCount; i++)
                    {
                        ItemEvent itemEvent = thisGameItem.selfDeathEvents[i];
                        switch (itemEvent.eventType)
                        {
                            case ItemEventType.AddMoves:
                            case ItemEventType.AddTimes:
                                {
                                    return movesTargetTransform;
                                }
                        }
                    }
                }
                break;
        }
        Item thisItem = thisGameItem.item;
        for (int i = 0; i < levelTargets.Length; i++)
        {
            GamingLevelTargets levelTarget =  levelTargets[i];
            if (levelTarget.targetItem == thisItem && !levelTarget.isCompleted)
            {
                return levelTarget.uiTransform;
            }
        }
        return null;
    }
    #region  item操作

    /// <summary>
    /// Drops the item from the per-round lists only; counts and death data are left unchanged.
    /// </summary>
    public void RemoveOutToPopItems(GameItem removeItem)
    {
        if (round_outToPopItems.Contains(removeItem))
        {
            round_outToPopItems.Remove(removeItem);
        }
        if(haveRoundEventItems.Contains(removeItem))
        {
            haveRoundEventItems.Remove(removeItem);
        }
        if(roundMoveItems.Contains(removeItem))
        {
            roundMoveItems.Remove(removeItem);
        }
    }

    public void RemoveGameItem(GameItem removeItem)
    {
        // Items never loaded are skipped. round_PopItems is left alone, so an item queued by
        // OnItemDie stays queued for pooling.
        if (InGamingItemCount.ContainsKey(removeItem.item))
        {
            InGamingItemCount[removeItem.item] -= 1;
            if (InGamingItemCount[removeItem.item] < 0)
            {
                InGamingItemCount[removeItem.item] = 0;
            }
        }
        if (curDeathingItems.Contains(removeItem))
        {
            curDeathingItems.Remove(removeItem);
        }
        if (curMoveItems.Contains(removeItem))
        {
            curMoveItems.Remove(removeItem);
        }
        if (loadOutToPopItems.Contains(removeItem))
        {
            loadOutToPopItems.Remove(removeItem);
        }
        if (haveRoundEventItems.Contains(removeItem))
        {
            haveRoundEventItems.Remove(removeItem);
        }
        if (roundMoveItems.Contains(removeItem))
        {
            roundMoveItems.Remove(removeItem);
        }
    }

    public void AddTargetGameItem(GameItem addGameItem)
    {
        Item thisItem = addGameItem.item;
        for (int i = 0; i < levelTargets.Length; i++)
        {
            GamingLevelTargets levelTarget = levelTargets[i];
            // Only the first unfinished target for this Item is credited, and it gets the item's
            // whole itemCount, which may overshoot. A target of 10 with progress 8 and itemCount 3
            // reaches 11; its UI transform is then cleared so GetItemUITransform stops returning
            // it.
            if (levelTarget.targetItem == thisItem && !levelTarget.isCompleted)
            {
                levelTarget.playerGetCount += addGameItem.itemCount;

                if (levelTarget.playerGetCount >= levelTarget.targetCount)
                {
                    levelTarget.uiTransform = null;
                }
                return;
            }
        }
    }

    public void AddAroundPopGameItem(GameItem aroundGItem)
    {
        // The flag is set once per round and cleared again in UpdateRoundData.
        if (!round_aroundPopItems.Contains(aroundGItem))
        {
            aroundGItem.aroundHavePop = true;
            round_aroundPopItems.Add(aroundGItem);
        }
    }

    public bool RoundPopContainsItem(Item item)
    {
        for (int i = 0; i < round_PopItems.Count; i++)
        {
            if (round_PopItems[i].item == item)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateRoundData()
    {
        // Rebuilt from the load list each round, so items taken out by RemoveOutToPopItems come
        // back if they are still in loadOutToPopItems.
        round_outToPopItems.Clear();
        round_outToPopItems.AddRange(loadOutToPopItems);
        if (round_PopItems.Count > 0)
        {
            for (int i = 0; i < round_PopItems.Count; i++)
            {
                GameItem gameItem = round_PopItems[i];
                // Dead items go back to the pool here, at round end, not at the moment they die.
                GameItemPool.inter.HideObject(gameItem);
            }
            round_PopItems.Clear();
        }
        for (int i = 0; i < round_aroundPopItems.Count; i++)
        {
            GameItem gameItem = round_aroundPopItems[i];
            gameItem.aroundHavePop = false;
        }
        round_aroundPopItems.Clear();
    }

    #endregion
    #region  数据更新关数据更新

    /// <summary>
    /// Scans the whole grid on every read of itemTotalInMap, so the cost grows with xCount*yCount.
    /// </summary>
    private void UpdateItemTotalInMap()
    {
        int total = 0;
        for (int x = 0; x < latticeMatrix.xCount; x++)
        {
            for (int y = 0; y < latticeMatrix.yCount; y++)
            {
                Lattice lattice = latticeMatrix.GetLattice(x, y);
                // Counts lattices that hold an item, one per lattice.
                if (lattice.IsHaveItemLattice())
                {
                    total++;
                }
            }
        }
        m_itemTotalInMap = total;
    }

    //得分变化
    public void OnGameScoreChange(int changeScore)
    {
        gameScore += changeScore;
        // The score never goes below 0.
        gameScore = gameScore <= 0 ? 0 : gameScore;
    }

    //道具加载 一格道具移动到新的格子上
    public void OnItemLoad(GameItem loadItem)
    {
        if (!InGamingItemCount.ContainsKey(loadItem.item))
        {
            InGamingItemCount.Add(loadItem.item, 0);
        }
        // The counter rises on every call, while the lists below skip duplicates.
        InGamingItemCount[loadItem.item] += 1;

        // 设置一下道具的死亡需要出战到外面的方式
        if (loadItem.item.itemBoolean.isOutToPop.isTrue() && !loadOutToPopItems.Contains(loadItem))
        {
            loadOutToPopItems.Add(loadItem);
        }
        // 设置道具需要在回合结束需要处理逻辑的道具
        if (loadItem.roundEventCount > 0)
        {
            if (!haveRoundEventItems.Contains(loadItem))
            {
                haveRoundEventItems.Add(loadItem);
            }
        }
        // 设置道具在格子之间移动的时候需要在回合之后处理的道具
        if (loadItem.item.itemBoolean.isRoundMove.booleanValue)
        {
            if (!roundMoveItems.Contains(loadItem))
            {
                roundMoveItems.Add(loadItem);
            }
        }
    }

    //道具死亡
    public void OnItemDie(GameItem deathGameItem)
    {
        Item deathItem = deathGameItem.item;
        // Queued before RemoveGameItem, which leaves round_PopItems alone, so the item is still
        // pooled at round end.
        if (!round_PopItems.Contains(deathGameItem))
        {
            round_PopItems.Add(deathGameItem);
        }
        RemoveGameItem(deathGameItem);

        // Player deaths are tallied and credited to targets; ItemSelf deaths are only tallied; any
        // other death type is neither.
        switch (deathGameItem.itemDeathType)
        {
            case DoItemDeathType.Player:
                {
                    PlayerDieItemCount.AddGetItem(deathGameItem);
                    //判断该道具是否被目标需要
                    AddTargetGameItem(deathGameItem);
                }
                break;
            case DoItemDeathType.ItemSelf:
                {
                    ItemSelfDieItemCount.AddGetItem(deathGameItem);
                }
                break;
        }
    }

    public void OnGameMovesChange(int changeMoves)
    {
        gameMoves += changeMoves;
        // Moves never go below 0.
        gameMoves = gameMoves <= 0 ? 0 : gameMoves;
    }
    #endregion

    public class GamingItemGetTransform
    {
        public Item getItem;
        public Transform getTransform;
        public GamingItemGetTransform(Item setGetItem, Transform setGetTransform)
        {
            getItem = setGetItem;
            getTransform = setGetTransform;
        }
    }

    public class GamingLevelTargets : GameLevelTarget
    {
        public Transform uiTransform;
        public int playerGetCount;
        public GamingLevelTargets()
        {
        }

        public int currentTargetCount
        {
            // Amount still needed, or 0 once the target is reached.
            get { return playerGetCount > targetCount ? 0 : targetCount - playerGetCount; }
        }
        public bool isCompleted
        {
            get
            {
                if (playerGetCount >= targetCount)
                {
                    return true;
                }
                return false;
            }
        }
    }

    public class GamingLevelHideMap : GameLevelHideMap
    {
        public Transform uiTransform;
        public int playerGetCount;
        public bool isUnlock = false;
        public GamingLevelHideMap()
        {
        }

        public int currentTargetCount
        {
            // Amount still needed to unlock, or 0 once unlockCount is reached.
            get { return playerGetCount > unlockCount ? 0 : unlockCount - playerGetCount; }
        }

        public bool isCompleted
        {
            get
            {
                if (playerGetCount >= unlockCount)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
