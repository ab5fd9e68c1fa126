/*
 * Runs one level of a shooting-and-matching game on a lattice of offset rows. Awake resolves the
 * level, builds the static GamingData and copies the level's lattices into it. Update then steps a
 * GameStatus state machine through loading items, scrolling the camera and play. During play,
 * Gaming polls a second state, GamingStatus: the usual cycle is PlayerInput aiming,
 * ShootingBubble, ComputingPopBubble, PopBubble, DropNotFixedBubble, MoveItemRoot and RoundOver,
 * with side phases for opening the top, adding a magic potion shot and boosters. Phases that span
 * frames start one coroutine under the shared isDoIEnumerator flag, and that coroutine clears the
 * flag and sets the next status.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 遊戲控制
/// </summary>
public class GameController : MonoBehaviour {

    /// <summary>
    /// 遊戲關卡
    /// </summary>
    static private GameLevel m_gameLevel = null;
    /// <summary>
    /// getInit
    /// </summary>
    static private GameController m_inter = null;
    /// <summary>
    /// Global access to the controller. It is set in Awake, so it reads null until a GameController
    /// has woken.
    /// </summary>
    static public GameController inter {
        get { return m_inter; }
    }
    /// <summary>
    /// 遊戲狀態改變事件
    /// </summary>
    public OnGameStatusChange onGameStatusChange = null;
    /// <summary>
    /// 遊戲進行狀態改變事件
    /// </summary>
    public OnGamingStatusChange onGamingStatusChange = null;
    /// <summary>
    /// 載入物件事件
    /// </summary>
    public OnItemLoad onItemLoad = null;
    /// <summary>
    /// 物件死亡事件
    /// </summary>
    public OnItemDie onItemDie = null;
    /// <summary>
    /// 遊戲分數改變事件
    /// </summary>
    public OnGameScoreChange onGameScoreChange = null;
    /// <summary>
    /// 遊戲步數改變事件
    /// </summary>
    public OnGameStepChange onGameStepChange = null;
    /// <summary>
    /// 顯示遊戲分數
    /// </summary>
    public OnShowGameScoreHUD onShowGameScoreHUD = null;
    /// <summary>
    /// 滑鼠按下格子事件
    /// </summary>
    public OnMouseDownLattice onMouseDownLattice = null;
    /// <summary>
    /// 滑鼠經過格子事件
    /// </summary>
    public OnMouseLattice onMouseLattice = null;
    /// <summary>
    /// 滑鼠提起格子事件
    /// </summary>
    public OnMouseUpLattice onMouseUpLattice = null;
    /// <summary>
    /// 滑鼠點擊格子事件
    /// </summary>
    public OnMouseClickLattice onMouseClickLattice = null;
    /// <summary>
    /// 取代物件達到域值事件
    /// </summary>
    public OnReplacedItems onReplacedItems = null;
    /// <summary>
    /// 取代即將發射物件事件
    /// </summary>
    public OnShootingItemUpdate onShootingItemUpdate = null;

    /// <summary>
    /// 檢查遊戲關卡
    /// </summary>
    static public GameLevel getAssetGameLevel {
        // Returns the level stored by SetGameLevel. This can differ from the instance's gameLevel
        // when Awake had to fall back to the default level.
        get { return m_gameLevel; }
    }
    /// <summary>
    /// 設置遊戲關卡
    /// </summary>
    /// <param name="setGameLevel"></param>
    static public void SetGameLevel(GameLevel setGameLevel) {
        // Awake reads this static value only once, so it must be set before the controller's Awake
        // runs if it is to choose the level.
        m_gameLevel = setGameLevel;
    }
    /// <summary>
    /// 檢查遊戲關卡
    /// </summary>
    static public GameLevel getGameLevel {
        // Unlike getAssetGameLevel, this reports the level the live instance is actually using,
        // including a fallback loaded in Awake. It is null when no instance exists.
        get { return inter == null ? null : inter.gameLevel; }
    }




    /// <summary>
    /// 新回合判定
    /// </summary>
    private bool m_isNewRound = false;
    /// <summary>
    /// 檢查新回合判定
    /// </summary>
    public bool isNewRound {
        // Raised by any nonzero step change and by each shot, and cleared only when DoRoundOver
        // gets through all its end-of-round stages. RoundOver uses it to choose between running
        // those stages and checking win or loss.
        get { return m_isNewRound; }
    }

    /// <summary>
    /// 遊戲資料
    /// </summary>
    private static GamingData m_gamingData = null;
    /// <summary>
    /// Recreated in every Awake. The lattice matrix, round lists, moves, time, score and potion
    /// meter used by this controller all live in it.
    /// </summary>
    static public GamingData gamingData {
        get { return m_gamingData; }
    }

    #region[狀態事件]
    /// <summary>
    /// 當遊戲進行階段改變
    /// </summary>
    public void onGamingStatusChangeEvent(GamingStatus changeStatus) {
        // Runs after the external onGamingStatusChange listeners on each real change. The only
        // listed case, PlayerInput, takes no action.
        switch (changeStatus) {
            case GamingStatus.PlayerInput:
                break;
        }
    }
    /// <summary>
    /// 當遊戲步數改變
    /// </summary>
    public void onGameSetpChangeEvent(int changeStep) {
        // Shots report -1 and AddMoves events report their count, so any of them flags a new
        // round. A zero change leaves the flag as it is.
        if (changeStep != 0) {
            m_isNewRound = true;
        }
    }
    /// <summary>
    /// 顯示遊戲分數事件
    /// </summary>
    public void onShowGameScoreHUDEvent(int score, Vector3 showPosition) {
    }
    /// <summary>
    /// 物件死亡事件
    /// </summary>
    public void onItemDeath(GameItem dieItem) {
        // Each death event runs in its own coroutine that is started but not awaited, so several
        // events of one item run side by side. Creature deaths start nothing.
        switch (dieItem.itemDeathType) {
            case DoItemDeathType.Player:
                for (int i = 0; i < dieItem.playerDeathEventCount; i++) {
                    StartCoroutine(DoItemEvent(dieItem.playerDeathEvents[i], dieItem));
                }
                break;
            case DoItemDeathType.ItemSelf:
                for (int i = 0; i < dieItem.selfDeathEventCount; i++) {
                    StartCoroutine(DoItemEvent(dieItem.selfDeathEvents[i], dieItem));
                }
                break;
            case DoItemDeathType.Creature:
                break;
        }
    }
    #endregion

    #region[遊戲資料取得]


    /// <summary>
    /// 遊戲進行狀態
    /// </summary>
    [Header("Status")]
    public GameStatus gameStatus = GameStatus.LoadingItem;
    /// <summary>
    /// For OpenTop levels, the StartGame branch writes this field directly instead of calling
    /// SetGamingStatus, so no change event fires for that first value.
    /// </summary>
    public GamingStatus gamingStatus = GamingStatus.PlayerInput;
    /// <summary>
    /// 檢查遊戲狀態
    /// </summary>
    public GameStatus getGameStatus {
        get { return gameStatus; }
    }
    /// <summary>
    /// 檢查遊戲進行狀態
    /// </summary>
    public GamingStatus getGamingStatus {
        get { return gamingStatus; }
    }
    /// <summary>
    /// 回合累積結算次數
    /// </summary>
    private int comboCount = 0;
    public int getComboCount {
        get { return comboCount; }
    }
    /// <summary>
    /// 二維矩陣陣列
    /// </summary>
    private LatticeMatrix latticeMatrix {
        // Resolves through the static gamingData, so it is valid only after Awake has created it.
        // The matrix can gain or lose rows during play.
        get { return gamingData.latticeMatrix; }
    }

    /// <summary>
    /// 取得現在發射顆
    /// </summary>
    public Item currentShootingItem {
        // The front of the shooting queue is the item fired next. This is null when the queue is
        // empty, which makes ShowHitPointPosition skip drawing.
        get { return m_shootingItemList.Count > 0 ? m_shootingItemList[0] : null; }
    }
    #endregion

    /// <summary>
    /// 差距空間
    /// </summary>
    private float m_verticalSpace = 111f;
    /// <summary>
    /// Row pitch used by GetLatticeLocalPosition and GetItemRootPosition; the column pitch is
    /// horizontalSpace.
    /// </summary>
    public float verticalSpace {
        get { return m_verticalSpace; }
    }
    /// <summary>
    /// 只讀取路徑Y軸的範圍
    /// </summary>
    private int computingY {
        get {
            // Lowest row index that pop, drop, fly and colour searches look at, covering the
            // bottom maxShowRows + 3 rows. With 20 rows and maxShowRows 10 this is 20 - 13 = 7, so
            // rows 7 to 19 are used; with 12 rows the result -1 is clamped to 0.
            int setComputingY = latticeMatrix.yCount - (maxShowRows + 3);
            return setComputingY < 0 ? 0 : setComputingY;
        }
    }

    /// <summary>
    /// 上個彈出的Item
    /// </summary>
    private Item m_lastPopItem = null;
    /// <summary>
    /// Written by LatticeLayerToPop for each standard item it handles and cleared in
    /// LoadingGameLevelData. DoGameBooster falls back to it as the colour when the target lattice
    /// has no standard item.
    /// </summary>
    public Item lastPopItem {
        get { return m_lastPopItem; }
    }


    /// <summary>
    /// 遊戲計時Note
    /// </summary>
    private float gameTimeNote = 0;

    /// <summary>
    /// ItemRoot移動路徑
    /// </summary>
    public Vector3 itemRootPosition {
        // Derived from the current row count, so adding or trimming rows changes the target that
        // MoveItemRoot tweens to.
        get { return GetItemRootPosition(latticeMatrix.yCount); }
    }
    public Vector3 GetItemRootPosition(int yCount) {
        // Only rows beyond maxShowRows push the root up, by one row pitch each: 14 rows give (14 -
        // 10) * 111 = 444, while 10 rows or fewer give 0.
        float height = yCount > maxShowRows ? (yCount - maxShowRows) * verticalSpace : 0;
        // X centres the grid on the column pitch; with 10 columns it is -10 * 128 * 0.5 + 64 =
        // -576. Y adds the row offset to half the canvas reference height, minus one row pitch and
        // a fixed 64.
        return new Vector3(-latticeMatrix.xCount * horizontalSpace * 0.5f + horizontalSpace * 0.5f, height - verticalSpace + itemCanvas.referenceResolution.y * 0.5f - 64, 0);
    }

    /// <summary>
    /// 是否移動ItemCamera中
    /// </summary>
    private bool isMovingItemCamera = false;
    /// <summary>
    /// 是否移動ItemRoot中
    /// </summary>
    private bool isMoveItemRoot = false;

    /// <summary>
    /// 差距空間
    /// </summary>
    private float horizontalSpace = 128;
    /// <summary>
    /// 最大顯示area範圍
    /// </summary>
    private int maxShowRows = 10;
    /// <summary>
    /// Scroll speed for the opening camera move, in units per second. Each click during the scroll
    /// raises it by 2000 and restarts the tween.
    /// </summary>
    private float moveItemCameraSpeed = 2000;
    /// <summary>
    /// 取得命中資料
    /// </summary>
    private HitLatticeData hitLatticeData = null;
    #region[物件相關]


    /// <summary>
    /// 可以發射
    /// </summary>
    private bool readyToShooting = false;

    /// <summary>
    /// 物件Prefab
    /// </summary>
    [Header("Items")]
    public GameItem gameItem;
    /// <summary>
    /// 實際物件根目錄(座標位置)
    /// </summary>
    public RectTransform itemRoot;
    /// <summary>
    /// 掀頂action Root
    /// </summary>
    public GameObject openTopRoot;
    /// <summary>
    /// 物件Camera(會移動)
    /// </summary>
    public Camera itemCamera;
    /// <summary>
    /// 全ItemCanvas
    /// </summary>
    public CanvasScaler itemCanvas;
    /// <summary>
    /// 射線命中位置
    /// </summary>
    public Image hitPosImage;
    /// <summary>
    /// Shown beside the hit marker only while the queued shot is magicPotionItem.
    /// </summary>
    public GameObject bombHitPosImage;
    /// <summary>
    /// 掀頂Icon
    /// </summary>
    public GameOpenTopIcon openTopIcon;
    /// <summary>
    /// 角色動畫
    /// </summary>
    public GameCharacterAnimator characterAnimator;

    /// <summary>
    /// 物件根目錄Tween
    /// </summary>
    private Cyvotor_TweenRuntime itemRootTween = null;
    #endregion

    #region[發射]
    /// <summary>
    /// 射線系統
    /// </summary>
    [Header("Shooting")]
    public GameShootingLine shootingLine;
    public GameShootingGun shootingGun;
    #endregion
    #region[資料]
    /// <summary>
    /// 關卡資料
    /// </summary>
    [Header("Setting Datas")]
    public GameLevel gameLevel;
    /// <summary>
    /// 關卡管理器
    /// </summary>
    public GameLevelManager gameLevelManager = null;
    /// <summary>
    /// 物件管理器
    /// </summary>
    public ItemManager itemManager;
    /// <summary>
    /// 遊戲音效設定
    /// </summary>
    public GameSoundSetting gameSoundSetting;
    /// <summary>
    /// Special shot that is put at the front of the queue when the potion meter reaches 1. Code
    /// detects it by comparing identity with currentShootingItem.
    /// </summary>
    public Item magicPotionItem;
    /// <summary>
    /// 是否有增加魔法藥水的發射物
    /// </summary>
    private bool isAddMagicPotionItem = false;
    #endregion

    /// <summary>
    /// 是否正在執行IEnumerator
    /// </summary>
    private bool isDoIEnumerator = false;

    /// <summary>
    /// 飛行中的格子
    /// </summary>
    private List<Lattice> flyLattices = new List<Lattice>();
    /// <summary>
    /// 回合結束各階段是否已執行
    /// </summary>
    private bool[] doRoundBool = new bool[10];

    /// <summary>
    /// Order matters here: the instance is published first, and the level is resolved before
    /// GamingData is built from it. LoadingGameLevelData needs GamingData because latticeMatrix
    /// reads through it. Items are spawned later by LoadingItem in Update, after the handlers below
    /// are attached, so every spawn reaches gamingData.OnItemLoad.
    /// </summary>
    private void Awake() {
        m_inter = this;
        //===取得物件
        itemRootTween = itemRoot.GetComponent<Cyvotor_TweenRuntime>();
        //===讀取關卡
        if (m_gameLevel != null) { //從前面頁面傳遞進

            // A level handed over through SetGameLevel overrides the one assigned in the
            // inspector.
            gameLevel = m_gameLevel;
        }
        if (gameLevelManager == null) {
            // Resources.Load returns the prefab asset itself; the component is read from that
            // asset without instantiating it.
            GameObject instance = Resources.Load("GameLevelManager", typeof(GameObject)) as GameObject;
            gameLevelManager = instance.GetComponent<GameLevelManager>();
        }
        if (gameLevel == null) {
            GameObject instance = Resources.Load("GameLevelManager", typeof(GameObject)) as GameObject;
            // Fallback when neither the static value nor the inspector supplied a level: the first
            // level of the first group.
            gameLevel = instance.GetComponent<GameLevelManager>().GetGroup(0).GetLevel(0);
        }
        if (itemManager == null) {
            // The Resources path string must match the asset name exactly as written here.
            GameObject instance = Resources.Load("ItemManger", typeof(GameObject)) as GameObject;
            itemManager = instance.GetComponent<ItemManager>();
        }

        //===建立遊戲資料
        m_gamingData = new GamingData(gameLevel);

        //===讀取關卡資料
        LoadingGameLevelData();

        //===事件物件宣告
        onItemLoad += gamingData.OnItemLoad;
        // Multicast order: GamingData handles a death before onItemDeath starts the item's death
        // events.
        onItemDie += gamingData.OnItemDie;
        onItemDie += onItemDeath;
        onGameScoreChange += gamingData.OnGameScoreChange;
        onGameStepChange += gamingData.OnGameMovesChange;
        // A step change updates the move count first and then marks a new round.
        onGameStepChange += onGameSetpChangeEvent;
        onShowGameScoreHUD += onShowGameScoreHUDEvent;


        //===掀頂判定
        if (gameLevel.completeType == GameLevelCompleteType.OpenTop) {
            // Only OpenTop levels show the top-opening root. The icon's starting height follows
            // the level's row count.
            openTopRoot.SetActive(true);
            openTopIcon.transform.localPosition = new Vector3(0, -gameLevel.yCount * 128 + 300, 0);
        } else {
            openTopRoot.SetActive(false);
        }

        //===移動itemCamera
        itemCamera.transform.localPosition = new Vector3(0, gameLevel.yCount * 128 - 900, itemCamera.transform.localPosition.z);

        //===設定射線部分
        GameItemPanel.SetPosition(itemRootPosition);

        //===隱藏射線位置
        HideHitPointPosition();
        // Clears aim data so no shot can use a hit left over from before the level started.
        hitLatticeData = null;
    }

    /// <summary>
    /// 設置遊戲狀態(會產生遊戲狀態的改變事件)
    /// </summary>
    public void SetGameStatus(GameStatus setStatus) {
        // The change event fires only when the status actually differs, so repeated calls with the
        // same value stay silent.
        GameStatus oldStatus = gameStatus;
        gameStatus = setStatus;
        if (oldStatus != setStatus) {
            if (onGameStatusChange != null)
                onGameStatusChange(setStatus);
        }
    }

    /// <summary>
    /// 設置遊戲進行狀態
    /// </summary>
    public void SetGamingStatus(GamingStatus setStatus) {
        // Same guard as SetGameStatus, except that the internal hook runs after the external
        // listeners.
        GamingStatus oldStatus = gamingStatus;
        gamingStatus = setStatus;

        if (oldStatus != setStatus) {
            if (onGamingStatusChange != null)
                onGamingStatusChange(setStatus);
            onGamingStatusChangeEvent(setStatus); //狀態控制
        }
    }

    /// <summary>
    /// Per-frame driver for the outer state. LoadingItem runs within a single frame because the
    /// status moves on right after it. ShowLevelTarget and LevelWin have no case here, so nothing
    /// runs while either holds until SetGameStatus is given another value.
    /// </summary>
    private void Update() {
        switch (gameStatus) {
            case GameStatus.Wait:
                break;
            case GameStatus.LoadingItem:
                LoadingItem();
                SetGameStatus(GameStatus.MoveItemCamera);
                break;
            case GameStatus.MoveItemCamera:
                MoveItemCamera();
                break;
            case GameStatus.StartGame:
                // For OpenTop levels, the first in-game phase is OpenTopLattice instead of
                // PlayerInput.
                if (gameLevel.completeType == GameLevelCompleteType.OpenTop)
                    gamingStatus = GamingStatus.OpenTopLattice;

                //判定遊戲類型
                switch (gameLevel.levelType) {
                    case GameLevelType.Match:
                        SetGameStatus(GameStatus.InGaming);
                        break;
                    case GameLevelType.Line:
                        SetGameStatus(GameStatus.InGaming);
                        break;
                }

                break;
            case GameStatus.InGaming:
                Gaming();
                break;
            case GameStatus.LevelCompose:
                LevelCompose();
                break;
            case GameStatus.LevelLose:
                break;
            case GameStatus.GameOver:
                break;
        }
    }

    /// <summary>
    /// 遊戲系統
    /// </summary>
    private void Gaming() {
        // Each phase method is called every frame while its status holds. Coroutine-based phases
        // use isDoIEnumerator so their coroutine starts once and later frames just wait.
        switch (gamingStatus) {
            case GamingStatus.ComputingPopBubble:
                ComputingPopBubble();
                break;
            case GamingStatus.PopBubble:
                PopBubble();
                break;
            case GamingStatus.DropNotFixedBubble:
                DropNotFixedBubble();
                break;
            case GamingStatus.MoveItemRoot:
                MoveItemRoot();
                break;
            case GamingStatus.MoveAllItem:
                MoveAllItem();
                break;
            case GamingStatus.RoundOver:
                // The round ends only after every dying item has left curDeathingItems.
                if (gamingData.curDeathingItems.Count <= 0) {
                    RoundOver();
                }
                break;
            case GamingStatus.OpenTopLattice:
                OpenTopLattice();
                break;
            case GamingStatus.PlayerInput:
                // Round data is refreshed on every frame spent waiting for input, not once per
                // round.
                gamingData.UpdateRoundData(); //更新回合資料
                PlayerInput();
                break;
            case GamingStatus.AddMagicPotionItem:
                AddMagicPotionItem();
                break;
            case GamingStatus.ShootingBubble:
                ShootingBubble();
                break;
            case GamingStatus.ChooseGameBooster:
                ChooseGameBooster();
                break;
        }
        // Runs in every gaming phase, so time spent on animations counts toward the level time.
        UpdateGameTime();
    }

    /// <summary>
    /// 更新遊戲時間
    /// </summary>
    private void UpdateGameTime() {
        // Counts whole seconds. Once a second or more has passed since the last tick, it adds
        // exactly 1 and restarts from now, dropping the remainder, so a 1.5 s gap adds 1.
        // gameTimeNote starts at 0, so the first call after one second of scene time ticks at
        // once.
        if (Time.time - gameTimeNote >= 1) {
            gamingData.getGameTime++;
            gameTimeNote = Time.time;
        }
    }

    /// <summary>
    /// 讀取關卡資料
    /// </summary>
    private void LoadingGameLevelData() {
        // Builds an empty matrix the size of the level before any data is copied into it.
        latticeMatrix.CreateLattices(gameLevel.xCount, gameLevel.yCount);
        //===將關卡格子資料複製到latticeMatrix中
        for (int y = gameLevel.yCount - 1; y >= 0; y--) {
            // Only lattices that exist in the level are copied; missing cells keep the fresh
            // lattice made by CreateLattices.
            for (int x = gameLevel.xCount - 1; x >= 0; x--) {
                Lattice orgLattice = gameLevel.GetLattice(x, y);
                if (!Lattice.IsNull(orgLattice)) {
                    Lattice copyLattice = latticeMatrix.GetLattice(x, y);
                    copyLattice.Copy(orgLattice);
                }
            }
        }
        // Boosters fall back to lastPopItem, so a new level starts with no remembered colour.
        m_lastPopItem = null; //清空上次彈出
    }

    /// <summary>
    /// 根據latticeMatrix讀取物件
    /// </summary>
    private void LoadingItem() {
        // Authored layers are spawned before the random fill, so a lattice flagged isRandomItem
        // gets a random standard item only if it is not already full. Depth, the weighted shooting
        // pool and then the queue are built after all items exist, because the queue draws from
        // the pool.
        for (int x = 0; x < gameLevel.xCount; x++) {
            for (int y = 0; y < gameLevel.yCount; y++) {
                Lattice orgLattice = gameLevel.GetLattice(x, y);
                Lattice latticeMatrixLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(orgLattice)) {
                    //===根據原始的資料，讀取包含該數量的物件到該格子中
                    if (orgLattice.layerCount > 0)
                        LatticeLoadLevelDataItem(latticeMatrixLattice);
                    //===隨機讀取填滿一個物件
                    if (latticeMatrixLattice.isRandomItem) {
                        RandomLoadLatticeFullItem(latticeMatrixLattice);
                    }
                }
            }
        }
        //===設定物件Depth排序(規則請參考Item的depth)
        SetAllItemDepth();
        //===更新可發射物列表
        UpdateShootingItemsList();
        //===更新發射物
        UpdateShootingItem();
    }

    /// <summary>
    /// 隨機將一個物件載入一個格子裡
    /// </summary>
    private void RandomLoadLatticeFullItem(Lattice addLattice) {
        // Full lattices are left unchanged.
        if (LatticeExtend.IsFullLattice(addLattice))
            return;
        List<Item> standardItemList = itemManager.GetItemList(ItemType.Standard);
        // Picks one standard item, each with equal chance; Random.Range with ints excludes the
        // upper bound.
        Lattice.LatticeLayer newAddLayer = GetLatticeLayer(standardItemList[Random.Range(0, standardItemList.Count)]);
        LatticeAddLayer(addLattice, newAddLayer);
    }

    /// <summary>
    /// 根據latticeMatrix讀取物件
    /// </summary>
    private void LatticeLoadLevelDataItem(Lattice thisLattice) {
        // Layers come from the authored level lattice at the same coordinates; layers without a
        // prefab object are skipped.
        Lattice orgLattice = gameLevel.GetLattice(thisLattice.x, thisLattice.y);
        for (int i = 0; i < orgLattice.layerCount; i++) {
            Lattice.LatticeLayer thisAssetLayer = orgLattice.GetLayer(i);
            if (thisAssetLayer.layerObject != null) {
                // The prefab's Item and the layer's spawn info decide what GetLatticeLayer spawns.
                Lattice.LatticeLayer newLayer = GetLatticeLayer(thisAssetLayer.layerObject.GetComponent<Item>(), thisAssetLayer.itemSpawnInfo);
                LatticeAddLayer(thisLattice, newLayer);
            }
        }
    }

    /// <summary>
    /// 移動ItemCamera動畫
    /// </summary>
    private void MoveItemCamera() {
        // The first frame starts the delayed scroll. The flag stays set until the camera arrives,
        // so the coroutine is not started again.
        if (!isDoIEnumerator) {
            isDoIEnumerator = true;
            StartCoroutine(DoMoveItemCamera());
        }
        if (isMovingItemCamera) {
            // A click re-tweens from the current position at the higher speed. For example, with
            // 1800 units left and the speed raised to 4000, the rest takes 0.45 s.
            if (Input.GetMouseButtonDown(0)) {
                moveItemCameraSpeed += 2000;
                SetItemCameraMove(moveItemCameraSpeed);
            }
            // Arrival is detected when local y reaches 0 or below, which is the tween target.
            if (itemCamera.transform.localPosition.y <= 0) {
                isDoIEnumerator = false;
                SetGameStatus(GameStatus.ShowLevelTarget);
            }
        }
    }
    /// <summary>
    /// Waits 1.4 s before scrolling. Clicks before then have no effect, because isMovingItemCamera
    /// is still false.
    /// </summary>
    private IEnumerator DoMoveItemCamera() {
        //===關卡說明準備
        yield return new WaitForSeconds(1.4f);
        isMovingItemCamera = true;
        SetItemCameraMove(moveItemCameraSpeed);
    }
    /// <summary>
    /// 設置ItemCamera到最後的位置
    /// </summary>
    private void SetItemCameraMove(float speed) {
        // Duration is distance divided by speed. A camera starting at 15 * 128 - 900 = 1020 takes
        // 1020 / 2000 = 0.51 s at the initial speed. Each call restarts the tween from wherever
        // the camera is now.
        Cyvotor_TweenRuntime itemCameraTween = itemCamera.GetComponent<Cyvotor_TweenRuntime>();
        Vector3 targetLocalPos = new Vector3(0, 0, itemCamera.transform.localPosition.z);
        itemCameraTween.SetFirstTweenValue(itemCamera.transform.localPosition, targetLocalPos);
        float dis = Vector3.Distance(itemCamera.transform.localPosition, targetLocalPos);
        float setAnimTime = dis / speed;
        itemCameraTween.animationTime = setAnimTime;
        itemCameraTween.Play();
    }

    #region[回合內相關，吐泡泡系統]
    /// <summary>
    /// 列表總抓取
    /// </summary>
    private List<Item> m_gameShootingItems = new List<Item>();
    /// <summary>
    /// 取得發射物列表
    /// </summary>
    public List<Item> m_shootingItemList = new List<Item>();

    /// <summary>
    /// 計算吸服引計數
    /// </summary>
    public class PopBubbleLattices {
        /// <summary>
        /// AddLattice keeps this list free of duplicates.
        /// </summary>
        private List<Lattice> m_lattices = new List<Lattice>();
        public List<Lattice> lattices { get { return m_lattices; } }

        /// <summary>
        /// Colour handed to LatticesPop for the group, used by colour-based magic items.
        /// </summary>
        private Item m_popItem;
        public Item popItem { get { return m_popItem; } set { m_popItem = value; } }

        /// <summary>
        /// True only for a same-colour match group; DoPopBubble plays the compose sound for such
        /// groups.
        /// </summary>
        private bool m_isMatch = false;
        public bool isMatch { get { return m_isMatch; } set { m_isMatch = value; } }

        public int latticeCount {
            get { return m_lattices.Count; }
        }

        public bool Contains(Lattice conLattice) {
            if (m_lattices.Contains(conLattice))
                return true;
            return false;
        }

        public void AddLattice(Lattice addLattice) {
            if (!m_lattices.Contains(addLattice))
                m_lattices.Add(addLattice);
        }
        /// <summary>
        /// Keeps the source order and drops entries that are already present.
        /// </summary>
        public void AddRangeLattice(List<Lattice> addLattices) {
            for (int i = 0; i < addLattices.Count; i++) {
                AddLattice(addLattices[i]);
            }
        }
        /// <summary>
        /// Indices at or past the end return null.
        /// </summary>
        public Lattice GetLattice(int inex) {
            if (inex < m_lattices.Count)
                return m_lattices[inex];
            return null;
        }
        public void Remove(Lattice removeLattice) {
            if (m_lattices.Contains(removeLattice)) {
                m_lattices.Remove(removeLattice);
            }
        }
    }
    /// <summary>
    /// 彈出的格子計數
    /// </summary>
    private List<PopBubbleLattices> m_popLatticesList = new List<PopBubbleLattices>();
    /// <summary>
    /// 命中資料
    /// </summary>
    public class HitLatticeData {
        /// <summary>
        /// Lattice whose item the shot touched.
        /// </summary>
        public Lattice hitLattice;
        /// <summary>
        /// Empty lattice the shot will attach to; GetHitLattice returns null when none can be
        /// found.
        /// </summary>
        public Lattice addLattice;
        /// <summary>
        /// Contact point, in the same canvas space as the aiming path.
        /// </summary>
        public Vector3 hitPoint = new Vector3();
        /// <summary>
        /// Points the shot follows. PlayerInput rewrites them relative to itemRoot when the shot is
        /// released.
        /// </summary>
        public List<Vector3> movePath = new List<Vector3>();
    }

    /// <summary>
    /// 即將吐出的泡泡檢查
    /// </summary>
    private void ComputingPopBubble() {
        // Builds up to two groups from the landed shot: a same-colour match group, and a group of
        // neighbours that pop when hit. Neither is built when there is no hit data or the hit
        // lattice lies above computingY.
        m_popLatticesList.Clear();

        if (hitLatticeData != null) {
            //===分析和其它格子是否能相連消除
            Lattice.LatticeLayer standardItemLayer = LatticeExtend.GetStandardItemLayer(hitLatticeData.addLattice);
            // Null-safe chain: when there is no standard layer, the groups carry no colour.
            GameItem defaulGameItem = standardItemLayer == null ? null : standardItemLayer.layerObject.GetComponent<GameItem>();
            Item defaulItem = defaulGameItem == null ? null : defaulGameItem.item;
            // Rows above computingY are outside the scored area, so a shot landing there pops
            // nothing.
            if (hitLatticeData.hitLattice.y >= computingY) {
                //===彈出超過五個以上才算
                PopBubbleLattices newPop = new PopBubbleLattices();
                List<Lattice> aroundSameLattices = LatticeMatrixExtend.GetAroundSameLattices(latticeMatrix, hitLatticeData.addLattice);
                // A match needs at least three lattices from GetAroundSameLattices.
                if (aroundSameLattices.Count >= 3) {
                    newPop.AddRangeLattice(aroundSameLattices);
                    newPop.isMatch = true;
                    newPop.popItem = defaulItem;
                    for (int i = 0; i < aroundSameLattices.Count; i++) {
                        // isInPopCompose marks lattices already booked for popping; LatticePop
                        // clears it again.
                        aroundSameLattices[i].isInPopCompose = true;
                    }
                    m_popLatticesList.Add(newPop);
                }

                //===彈出附近的懸空
                List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices(hitLatticeData.addLattice);
                // Second group: the neighbours, and the landed lattice itself, for which
                // IsHitPopLattice holds.
                PopBubbleLattices newFixedPop = new PopBubbleLattices();
                for (int i = 0; i < aroundLattices.Count; i++) {
                    Lattice thisAroundLattice = aroundLattices[i];
                    if (LatticeExtend.IsHitPopLattice(thisAroundLattice)) {
                        newFixedPop.AddLattice(thisAroundLattice);
                        thisAroundLattice.isInPopCompose = true;
                    }
                }
                if (LatticeExtend.IsHitPopLattice(hitLatticeData.addLattice)) {
                    newFixedPop.AddLattice(hitLatticeData.addLattice);
                    hitLatticeData.addLattice.isInPopCompose = true;
                }
                // Only non-empty groups are queued, so m_popLatticesList ends with zero, one or
                // two entries.
                if (newFixedPop.latticeCount > 0) {
                    newFixedPop.popItem = defaulItem;
                    m_popLatticesList.Add(newFixedPop);
                }
            }
        }
        if (m_popLatticesList.Count > 0)
            SetGamingStatus(GamingStatus.PopBubble);
        else {
            // With nothing to pop, the pop and drop phases are skipped and the root moves next. A
            // landed shot then gives a small shake of range 0 at strength 0.5.
            SetGamingStatus(GamingStatus.MoveItemRoot);

            //===分析如果沒有碰撞到任一物件，產生震動效果
            if (hitLatticeData != null)
                AddForceToLattice(hitLatticeData.addLattice, 0, 0.5f);
        }
    }

    /// <summary>
    /// 將吐全部的泡泡吐出
    /// </summary>
    private void PopBubble() {
        // isDoIEnumerator keeps the coroutine single while the status stays PopBubble.
        if (!isDoIEnumerator) {
            isDoIEnumerator = true;
            StartCoroutine(DoPopBubble());
        }
    }
    /// <summary>
    /// Groups pop one after another, and each is waited for. Every lattice in a group scores
    /// latticeCount * 10, so a group of four adds 4 * 40 = 160. aroundPop is true, so neighbours
    /// that react to nearby pops go as well.
    /// </summary>
    private IEnumerator DoPopBubble() {
        //===吐出泡泡
        for (int i = 0; i < m_popLatticesList.Count; i++) {
            PopBubbleLattices thisPopData = m_popLatticesList[i];
            if (thisPopData.isMatch) {
                Cyvotor_AudioManager.inter.Play(gameSoundSetting.composeSound);
            }
            yield return StartCoroutine(LatticesPop(thisPopData.lattices, true, thisPopData.popItem, ItemPopType.StandardPop, thisPopData.latticeCount * 10));
        }

        // Short pause before dropping so the pops finish visually.
        yield return new WaitForSeconds(0.1f); //停頓
        isDoIEnumerator = false;

        SetGamingStatus(GamingStatus.DropNotFixedBubble);
    }

    /// <summary>
    /// 掉落懸空泡泡
    /// </summary>
    private void DropNotFixedBubble() {
        if (!isDoIEnumerator) {
            isDoIEnumerator = true;
            StartCoroutine(DoDropNotFixedBubble());
        }
    }
    /// <summary>
    /// Splits occupied lattices into connected groups with a breadth-first search over occupied
    /// neighbours, seeding from the computed rows bottom-up. A group drops when none of its
    /// lattices is fixed, or when all are fixed and none holds a standard item. Otherwise, its
    /// lattices that have a free walkable neighbour become landing spots for flying items. Drops
    /// run first, then LatticeFly, then MoveItemRoot.
    /// </summary>
    private IEnumerator DoDropNotFixedBubble() {
        //===將懸空的Bubble掉落

        List<Lattice> excludeLattices = new List<Lattice>();
        // Each entry is one connected group that must fall.
        List<PopBubbleLattices> dropLatticesList = new List<PopBubbleLattices>();
        // Lattices in surviving groups that are next to free space; LatticeFly adds its landing
        // targets to this list.
        List<Lattice> fixedLattices = new List<Lattice>();

        //===整理掉落和固定
        for (int y = latticeMatrix.yCount - 1; y >= computingY; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisStartLattice = latticeMatrix.GetLattice(x, y);
                // Lattices already reached by an earlier search are skipped, so each group is
                // handled once.
                if (!Lattice.IsNull(thisStartLattice) && !excludeLattices.Contains(thisStartLattice) && thisStartLattice.layerCount > 0) {
                    //===建立一個存放格子列表，用來分析一列是否是懸空的
                    List<Lattice> thisCheckLatticeList = new List<Lattice>();
                    thisCheckLatticeList.Add(thisStartLattice);
                    bool haveFixedLattice = false;
                    // Starts true and stays true only if every lattice in the group is fixed and
                    // none holds a standard item.
                    bool haveSpannelLattice = true;
                    // The list grows while it is being walked, which makes this loop a
                    // breadth-first search.
                    for (int i = 0; i < thisCheckLatticeList.Count; i++) {
                        Lattice thisCheckLattice = thisCheckLatticeList[i];
                        List<Lattice> aroundLattice = latticeMatrix.GetAroundLattices(thisCheckLattice);
                        for (int n = 0; n < aroundLattice.Count; n++) {
                            Lattice thisAroundLattice = aroundLattice[n];
                            if (!thisCheckLatticeList.Contains(thisAroundLattice)) {
                                // Empty neighbours do not connect groups.
                                if (thisAroundLattice.layerCount > 0) {
                                    thisCheckLatticeList.Add(thisAroundLattice);
                                }
                            }
                        }
                        if (LatticeMatrixExtend.IsFixedLattice(latticeMatrix, thisCheckLattice)) {
                            haveFixedLattice = true;
                        } else {
                            haveSpannelLattice = false;
                        }
                        if (LatticeExtend.GetStandardItemLayer(thisCheckLattice) != null) {
                            haveSpannelLattice = false;
                        }
                    }
                    // For example, a chain hanging from nothing has no fixed lattice and falls.
                    if (!haveFixedLattice || haveSpannelLattice) {
                        PopBubbleLattices newDropLattices = new PopBubbleLattices();
                        newDropLattices.AddRangeLattice(thisCheckLatticeList);
                        dropLatticesList.Add(newDropLattices);
                    } else {
                        for (int i = 0; i < thisCheckLatticeList.Count; i++) {
                            // Only lattices with at least one walkable neighbour can receive a
                            // flying item.
                            if (LatticeMatrixExtend.GetAroundWalkalbeLattices(latticeMatrix, thisCheckLatticeList[i]).Count > 0)
                                fixedLattices.Add(thisCheckLatticeList[i]);
                        }
                    }
                    // Marks the whole group as handled.
                    excludeLattices.AddRange(thisCheckLatticeList); //已經檢查過的格式排除
                }
            }
        }

        //===掉落懸空格子
        flyLattices.Clear(); //清空
        // Each lattice is processed in turn and waited for; flying lattices are only collected
        // here.
        for (int dNum = 0; dNum < dropLatticesList.Count; dNum++) {
            PopBubbleLattices thisPopData = dropLatticesList[dNum];
            for (int latID = 0; latID < thisPopData.latticeCount; latID++) {
                Lattice thisLattice = thisPopData.GetLattice(latID);
                yield return StartCoroutine(LatticesDrop(thisLattice));
            }

        }
        //===餘剩格子飛到固定位置
        yield return StartCoroutine(LatticeFly(fixedLattices));

        //===結束回合
        isDoIEnumerator = false;
        // Both this drop pass and the top-opening step lead into MoveItemRoot next.
        SetGamingStatus(GamingStatus.MoveItemRoot);
    }

    /// <summary>
    /// 懸空列表格子掉落
    /// </summary>
    private IEnumerator LatticesDrop(Lattice thisLattice) {
        // Three outcomes: flying lattices are deferred to LatticeFly, drop-pop lattices are popped
        // without score, and any other occupied lattice has its items dropped.
        if (!Lattice.IsNull(thisLattice)) {
            if (LatticeExtend.IsFlyLattice(thisLattice)) {
                flyLattices.Add(thisLattice); //固定飛至其它位置
            } else if (LatticeExtend.IsDropPopLattice(thisLattice)) {
                // Yielding the iterator directly runs LatticePop as a nested coroutine step.
                yield return LatticePop(thisLattice, false, null, ItemPopType.StandardPop); //彈出
            } else if (thisLattice.layerCount > 0) {
                //使物件狀態變成掉落
                SetLatticeItemStatus(thisLattice, GameItemStatus.Drop);

                List<Transform> thisDropTransforms = new List<Transform>();
                for (int i = 0; i < thisLattice.layerCount; i++) {
                    Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                    GameItem thisGameItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
                    if (thisGameItem != null) {
                        thisDropTransforms.Add(thisGameItem.transform);
                        // Colliders of falling items are turned off so aiming casts pass through
                        // them.
                        thisGameItem.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }

                GameItemPanel.DropItems(thisDropTransforms.ToArray(), null, 300);
                // Layers are removed from the lattice right after the drop call, so the matrix
                // treats the cell as empty at once.
                thisLattice.ClearLayer();
            }
        }
    }
    /// <summary>
    /// 懸空列表格子飛行
    /// </summary>
    private IEnumerator LatticeFly(List<Lattice> fixedLattices) {
        // Looks up a landing lattice for each collected flying lattice. The item objects are
        // animated there and their GameObjects are registered as new layers of the target.
        // Lattices with no reachable target are popped instead.
        List<Lattice> excludeLattice = new List<Lattice>();
        for (int dNum = 0; dNum < flyLattices.Count; dNum++) {
            Lattice thisLattice = flyLattices[dNum];
            // excludeLattice stops two flying lattices from landing on the same target in one
            // pass.
            Lattice addFlyLattice = GetAddFlyItemLattice(thisLattice, fixedLattices, excludeLattice);
            if (addFlyLattice != null) {
                //使物件狀態變成掉落
                SetLatticeItemStatus(thisLattice, GameItemStatus.Fly);
                List<Transform> thisDropTransforms = new List<Transform>();
                for (int i = 0; i < thisLattice.layerCount; i++) {
                    Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                    GameItem thisGameItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
                    if (thisGameItem != null) {
                        thisDropTransforms.Add(thisGameItem.transform);
                    }
                }
                Vector3 localPostion = GetLatticeLocalPosition(addFlyLattice);
                GameItemPanel.FlyItems(thisDropTransforms.ToArray(), addFlyLattice, localPostion, 500);
                for (int i = 0; i < thisLattice.layerCount; i++) {
                    Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                    GameItem thisGameItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
                    if (thisGameItem != null) {
                        Lattice.LatticeLayer newLayer = new Lattice.LatticeLayer();
                        newLayer.layerObject = thisGameItem.gameObject;
                        // setPosition is false so the fly animation, not an instant jump, places
                        // the item.
                        LatticeAddLayer(addFlyLattice, newLayer, null, false);
                    }
                }
                thisLattice.ClearLayer();
                // The target also joins fixedLattices, so later flying items may land next to it.
                excludeLattice.Add(addFlyLattice); //排沟下次飛同一個格子
                if (!fixedLattices.Contains(addFlyLattice))
                    fixedLattices.Add(addFlyLattice);
            } else {
                Debug.Log("Null add fly lattice!");
                // Without a landing spot, the items are popped with no score.
                yield return StartCoroutine(LatticePop(thisLattice, false, null, ItemPopType.StandardPop));
            }
        }
        yield return new WaitForSeconds(0.1f); //停頓一段時間
    }
    /// <summary>
    /// Tries the fixed lattices in random order and returns the first walkable neighbour that
    /// passes four checks: not excluded, inside the computed rows, not the top lattice of an
    /// OpenTop level, and reachable from the flying lattice by GetAStarPath. Returns null when none
    /// qualifies.
    /// </summary>
    private Lattice GetAddFlyItemLattice(Lattice flyLattice, List<Lattice> fixedLattices, List<Lattice> excludeLattice) {
        //===排序，讓兩個搜尋的格子先被放入
        List<Lattice> sortLattices = new List<Lattice>();
        for (int i = 0; i < fixedLattices.Count; i++) {
            // Each lattice is inserted at a random index below the current count, which shuffles
            // the order.
            sortLattices.Insert(Random.Range(0, sortLattices.Count), fixedLattices[i]);
        }

        for (int fNum = 0; fNum < sortLattices.Count; fNum++) {
            Lattice thisLattice = sortLattices[fNum];
            List<Lattice> aroundLattices = LatticeMatrixExtend.GetAroundWalkalbeLattices(latticeMatrix, thisLattice);
            if (aroundLattices.Count > 0) {
                for (int i = 0; i < aroundLattices.Count; i++) {
                    Lattice thisAroundLattice = aroundLattices[i];
                    bool canLand = true;
                    if (excludeLattice.Contains(thisAroundLattice) || thisAroundLattice.y < computingY || Lattice.IsNull(thisAroundLattice))
                        canLand = false;

                    // In OpenTop levels, the lattice held by the top marker is kept free.
                    if (gameLevel.completeType == GameLevelCompleteType.OpenTop && gamingData.currentTopLattice == thisAroundLattice)
                        canLand = false;

                    if (canLand) {
                        // A non-empty path means the flying item can travel there.
                        List<Lattice> path = LatticeMatrixExtend.GetAStarPath(latticeMatrix, flyLattice, thisAroundLattice);
                        if (path.Count > 0) {
                            return thisAroundLattice;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 移動物件根目錄
    /// </summary>
    private void MoveItemRoot() {
        // First frame: trims empty bottom rows, rebuilds the shooting pool and starts the root
        // tween. Later frames wait until itemRootTween.enabled reads false, then move on to
        // RoundOver.
        if (!isMoveItemRoot) {
            // Trimming comes first because itemRootPosition depends on the row count.
            ClearNullLattices();
            UpdateShootingItemsList();
            SetItemRootMove(itemRootPosition);
            isMoveItemRoot = true;
        } else if (!itemRootTween.enabled) {
            isMoveItemRoot = false;
            SetGamingStatus(GamingStatus.RoundOver);
        }
    }
    /// <summary>
    /// 設置物件根目錄Tween
    /// </summary>
    /// <param name="targetPos"></param>
    private void SetItemRootMove(Vector3 targetPos) {
        //===Origin
        Vector3 originLocalPos = itemRoot.localPosition;
        // Duration is distance divided by 500: a 222-unit move takes 0.444 s, and a zero move
        // takes 0 s.
        float dis = Vector3.Distance(originLocalPos, targetPos);
        if (itemRootTween != null) {
            itemRootTween.SetFirstTweenValue(originLocalPos, targetPos);
            itemRootTween.animationTime = dis / 500;
            itemRootTween.Play();
        }
    }
    /// <summary>
    /// 根目錄移動後，移動所有物件
    /// </summary>
    private void MoveAllItem() {
        // Polled every frame. Hidden items have their movement cleared, and items that no longer
        // need moving leave the list. When the list is empty, the status saved by
        // SetAllItemPosition resumes.
        for (int i = 0; i < gamingData.curMoveItems.Count; i++) {
            GameItem getItemUI = gamingData.curMoveItems[i];
            if (getItemUI.isHide) {
                getItemUI.ClearMove();
                gamingData.curMoveItems.Remove(getItemUI);
            } else if (!getItemUI.needMove) {
                gamingData.curMoveItems.Remove(getItemUI);
            }
        }
        if (gamingData.curMoveItems.Count <= 0)
            SetGamingStatus(movedGameStatus);
    }

    /// <summary>
    /// 回合結束(玩家開始選擇發射前)
    /// </summary>
    private void RoundOver() {
        // A new round first runs DoRoundOver, which may leave and re-enter RoundOver several
        // times. Once it clears isNewRound, the next call checks the level result and returns to
        // PlayerInput.
        if (isNewRound) { //是新的一回合
            if (!isDoIEnumerator) {
                isDoIEnumerator = true;
                StartCoroutine(DoRoundOver());
            }
        } else {
            //===檢測是否過關
            bool meetTarget = false;
            // Completion is checked first, so meeting the target on the last move counts as a win.
            if (gamingData.IsGameLevelComplete) {
                SetGameStatus(GameStatus.LevelCompose);
                meetTarget = true;
            } else {
                switch (gameLevel.levelLimit) {
                    case GameLevelLimitType.Moves:
                        // Move-limited levels lose at zero or fewer moves; time-limited levels
                        // rely on IsMeetTimeOver.
                        if (gamingData.getGameMoves <= 0) {
                            SetGameStatus(GameStatus.LevelLose);
                            meetTarget = true;
                        }
                        break;
                    case GameLevelLimitType.Time:
                        if (gamingData.IsMeetTimeOver) {
                            SetGameStatus(GameStatus.LevelLose);
                            meetTarget = true;
                        }
                        break;
                }
            }
            //===沒達成目標才給繼續
            if (!meetTarget)
                SetGamingStatus(GamingStatus.PlayerInput);
        }
    }
    /// <summary>
    /// End-of-round work in stages: countdown pops, round events, round moves and, for OpenTop
    /// levels, opening the top. doRoundBool marks finished stages (indices 2 to 5) so none repeats
    /// when the coroutine runs again. A stage that does visible work sets run to false, and the
    /// coroutine ends with isNewRound still set, so the next RoundOver poll resumes with the
    /// following stage. If run stays true, the flags are reset and the queue is refilled.
    /// </summary>
    private IEnumerator DoRoundOver() {
        //===遊戲結束處理
        bool run = true;
        // Only items at or below this row, which are the visible rows, take part: 14 rows give 14
        // - 10 = 4.
        int showY = latticeMatrix.yCount - maxShowRows;

        #region[已經彈出Item，數值計算]
        if (gamingData.round_outToPopItems.Count > 0 && run && !doRoundBool[2]) {

            bool haveDeathItem = false;

            // Each visible countdown item loses one point of outPopValue per round.
            for (int pNum = 0; pNum < gamingData.round_outToPopItems.Count; pNum++) {
                GameItem thisGameItem = gamingData.round_outToPopItems[pNum];
                //===如果該格子scrollYCount等於彈出就會彈出
                //===階段性質檢測
                if (!Lattice.IsNull(thisGameItem.inLattice) && thisGameItem.inLattice.y >= showY)
                    thisGameItem.SetOutValue(thisGameItem.outPopValue - 1);
            }

            yield return new WaitForSeconds(0.3f);

            //===outPopValue等於0後彈出
            for (int pNum = 0; pNum < gamingData.round_outToPopItems.Count; pNum++) {
                GameItem thisGameItem = gamingData.round_outToPopItems[pNum];
                // Items at 0 or below leave the list and pop as self-deaths with no score. pNum--
                // keeps the index on the element that moved into the removed slot.
                if (thisGameItem.outPopValue <= 0) {
                    gamingData.RemoveOutToPopItems(thisGameItem); //移除列表
                    yield return StartCoroutine(LatticePop(thisGameItem.inLattice, false, null, ItemPopType.StandardPop, DoItemDeathType.ItemSelf, 0));
                    haveDeathItem = true;
                    pNum--;
                }
            }

            //===判定回合踢銷聽，這次不判定round_Event，但判定round_Move
            if (haveDeathItem) {
                // Pops end this pass; round events wait for the next pass.
                run = false;
            }
            doRoundBool[2] = true;
        }
        #endregion

        #region[有回合結束效果物件]
        // This stage ends the pass even when no item runs an event.
        if (gamingData.haveRoundEventItems.Count > 0 && run && !doRoundBool[3]) {

            for (int i = 0; i < gamingData.haveRoundEventItems.Count; i++) {
                GameItem thisGameItem = gamingData.haveRoundEventItems[i];

                // Only visible items that have events run them, one event at a time.
                if (thisGameItem.roundEventCount > 0 && thisGameItem.inLattice.y >= showY)
                    for (int eventID = 0; eventID < thisGameItem.roundEventCount; eventID++) {
                    ItemEvent thisEvent = thisGameItem.roundEvents[eventID];
                        yield return StartCoroutine(DoItemEvent(thisEvent, thisGameItem));
                    }
            }

            //===判定回合踢銷聽，這次不判定round_Events
            run = false;
            doRoundBool[3] = true;
        }
        #endregion

        #region[回合結束移動效果]
        // Items flagged isRoundMove that sit in visible rows move to a random neighbour.
        if (gamingData.roundMoveItems.Count > 0 && run && !doRoundBool[4]) {

            for (int i = 0; i < gamingData.roundMoveItems.Count; i++) {
                // Guarded read that gives null if the list is shorter than the index.
                GameItem thisGameItem = i < gamingData.roundMoveItems.Count ? gamingData.roundMoveItems[i] : null;
                if (thisGameItem != null) {
                    if (thisGameItem.isRoundMove && thisGameItem.inLattice.y >= showY) {
                        switch (thisGameItem.roundMoveData.moveType) {
                            case ItemMapMoveType.AroundRandom:
                                List<Lattice> getAroundLattices = latticeMatrix.GetAroundLattices(thisGameItem.inLattice.x, thisGameItem.inLattice.y);
                                //===檢查哪些格子是空的，加入換位置名單

                                for (int nx = 0; nx < getAroundLattices.Count; nx++) {
                                    // A neighbour is removed when it is null, has more than one
                                    // layer or reports no item, so each remaining candidate has at
                                    // most one layer and holds an item. nx-- makes up for the
                                    // removal.
                                    Lattice thisAroundLattice = getAroundLattices[nx];
                                    bool canMove = false;
                                    if (Lattice.IsNull(thisAroundLattice))
                                        canMove = true;
                                    else if (thisAroundLattice.layerCount > 1)
                                        canMove = true;
                                    if (!LatticeExtend.IsHaveItemLattice(thisAroundLattice))
                                        canMove = true;

                                    if (canMove) {
                                        getAroundLattices.Remove(thisAroundLattice);
                                        nx--; //重整排序
                                    }
                                }

                                if (getAroundLattices.Count > 0) {
                                    Lattice currentLattice = thisGameItem.inLattice; //原本格子
                                                                                     //會取隨機
                                    Lattice targetLattice = getAroundLattices[Random.Range(0, getAroundLattices.Count)];  //移動格子
                                    Lattice.LatticeLayer currentLayer = LatticeExtend.GetGameItemLayer(thisGameItem.inLattice, thisGameItem);
                                    if (currentLayer != null) {
                                        thisGameItem.inLattice.RemoveLayer(currentLayer);
                                        // The layer is moved without snapping its position; the
                                        // two queued move points animate it from the old lattice
                                        // to the new one.
                                        LatticeAddLayer(targetLattice, currentLayer, false);
                                        thisGameItem.AddMovePosition(GetLatticeLocalPosition(currentLattice));
                                        thisGameItem.AddMovePosition(GetLatticeLocalPosition(targetLattice));

                                        // Scheduling a move ends this pass.
                                        run = false;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            //===設定物件移動
            if (!run) {
                // SetAllItemPosition switches to MoveAllItem and comes back to RoundOver when all
                // moves end, which re-enters this coroutine.
                doRoundBool[4] = true;
                SetAllItemPosition(GamingStatus.RoundOver);
            }
        }
        #endregion

        #region[回合事件:螺絲軍團OpenTop]

        // OpenTop levels spend one stage per round in OpenTopLattice. That coroutine later comes
        // back through DropNotFixedBubble and RoundOver.
        if (gameLevel.completeType == GameLevelCompleteType.OpenTop && !doRoundBool[5] && run) {
            run = false;
            SetGamingStatus(GamingStatus.OpenTopLattice);
            doRoundBool[5] = true;
        }

        #endregion


        //===回合結束
        isDoIEnumerator = false;
        // run is still true here only when no stage did work in this pass.
        if (run) {
            //===結束新回合
            m_isNewRound = false;
            // A fresh array resets all stage flags for the next round.
            doRoundBool = new bool[10];
            UpdateShootingItem(); //更新衝向物件
        }
    }
    /// <summary>
    /// 掀頂系統
    /// </summary>
    private void OpenTopLattice() {
        if (!isDoIEnumerator) {
            isDoIEnumerator = true;
            StartCoroutine(DoOpenTopLattice());
        }
    }
    /// <summary>
    /// Working data for one top-opening step: where the marker is, where it goes, and the path
    /// between the two.
    /// </summary>
    public class OpenTopLatticeData {

        public Lattice currentLattice = null; //當前格子
        public Lattice targetLattice = null; //目標格子
        /// <summary>
        /// The higher of the two lattices, meaning the one with the smaller y. A tie returns
        /// targetLattice; null comes back when both are null.
        /// </summary>
        public Lattice topLattice { //判定最上面格子
            get {
                if (!Lattice.IsNull(targetLattice) && !Lattice.IsNull(currentLattice)) {
                    return targetLattice.y <= currentLattice.y ? targetLattice : currentLattice;
                } else if (Lattice.IsNull(targetLattice) && !Lattice.IsNull(currentLattice)) {
                    return currentLattice;
                } else if (!Lattice.IsNull(targetLattice) && Lattice.IsNull(currentLattice)) {
                    return targetLattice;
                }
                return null;
            }
        }
        public List<Lattice> movePath = new List<Lattice>();
    }

    private OpenTopLatticeData openTopData = null;
    /// <summary>
    /// Adds a row with AddYLattices, then searches the computed rows for the highest lattice the
    /// marker can reach. A candidate is a walkable neighbour of an occupied lattice that is no
    /// lower than the best so far and has a path from the marker. A strictly higher candidate wins;
    /// one at the same height wins only with a shorter path. With a new target, the marker moves
    /// and rows far below it drop, then play goes to DropNotFixedBubble; otherwise it goes to
    /// RoundOver.
    /// </summary>
    private IEnumerator DoOpenTopLattice() {
        openTopData = new OpenTopLatticeData();
        openTopData.currentLattice = null;
        openTopData.targetLattice = null;
        bool setNewTop = false;

        latticeMatrix.AddYLattices(); //去除底部並加上一行在上方
        // On the first call, the marker starts at column 0 of the last row, and that lattice is
        // also the initial target.
        if (gamingData.currentTopLattice == null) { //第一次
            Lattice topLattice = latticeMatrix.GetLattice(0, latticeMatrix.yCount - 1);
            //===初始化起始
            gamingData.SetCurrentTopLattice(topLattice);
            openTopData.targetLattice = topLattice;
        }

        //===回合開始，跟據螺絲位置，檢查可以移動到哪，再從中找最高的
        openTopData.currentLattice = gamingData.currentTopLattice;
        for (int y = latticeMatrix.yCount - 1; y >= computingY; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                //===找出最近的目標
                if (LatticeExtend.IsHaveItemLattice(thisLattice)) {
                    List<Lattice> aroundLattice = LatticeMatrixExtend.GetAroundWalkalbeLattices(latticeMatrix, thisLattice);
                    if (aroundLattice.Count > 0) {
                        for (int i = 0; i < aroundLattice.Count; i++) {
                            Lattice thisAroundLattice = aroundLattice[i];  //這次衝量有目標格子高
                            // Because topLattice follows targetLattice, each accepted candidate
                            // raises the bar for later ones.
                            if (thisAroundLattice.y <= openTopData.topLattice.y) {
                                List<Lattice> aStarPath = LatticeMatrixExtend.GetAStarPath(latticeMatrix, openTopData.currentLattice, thisAroundLattice);
                                bool isMyTarGet = false;
                                if (aStarPath.Count > 0) {
                                    if (thisAroundLattice.y == openTopData.topLattice.y) {
                                        // For example, two candidates on the same row with paths
                                        // of 5 and 3 steps: the 3-step path replaces the 5-step
                                        // one. With no path stored yet, an equal-height candidate
                                        // is not taken.
                                        if (openTopData.movePath.Count > 0 && aStarPath.Count < openTopData.movePath.Count)
                                            isMyTarGet = true;
                                    } else
                                        isMyTarGet = true;
                                }

                                if (isMyTarGet) {
                                    openTopData.targetLattice = thisAroundLattice;
                                    openTopData.movePath = aStarPath;
                                    setNewTop = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        if (setNewTop) {
            // Short delay before the marker moves.
            yield return new WaitForSeconds(0.2f); //等待飛機出現

            //===設置新格子
            gamingData.SetCurrentTopLattice(openTopData.targetLattice);
            //===移動路徑
            if (openTopData.movePath.Count > 0) {
                // The marker walks each lattice on the path, or goes straight to the target when
                // no path was stored.
                for (int i = 0; i < openTopData.movePath.Count; i++) {
                    openTopIcon.AddMovePosition(GetLatticeLocalPosition(openTopData.movePath[i]));
                }
            } else
                openTopIcon.AddMovePosition(GetLatticeLocalPosition(openTopData.targetLattice));

            openTopIcon.StartMove();
            //===判定是否需要掉落原有格子
            int stopDropY = gamingData.currentTopLattice.y + 6;
            // Rows six or more below the new top are dropped. With the top at y 3, rows 9 through
            // the last fall and the root tweens to GetItemRootPosition(9).
            if (stopDropY < latticeMatrix.yCount) {
                //===將itemRoot只移動差距的量
                SetItemRootMove(GetItemRootPosition(stopDropY));
                //===掉落原有格子
                for (int y = latticeMatrix.yCount - 1; y >= stopDropY; y--) {
                    for (int x = 0; x < latticeMatrix.xCount; x++) {
                        Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                        if (!Lattice.IsNull(thisLattice) && thisLattice.layerCount > 0) {
                            yield return StartCoroutine(LatticesDrop(thisLattice));
                        }
                    }
                }
            }

            // Loose groups left behind by the drop fall next; then the root moves and RoundOver
            // resumes with this stage already marked done.
            SetGamingStatus(GamingStatus.DropNotFixedBubble);
        } else {
            SetGamingStatus(GamingStatus.RoundOver);
        }
        // The flag is cleared last, after the next status is set, so the next phase starts on a
        // later frame.
        isDoIEnumerator = false;
    }

    /// <summary>
    /// 玩家操作
    /// </summary>
    private void PlayerInput() {

        EventSystem eventSystem = EventSystem.current;
        // A pointer over UI blocks aiming entirely, so clicks on buttons do not shoot.
        if (eventSystem.IsPointerOverGameObject() || eventSystem.IsPointerOverGameObject(0)) { //使用當前座標，判定只有滑氣中mouse有點中UI
            return;
        }

        List<Vector3> currentShootingPoints = new List<Vector3>();
        // A press arms shooting, though the height check below can disarm it in the same frame.
        if (Input.GetMouseButtonDown(0)) { //一點下去就可以準備發射
            readyToShooting = true;
        }
        if (Input.GetMouseButton(0)) {
            if (readyToShooting) {
                //===取得射線
                int moveCount = 0;
                // The path starts at the gun and is built one segment at a time, up to 20 segments
                // or until a segment hits.
                Vector3 orgPoint = shootingGun.currentShootingLocalPosition;
                currentShootingPoints.Add(orgPoint);
                while (true) {
                    Vector3 movePoint = currentShootingPoints[moveCount];
                    Vector3 addPoint = Vector3.zero;
                    if (moveCount == 0) {
                        //===檢查滑鼠位置
                        Vector3 mW = itemCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 40f));
                        // Maps the mouse position into the item canvas and flattens it to z 0.
                        Vector3 canvasPosition = itemCanvas.transform.InverseTransformPoint(mW);
                        canvasPosition = new Vector3(canvasPosition.x, canvasPosition.y, 0);
                        // Straight up: the first segment ends at the mouse point.
                        if (canvasPosition.x == orgPoint.x) {
                            addPoint = new Vector3(canvasPosition.x, canvasPosition.y, 0);
                        } else {
                            Vector3 reflectVector = canvasPosition - movePoint; //反射向量
                            Vector3 originVector = new Vector3(canvasPosition.x, 0, 0) - new Vector3(movePoint.x, 0, 0);
                            // The first segment's length is chosen so its horizontal extent is 740
                            // - 50 = 690. At 60 degrees from horizontal, the length is 690 / cos
                            // 60 = 1380.
                            float angle = Vector3.Angle(reflectVector, originVector);
                            float angles = angle / 180 * Mathf.PI; //角度轉弳度
                            float originHeight = 740 - 50;
                            float canvasHeight = originHeight / Mathf.Cos(angles);
                            addPoint = movePoint + (canvasPosition - movePoint).normalized * canvasHeight;
                        }

                    } else {
                        Vector3 lastMovePoint = currentShootingPoints[moveCount - 1];
                        Vector3 addVector = movePoint - lastMovePoint;
                        // Later segments mirror the previous x direction, like a bounce. The
                        // second segment is twice as long as the first and later ones match the
                        // previous one, giving 690 of horizontal travel, then 1380 the other way.
                        Vector3 addReflectVector = new Vector3(-addVector.x, addVector.y, addVector.z); //反射向量
                        float reflectLength = moveCount > 1 ? addVector.magnitude : addVector.magnitude * 2f; //第一條線的反射長度加*2
                        addPoint = movePoint + addReflectVector.normalized * reflectLength;
                    }

                    // Each segment is cast. hitLatticeData is overwritten every time, so it ends
                    // up null if the last cast misses.
                    HitLatticeData checkHitLattice = GetHitLattice(addPoint - movePoint, movePoint);
                    hitLatticeData = checkHitLattice;
                    if (checkHitLattice != null) {
                        //===指示結束
                        addPoint = checkHitLattice.hitPoint;
                        // movePath refers to the same list, so the end point added next also lands
                        // in it.
                        hitLatticeData.movePath = currentShootingPoints;
                    }

                    currentShootingPoints.Add(addPoint);
                    moveCount++;

                    if (moveCount >= 20 || checkHitLattice != null)  //最多20此或找到命中
                        break;
                }

                //===設置射線
                ShowHitPointPosition(currentShootingPoints);
                //===轉換動畫為準備狀態
                characterAnimator.ToReady();
            } else {
                //===轉換到原本的動畫
                characterAnimator.CancelReady();

            }
            //===如果滑鼠位置位於射擊塔高度，則不能發射，也不能顯示射線
            if (Input.mousePosition.y < (Screen.height * 0.27f)) {
                // Aiming from the bottom 27% of the screen (mouse y is measured from the bottom)
                // is cancelled and the line hidden; moving back up re-arms it.
                readyToShooting = false;
                HideHitPointPosition();
            } else
                readyToShooting = true;

        }
        if (Input.GetMouseButtonUp(0)) {

            // Releasing an armed aim that has a hit fires the shot: the status moves to
            // ShootingBubble, and the path becomes itemRoot-relative points ending at the centre
            // of the lattice the shot attaches to.
            if (readyToShooting) {
                readyToShooting = false;
                HideHitPointPosition();

                //===動畫發射階段
                if (hitLatticeData != null) {

                    SetGamingStatus(GamingStatus.ShootingBubble);
                    List<Vector3> lineVectors = new List<Vector3>();
                    // A fixed point is inserted right after the start before the conversion.
                    hitLatticeData.movePath.Insert(1, new Vector3(-290, -600, 0));
                    for (int i = 0; i < hitLatticeData.movePath.Count; i++) {
                        // Subtracting the root position turns canvas points into positions
                        // relative to itemRoot.
                        Vector3 movePos = hitLatticeData.movePath[i] - itemRoot.transform.localPosition;
                        lineVectors.Add(movePos);
                    }
                    lineVectors.Add(GetLatticeLocalPosition(hitLatticeData.addLattice));
                    hitLatticeData.movePath = lineVectors;
                }

            }
        }

    }

    private void HideHitPointPosition() {
        hitPosImage.gameObject.SetActive(false);
        shootingLine.Hide();
    }
    /// <summary>
    /// Draws the aim only when something is queued. The marker and line take the queued item's
    /// colour, while the marker keeps its own alpha.
    /// </summary>
    private void ShowHitPointPosition(List<Vector3> path) {

        if (currentShootingItem == null)
            return;

        if (hitLatticeData == null) {
            hitPosImage.gameObject.SetActive(false);
        } else {
            hitPosImage.gameObject.SetActive(true);

            Vector3 showPosition = Vector3.zero;
            if (hitLatticeData.addLattice != null)
                showPosition = GetLatticeLocalPosition(hitLatticeData.addLattice);
            hitPosImage.transform.localPosition = showPosition;

            Color thisColor = currentShootingItem.itemColor;
            hitPosImage.color = new Color(thisColor.r, thisColor.g, thisColor.b, hitPosImage.color.a);
            shootingLine.ShowLine(path, currentShootingItem.itemColor);

            if (currentShootingItem == magicPotionItem) {
                bombHitPosImage.SetActive(true);
            } else {
                bombHitPosImage.SetActive(false);
            }
        }
    }
    private HitLatticeData GetHitLattice(Vector3 ray, Vector3 startPosition) {
        HitLatticeData setHitData = new HitLatticeData();
        //===取得畫面與射線位置
        float canvasScale = itemCanvas.transform.localScale.x;
        // Sweeps a circle of radius 40, scaled by the canvas scale, from the segment start along
        // its direction. CircleCast's distance is left at its default, so the sweep is not limited
        // to the segment's length. Hitting an item gives a contact point and a lattice to attach
        // to; hitting the root collider gives a column in row 0. Anything else, or finding no
        // lattice to attach to, returns null.
        RaycastHit2D hit = Physics2D.CircleCast(startPosition * canvasScale, 40 * canvasScale, ray * canvasScale);
        if (hit.collider != null) {
            if (hit.collider.tag == "Item") {
                GameItem hitGameItem = hit.collider.GetComponent<GameItem>();
                setHitData.hitLattice = hitGameItem.inLattice;
                // Centre of the touched item, in the same space as startPosition.
                Vector3 hitLocalPosition = GetLatticeLocalPosition(setHitData.hitLattice) + itemRoot.transform.localPosition;
                Vector3 otherLineVector = hitLocalPosition - startPosition;
                float angle = Vector3.Angle(otherLineVector, ray);
                float otherLength = otherLineVector.magnitude;
                // Splits the offset to that centre into a distance along the ray and a distance
                // off it.
                float angleHeight = Mathf.Sin((angle / 180) * Mathf.PI) * otherLength;
                float angleWidth = Mathf.Cos((angle / 180) * Mathf.PI) * otherLength;
                float hitItemLength = 90f;
                // The shot stops where the centres are 90 apart. With 0 off-ray distance it stops
                // 90 short of the centre's projection; with 54 off-ray it stops cos(asin(0.6)) *
                // 90 = 72 short.
                float contactAngle = Mathf.Asin(angleHeight / hitItemLength) / Mathf.PI * 180f; //弳度轉角度
                float removeWidth = Mathf.Cos((contactAngle / 180) * Mathf.PI) * hitItemLength;
                setHitData.hitPoint = startPosition + ray.normalized * (angleWidth - removeWidth);
                setHitData.addLattice = GetShootingAddLattice(setHitData.hitLattice, setHitData.hitPoint);
                if (setHitData.addLattice == null)
                    return null;
                return setHitData;
            } else if (hit.collider.tag == "ItemRoot") {
                //===如果此rayCast碰到的是頂部，則加入頂部
                Vector3 localPosition = itemRoot.transform.InverseTransformPoint(hit.point);
                // Converts the hit x to a column by shifting it by 64 and dividing by the 128
                // column pitch, so local x 200 gives 264 / 128 = 2.06, which is column 2. Points
                // outside the grid width return null.
                float pointX = localPosition.x + 64;
                if (pointX < 0 || pointX > latticeMatrix.xCount * horizontalSpace)
                    return null;
                int xPos = Mathf.FloorToInt(pointX / horizontalSpace);
                xPos = xPos < 0 ? 0 : xPos;
                xPos = xPos >= latticeMatrix.xCount ? latticeMatrix.xCount - 1 : xPos;
                setHitData.hitPoint = itemCanvas.transform.InverseTransformPoint(hit.point);
                setHitData.hitLattice = latticeMatrix.GetLattice(xPos, 0);
                // At the top, the touched lattice itself receives the shot.
                setHitData.addLattice = setHitData.hitLattice;
                return setHitData;
            }
        }
        return null;
    }

    /// <summary>
    /// 檢查hitLattice是不是可以添加
    /// </summary>
    private bool CanAddItem(Lattice addLattice) {
        // A lattice accepts a shot only when it exists and holds no layers.
        if (addLattice == null)
            return false;
        if (addLattice.layerCount > 0)
            return false;
        return true;
    }

    /// <summary>
    /// 根據發射角度，計算該增加的Lattice
    /// </summary>
    private Lattice GetShootingAddLattice(Lattice hitLattice, Vector3 hitPoint) {
        //===計算角度取得是左或右
        Vector3 canvasPosition = GetLatticeLocalPosition(hitLattice) + itemRoot.transform.localPosition;
        // Direction vectors with a 1:2 slope for the diagonal neighbours of offset rows.
        Vector3 left = new Vector3(-2, 0, 0);
        Vector3 upleft = new Vector3(-1, 2, 0);
        Vector3 downleft = new Vector3(-1, -2, 0);
        Vector3 right = new Vector3(2, 0, 0);
        Vector3 upRight = new Vector3(1, 2, 0);
        Vector3 downRight = new Vector3(1, -2, 0);

        Vector3 angelVector = hitPoint - canvasPosition;
        float hitAngel = 360;
        LatticeMatrixDirection hitDirection = LatticeMatrixDirection.Left;
        // Picks the direction with the smallest angle to the vector from the touched centre to the
        // contact point, comparing only left, right, down-left and down-right. A contact 60
        // degrees below horizontal on the right lies about 3.4 degrees from down-right, so
        // down-right is chosen.
        if (Vector3.Angle(left, angelVector) < hitAngel) {
            hitDirection = LatticeMatrixDirection.Left;
            hitAngel = Vector3.Angle(left, angelVector);
        }
        if (Vector3.Angle(right, angelVector) < hitAngel) {
            hitDirection = LatticeMatrixDirection.Right;
            hitAngel = Vector3.Angle(right, angelVector);
        }
        if (Vector3.Angle(downleft, angelVector) < hitAngel) {
            hitDirection = LatticeMatrixDirection.DownLeft;
            hitAngel = Vector3.Angle(downleft, angelVector);
        }
        if (Vector3.Angle(downRight, angelVector) < hitAngel) {
            hitDirection = LatticeMatrixDirection.DownRight;
            hitAngel = Vector3.Angle(downRight, angelVector);
        }

        return GetAddLatticeFromDirection(hitLattice, hitDirection);
    }
    /// <summary>
    /// Prefers the neighbour in the chosen direction. If that one is occupied or missing, it checks
    /// increasing distances i on both sides, left first for left-facing directions and right first
    /// otherwise, and returns the first empty lattice or null.
    /// </summary>
    private Lattice GetAddLatticeFromDirection(Lattice hitLattice, LatticeMatrixDirection direction) {
        //===檢查往指定方式是否有Lattice
        bool checkLeft = true;
        if (direction == LatticeMatrixDirection.Right || direction == LatticeMatrixDirection.DownRight || direction == LatticeMatrixDirection.UpRight)
            checkLeft = false;

        // Touching the last row first adds a row, so a lattice below it can exist.
        if (hitLattice.y == latticeMatrix.yCount - 1) {
            latticeMatrix.AddYLattices();
        }
        Lattice getLattice = latticeMatrix.GetLattice(hitLattice, direction);
        if (CanAddItem(getLattice)) {
            return getLattice;
        }
        //===找不到時，可以往兩側找，找到第一個空的Lattice附上
        for (int i = 1; i < latticeMatrix.yCount - hitLattice.y; i++) { //Y軸開始
            if (checkLeft) {
                getLattice = LatticeMatrixExtend.GetLeftLattice(latticeMatrix, hitLattice, i);
                if (CanAddItem(getLattice))
                    return getLattice;
                getLattice = LatticeMatrixExtend.GetRightLattice(latticeMatrix, hitLattice, i);
                if (CanAddItem(getLattice))
                    return getLattice;
            } else {
                getLattice = LatticeMatrixExtend.GetRightLattice(latticeMatrix, hitLattice, i);
                if (CanAddItem(getLattice))
                    return getLattice;
                getLattice = LatticeMatrixExtend.GetLeftLattice(latticeMatrix, hitLattice, i);
                if (CanAddItem(getLattice))
                    return getLattice;
            }

        }
        return null;
    }

    /// <summary>
    /// 增加魔法藥水物件
    /// </summary>
    private void AddMagicPotionItem() {
        if (!isDoIEnumerator) {
            isDoIEnumerator = true;
            StartCoroutine(DoAddMagicPotionItem());
        }
    }
    /// <summary>
    /// Starts once per request under isDoIEnumerator and always ends in RoundOver, whether or not
    /// the potion was added.
    /// </summary>
    private IEnumerator DoAddMagicPotionItem() {
        // The potion goes to the front of the queue and gives back a move for it. The move goes
        // straight to the data, so a round that has already ended is not marked new again.
        if (gamingData.magicPotion >= 1 && !isAddMagicPotionItem) {
            m_shootingItemList.Insert(0, magicPotionItem);
            gamingData.OnGameMovesChange(1);
            // Blocks another potion and raises the queue size in UpdateShootingItem to 3 until the
            // potion is fired.
            isAddMagicPotionItem = true;
            yield return new WaitForSeconds(1.0f);//設置延長秒數
            if (onShootingItemUpdate != null)
                onShootingItemUpdate(m_shootingItemList);
        }
        isDoIEnumerator = false;
        SetGamingStatus(GamingStatus.RoundOver);
    }


    /// <summary>
    /// 發射泡泡
    /// </summary>
    private void ShootingBubble() {
        // Two stages. Without an item in flight, the firing coroutine starts. Once the item it
        // created no longer needs to move, the status moves on and the flag is cleared here,
        // because DoShootingBubble leaves it set.
        if (shootingGameItem == null) { //發射玩才執行砲筒動畫
            if (!isDoIEnumerator) {
                isDoIEnumerator = true;
                StartCoroutine(DoShootingBubble());
            }
        } else if (!shootingGameItem.needMove) {
            SetGamingStatus(GamingStatus.ComputingPopBubble);
            shootingGameItem = null;
            isDoIEnumerator = false;
        }
    }

    private GameItem shootingGameItem = null;
    /// <summary>
    /// After 0.2 s of firing animation, the shot's layer is created and attached to the target
    /// lattice at once, so the matrix already holds it while it flies from the gun along movePath.
    /// The front of the queue is then used up, a new round is marked and one move is spent.
    /// </summary>
    private IEnumerator DoShootingBubble() {
        characterAnimator.Shooting();
        yield return new WaitForSeconds(0.2f);//設置延長秒數
        if (hitLatticeData != null) {
            Item thisItem = currentShootingItem;
            // Firing the potion empties the meter, so a new potion can be added later.
            if (thisItem == magicPotionItem) {
                gamingData.magicPotion = 0;
                isAddMagicPotionItem = false;
            }
            Lattice.LatticeLayer newLayer = GetLatticeLayer(thisItem);
            GameItem newGameItem = newLayer.layerObject == null ? null : newLayer.layerObject.GetComponent<GameItem>();
            shootingGameItem = newGameItem;
            if (!Lattice.IsNull(hitLatticeData.addLattice)) {
                LatticeAddLayer(hitLatticeData.addLattice, newLayer);
                newGameItem.transform.position = shootingGun.currentShootingWoldPosition;
                newGameItem.AddMovePositions(hitLatticeData.movePath);
                newGameItem.StartMove();
            }
            m_shootingItemList.RemoveAt(0);
            // Set here directly, and set again through the onGameStepChange(-1) handler.
            m_isNewRound = true;
            if (onGameStepChange != null)
                onGameStepChange(-1);
            shootingGun.HideCurrentItem();
            Cyvotor_AudioManager.inter.Play(gameSoundSetting.fireSound);
        }
    }

    #endregion


    #region[道具系統]
    /// <summary>
    /// 選擇遊戲道具(表示現在進行選Prop階段)
    /// </summary>
    private void ChooseGameBooster() {
        //===點選的格子(只選標準物件)
        if (Input.GetMouseButtonDown(0) && onMouseClickLattice != null) {
            // A zero-distance cast at the click point works as an overlap test. Only lattices
            // holding a standard item are reported to onMouseClickLattice.
            Vector3 mW = itemCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 40f));
            RaycastHit2D hit = Physics2D.CircleCast(mW, 1f, Vector2.up, 0f);
            if (hit.collider != null && hit.collider.tag == "Item") {
                Lattice clickLattice = hit.collider.GetComponent<GameItem>().inLattice;
                if (LatticeExtend.GetStandardItemLayer(clickLattice) != null)
                    onMouseClickLattice(clickLattice);
            }
        }
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseGameBooster(GameBooster useProp, Lattice thisLattice) {
        // Ignored while another coroutine phase is running.
        if (!isDoIEnumerator) {
            StartCoroutine(DoGameBooster(useProp, thisLattice));
            isDoIEnumerator = true;
        }
    }
    /// <summary>
    /// Magic effects use the target's standard item as the colour, or the last popped item when it
    /// has none. ClearLattice pops the target. Horizontal first adds a horizontal-pop item, and
    /// ColorPop clears the target and adds a colour-pop item; both then pop so the new item
    /// triggers. Every path ends in DropNotFixedBubble.
    /// </summary>
    private IEnumerator DoGameBooster(GameBooster useBooster, Lattice thisLattice) {
        Item sameItem = lastPopItem; //檢查上個彈出
        Lattice.LatticeLayer thisDefulLayer = LatticeExtend.GetStandardItemLayer(thisLattice);
        if (thisDefulLayer != null) {
            sameItem = thisDefulLayer.layerObject.GetComponent<GameItem>().item;
        }
        switch (useBooster.boosterType) {
            case GameBoosterType.ClearLattice:
                yield return StartCoroutine(LatticePop(thisLattice, false, sameItem, ItemPopType.StandardPop));
                break;
            case GameBoosterType.Horizontal:
                Item horizontalItem = itemManager.GetItem(ItemMagicType.HorizontalPop);
                Lattice.LatticeLayer addHorizontalLayer = GetLatticeLayer(horizontalItem);
                LatticeAddLayer(thisLattice, addHorizontalLayer);
                yield return StartCoroutine(LatticePop(thisLattice, false, sameItem, ItemPopType.StandardPop));
                break;
            case GameBoosterType.ColorPop:
                // Clearing starts die coroutines without waiting for them.
                ClearLatticeAllLayer(thisLattice);
                Item addSameItem = itemManager.GetItem(ItemMagicType.ColorPop);
                Lattice.LatticeLayer addSameLayer = GetLatticeLayer(addSameItem);
                LatticeAddLayer(thisLattice, addSameLayer);
                yield return StartCoroutine(LatticePop(thisLattice, false, sameItem, ItemPopType.StandardPop));
                break;
        }

        yield return new WaitForSeconds(0.2f); //延長時間
        isDoIEnumerator = false;
        SetGamingStatus(GamingStatus.DropNotFixedBubble);
    }

    #endregion


    #region[關卡結束]
    /// <summary>
    /// 關卡結算
    /// </summary>
    private void LevelCompose() {
        if (!isDoIEnumerator) {
            StartCoroutine(DoLevelCompose());
            isDoIEnumerator = true;
        }
    }
    /// <summary>
    /// After the full-potion effect, every remaining layer dies from the bottom row up. Each
    /// remaining move then fires a random standard item, 0.1 s apart. Finally, bonus coins are
    /// added, stars are saved, the next level is unlocked and LevelWin is set.
    /// </summary>
    private IEnumerator DoLevelCompose() {
        //===清空物件，並播放分數
        Cyvotor_ComponentSingletonObject<GameMagicPotion>.instance.ShowFullEffect();
        yield return new WaitForSeconds(0.3f);
        for (int y = latticeMatrix.yCount - 1; y >= 0; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice) && thisLattice.layerCount > 0) {
                    // Starts one index past the top layer; GetLayer results are null-checked
                    // before use.
                    for (int layerID = thisLattice.layerCount; layerID >= 0; layerID--) {
                        Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(layerID);
                        if (thisLayer != null && thisLayer.layerObject != null) {
                            yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLayer));
                        }
                    }
                }
            }
        }
        //===剩餘步數放完彈出
        while (gamingData.getGameMoves > 0) {
            // The loop relies on the subscribed GamingData handler lowering getGameMoves for each
            // -1.
            shootingGun.FireBubble(itemManager.GetRandomItem(ItemType.Standard));
            onGameStepChange(-1);
            yield return new WaitForSeconds(0.1f);
        }
        //===計算顆數
        if (gamingData.getCurBonus != null && gamingData.getCurBonus.count > 0) {
            // Bonus coins are added only when a bonus exists and its count is positive.
            PlayerDataManager.inter.coin += gamingData.getCurBonus.count;
        }
        yield return new WaitForSeconds(0.7f);//設置延長秒數
        gameLevel.SetStar(gamingData.currentStarCount);
        gameLevel.UnlockNextLevel(); //解鎖下一個關卡
        SetGameStatus(GameStatus.LevelWin);
        isDoIEnumerator = false;
    }

    #endregion


    #region[泡泡系統]
    /// <summary>
    /// The default death type is Player.
    /// </summary>
    private IEnumerator LatticesPop(List<Lattice> lattices, bool aroundPop, Item popItem, ItemPopType popType, int score) {
        yield return StartCoroutine(LatticesPop(lattices, aroundPop, popItem, popType, DoItemDeathType.Player, score));
    }
    /// <summary>
    /// Standard lattices pop before the others, so magic items trigger only after the plain items
    /// in the same batch are gone.
    /// </summary>
    private IEnumerator LatticesPop(List<Lattice> lattices, bool aroundPop, Item popItem, ItemPopType popType, DoItemDeathType doItemDeathType, int score) {
        List<Lattice> standardItemLattices = new List<Lattice>();
        List<Lattice> magicItemLattices = new List<Lattice>();
        for (int i = 0; i < lattices.Count; i++) {
            Lattice thisLattice = lattices[i];
            if (!LatticeExtend.IsStandardLattice(thisLattice))
                magicItemLattices.Add(thisLattice);
            else
                standardItemLattices.Add(thisLattice);
        }
        for (int latID = 0; latID < standardItemLattices.Count; latID++) {
            Lattice thisLattice = standardItemLattices[latID];
            yield return StartCoroutine(LatticePop(thisLattice, aroundPop, popItem, popType, doItemDeathType, score));
        }
        for (int i = 0; i < magicItemLattices.Count; i++) { //魔法物件要等消光在彈出
            Lattice thisLattice = magicItemLattices[i];
            yield return StartCoroutine(LatticePop(thisLattice, aroundPop, popItem, popType, doItemDeathType, score));
        }
    }
    private IEnumerator LatticePop(Lattice thisLattice, bool aroundPop, Item popItem, ItemPopType popType) {
        yield return StartCoroutine(LatticePop(thisLattice, aroundPop, popItem, popType, DoItemDeathType.Player, 0));
    }
    /// <summary>
    /// Walks layers from the top index down and pops each one that passes the filters. Magic pop
    /// types reach only items flagged isMagicPop, assign-pop items only their own types, and
    /// AroundPop only isAroundPop items; isCanPop false blocks any pop. An isStopPop item shields
    /// the layers beneath it from non-magic pops. Afterwards, neighbours react if aroundPop is set,
    /// and the score is reported.
    /// </summary>
    private IEnumerator LatticePop(Lattice thisLattice, bool aroundPop, Item popItem, ItemPopType popType, DoItemDeathType doDeathType, int score) {
        bool canPop = true;
        if (Lattice.IsNull(thisLattice))
            canPop = false;
        if (thisLattice.layerCount <= 0)
            canPop = false;

        if (canPop) {
            for (int i = thisLattice.layerCount - 1; i >= 0; i--) {
                Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                if (thisLayer != null && thisLayer.layerObject != null) {
                    GameItem thisGameItem = thisLayer.layerObject.GetComponent<GameItem>();
                    bool popLayer = true;
                    bool isMagicPop = false;
                    if (popType == ItemPopType.Bomb || popType == ItemPopType.HorizontalPop || popType == ItemPopType.ArrowPop) {
                        isMagicPop = true;
                        if (!thisGameItem.isMagicPop) {
                            popLayer = false;
                        }
                    }
                    if (thisGameItem.isAssignPop) {
                        if (!thisGameItem.isAssignPopType(popType))
                            popLayer = false;
                    }
                    if (popType == ItemPopType.AroundPop) {
                        // Every item reached by an around pop is registered in GamingData, whether
                        // it pops or not.
                        gamingData.AddAroundPopGameItem(thisGameItem);
                        if (!thisGameItem.isAroundPop)
                            popLayer = false;
                    }
                    if (!thisGameItem.isCanPop)
                        popLayer = false;
                    if (popLayer) {
                        yield return StartCoroutine(LatticeLayerToPop(thisLattice, thisLayer, popItem, popType, doDeathType));
                    }
                    if (thisGameItem.isStopPop && !isMagicPop) {
                        break;
                    }
                }
            }
            //===殺測周圍
            if (aroundPop) {
                PopAroundLattices(thisLattice);
            }
            thisLattice.isInPopCompose = false;
            //===殺死後能得到分數算SHOW
            if (score > 0) {
                // Score is reported per lattice, with the HUD placed at the lattice's world
                // position.
                if (onShowGameScoreHUD != null)
                    onShowGameScoreHUD(score, GetLatticeWorldPosition(thisLattice));
                if (onGameScoreChange != null)
                    onGameScoreChange(score);
            }
        }
        // Each call adds 0.02 to the potion meter, even when nothing popped, so about 50 calls
        // fill it from 0 to 1.
        gamingData.magicPotion += 0.02f;
        thisLattice.isInPopCompose = false;
    }
    private IEnumerator LatticeLayerToPop(Lattice thisLattice, Lattice.LatticeLayer thisLatticeLayer, Item popItem, ItemPopType popType) {
        yield return StartCoroutine(LatticeLayerToPop(thisLattice, thisLatticeLayer, popItem, popType, DoItemDeathType.Player));
    }
    /// <summary>
    /// ToPop decides whether the item gives way now. Standard, drop and obstacle items then lose a
    /// life, and magic items run their effect. lastPopItem tracks standard items whether or not
    /// ToPop succeeded.
    /// </summary>
    private IEnumerator LatticeLayerToPop(Lattice thisLattice, Lattice.LatticeLayer thisLatticeLayer, Item popItem, ItemPopType popType, DoItemDeathType doDeathType) {
        bool canPop = true;
        GameItem thisGameItem = thisLatticeLayer.layerObject.GetComponent<GameItem>();
        Item thisItem = thisGameItem.item;
        if (thisGameItem != null && canPop) {
            if (thisGameItem.ToPop()) {
                switch (thisGameItem.itemType) {
                    case ItemType.Standard:
                    case ItemType.DropItem:
                    case ItemType.Obstacle:
                        yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                        break;
                    case ItemType.MagicItem:
                        yield return StartCoroutine(MagicItemToPop(thisLattice, thisLatticeLayer, thisGameItem, popItem, popType, doDeathType));
                        break;
                }
            }
            if (thisGameItem.itemType == ItemType.Standard) {
                m_lastPopItem = thisGameItem.item;
            }
        }
    }
    /// <summary>
    /// 魔法物件彈出
    /// </summary>
    private IEnumerator MagicItemToPop(Lattice thisLattice, Lattice.LatticeLayer thisLatticeLayer, GameItem popGameItem, Item sameItem, ItemPopType popType, DoItemDeathType doDeathType) {
        // Each magic kind first kills its own layer, then pops its area with the item's score per
        // lattice, and adds the item's score once more at the end. Horizontal and arrow kinds
        // cover the row and column, bombs the neighbours at range 1 or 2, and colour pop every
        // lattice of one colour.
        switch (popGameItem.magicItemType) {
            case ItemMagicType.HorizontalPop:
                yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                yield return StartCoroutine(LatticesPop(GetHorizontalLattices(thisLattice, false), false, sameItem, ItemPopType.HorizontalPop, popGameItem.item.score));
                onGameScoreChange(popGameItem.item.score);
                onShowGameScoreHUD(popGameItem.item.score, GetLatticeLocalPosition(thisLattice));
                break;
            case ItemMagicType.ArrowPop:
                yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                yield return StartCoroutine(LatticesPop(GetVerticalLattices(thisLattice, false), false, sameItem, ItemPopType.ArrowPop, popGameItem.item.score));
                onGameScoreChange(popGameItem.item.score);
                onShowGameScoreHUD(popGameItem.item.score, GetLatticeLocalPosition(thisLattice));
                break;
            case ItemMagicType.Bomb:
                AddForceToLattice(thisLattice, 1);
                yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                List<Lattice> getRangeLattices = latticeMatrix.GetAroundLattices(thisLattice);
                yield return StartCoroutine(LatticesPop(getRangeLattices, false, sameItem, ItemPopType.Bomb, popGameItem.item.score));
                onGameScoreChange(popGameItem.item.score);
                onShowGameScoreHUD(popGameItem.item.score, GetLatticeLocalPosition(thisLattice));
                break;
            case ItemMagicType.BombRange2:
                AddForceToLattice(thisLattice, 2, 1.5f);
                yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                List<Lattice> getRange2Lattices = latticeMatrix.GetAroundLattices(thisLattice, 2);
                yield return StartCoroutine(LatticesPop(getRange2Lattices, false, sameItem, ItemPopType.Bomb, popGameItem.item.score));
                onGameScoreChange(popGameItem.item.score);
                onShowGameScoreHUD(popGameItem.item.score, GetLatticeLocalPosition(thisLattice));
                break;
            case ItemMagicType.ColorPop:
                List<Vector3> targetPositions = new List<Vector3>();
                // Without a given colour, it takes the colour of a random single-layer standard
                // lattice; if no such lattice exists, the search runs with null.
                if (sameItem == null) { //如果沒賦值，取下一個出現的Item
                    Lattice randomStandardLattices = GetRandomStandardLattice();
                    Lattice.LatticeLayer standardItemLayer = LatticeExtend.GetStandardItemLayer(randomStandardLattices);
                    if (standardItemLayer != null) {
                        sameItem = standardItemLayer.layerObject.GetComponent<GameItem>().item;
                    }
                }
                List<Lattice> allPopItemLattice = GetAllItemLattices(sameItem);

                // Dims all items, then restores full alpha on the targets while the particles fly.
                SetAllLatticeAlpha(0.4f);
                for (int i = 0; i < allPopItemLattice.Count; i++) {
                    Lattice popLattice = allPopItemLattice[i];
                    targetPositions.Add(itemRoot.transform.TransformPoint(GetLatticeLocalPosition(popLattice)));
                    SetLatticeAlpha(popLattice, 1f);
                }
                if (allPopItemLattice.Count > 0) {
                    FllowParticles.inter.Spawn(itemRoot.transform.TransformPoint(GetLatticeLocalPosition(thisLattice)), targetPositions);
                    yield return new WaitForSeconds(0.7f);
                    // Score here is the item score times the target count, so 20 with 6 targets
                    // gives 120. This comes on top of the per-lattice score from LatticesPop.
                    onGameScoreChange(popGameItem.item.score * allPopItemLattice.Count);
                    onShowGameScoreHUD(popGameItem.item.score * allPopItemLattice.Count, GetLatticeLocalPosition(thisLattice));
                }
                yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, doDeathType));
                // aroundPop true lets the neighbours of each coloured lattice react.
                yield return StartCoroutine(LatticesPop(allPopItemLattice, true, sameItem, ItemPopType.ColorPop, popGameItem.item.score));
                SetAllLatticeAlpha(1f);
                break;
        }
    }
    /// <summary>
    /// 移除Layer
    /// </summary>
    private IEnumerator LatticeLayerDie(Lattice thisLattice, Lattice.LatticeLayer thisLatticeLayer) {
        yield return StartCoroutine(LatticeLayerDie(thisLattice, thisLatticeLayer, DoItemDeathType.Player));
    }
    /// <summary>
    /// Each call costs one life. At 0 or below, the item is registered as dying and its layer is
    /// removed from the lattice. ToDeath is called with the death type either way, and
    /// WaitForSeconds(0) yields for at least one frame.
    /// </summary>
    private IEnumerator LatticeLayerDie(Lattice thisLattice, Lattice.LatticeLayer thisLatticeLayer, DoItemDeathType doDeathType) {
        GameItem thisGameItem = thisLatticeLayer.layerObject.GetComponent<GameItem>();
        thisGameItem.life--;
        if (thisGameItem.life <= 0) {
            if (!gamingData.curDeathingItems.Contains(thisGameItem))
                gamingData.curDeathingItems.Add(thisGameItem);
            if (thisLattice.Contains(thisLatticeLayer)) {
                thisLattice.RemoveLayer(thisLatticeLayer);
            }
        }
        thisGameItem.ToDeath(doDeathType);
        yield return new WaitForSeconds(0);//設置延長秒數
    }

    /// <summary>
    /// 殺死周圍的格子
    /// </summary>
    private void PopAroundLattices(Lattice thisLattice) {
        // Neighbours that react to nearby pops are popped in coroutines that are started without
        // waiting.
        List<Lattice> setAroundLattice = latticeMatrix.GetAroundLattices(thisLattice);
        for (int i = 0; i < setAroundLattice.Count; i++) {
            Lattice aroundLattice = setAroundLattice[i];
            if (LatticeExtend.IsAroundPopLattice(aroundLattice)) {
                AroundPop(aroundLattice);
            }
        }
    }
    /// <summary>
    /// 吐出泡泡
    /// </summary>
    private void AroundPop(Lattice thisLattice) {
        if (!Lattice.IsNull(thisLattice)) {
            StartCoroutine(LatticePop(thisLattice, false, null, ItemPopType.AroundPop));
        }
    }

    /// <summary>
    /// 做物件功能
    /// </summary>
    private IEnumerator DoItemEvent(ItemEvent itemEvent, GameItem thisGameItem) {
        // Runs only when the event's stop type does not apply and the item still does events.
        // Dyeing recolours nearby standard items; replacing spawns the event item into
        // neighbouring standard or empty lattices with a move from the source; self replace adds
        // the event item to its own lattice once. AddMoves and AddTimes change the moves and time.
        // Every run ends with a 0.2 s pause.
        if (!thisGameItem.StopTypeIsTrue(itemEvent.stopType) && thisGameItem.isDoItemEvent) {
            List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices(thisGameItem.inLattice);
            switch (itemEvent.eventType) {
                case ItemEventType.AroundDyeing:
                    Lattice randomStanLat = GetRandomStandardLattice();
                    Lattice.LatticeLayer stanLayer = LatticeExtend.GetStandardItemLayer(randomStanLat);
                    GameItem stanGameItem = stanLayer == null || stanLayer.layerObject == null ? null : stanLayer.layerObject.GetComponent<GameItem>();
                    Item stanItem = stanGameItem == null ? null : stanGameItem.item;
                    // The queued shot's colour wins when it is a standard item; otherwise a random
                    // board colour is used.
                    if (currentShootingItem != null && currentShootingItem.itemType == ItemType.Standard) {
                        stanItem = currentShootingItem;
                    }
                    for (int i = 0; i < aroundLattices.Count; i++) {
                        Lattice thisLattice = aroundLattices[i];
                        if (LatticeExtend.IsHaveItemLattice(thisLattice) && LatticeExtend.IsStandardLattice(thisLattice)) {
                            for (int layerID = 0; layerID < thisLattice.layerCount; layerID++) {
                                Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(layerID);
                                GameItem thisGItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
                                if (thisGItem != null) {
                                    if (thisGItem.itemType == ItemType.Standard && stanItem != null) {
                                        thisGItem.SetItem(stanItem, null);
                                    }
                                    AddForceToLattice(thisLattice, 0);
                                    // A 0.1 s wait per recoloured layer makes the change ripple
                                    // outward.
                                    yield return new WaitForSeconds(0.1f);
                                }
                            }
                        }
                    }
                    break;
                case ItemEventType.AroundReplacedItem:
                    for (int i = 0; i < aroundLattices.Count; i++) {
                        Lattice thisLattice = aroundLattices[i];
                        if (!Lattice.IsNull(thisLattice) && itemEvent.item != null && thisLattice != thisGameItem.inLattice) {
                            if (LatticeExtend.IsStandardLattice(thisLattice) || thisLattice.layerCount == 0) {
                                if (itemEvent.clearLattice) {
                                    ClearLatticeAllLayer(thisLattice);
                                }
                                Lattice.LatticeLayer newLayer = GetLatticeLayer(itemEvent.item);
                                LatticeAddLayer(thisLattice, newLayer);
                                // Spawned at the source lattice's position and animated to its own
                                // lattice.
                                newLayer.layerObject.transform.localPosition = GetLatticeLocalPosition(thisGameItem.inLattice);
                                Vector3 newPosition = GetLatticeLocalPosition(thisLattice);
                                GameItemPanel.MoveItem(newLayer.layerObject.transform, newPosition, null, 500f);
                            }
                        }
                    }

                    yield return new WaitForSeconds(0.2f);
                    break;

                case ItemEventType.SelfReplacedItem:
                    if (itemEvent.item != null) {
                        if (itemEvent.clearLattice) {
                            ClearLatticeAllLayer(thisGameItem.inLattice);
                        }
                        // Skips adding when the lattice already holds this item.
                        if (LatticeExtend.GetItemLayer(thisGameItem.inLattice, itemEvent.item) == null) { //踢銷在執行
                            Lattice.LatticeLayer newLayer = GetLatticeLayer(itemEvent.item);
                            LatticeAddLayer(thisGameItem.inLattice, newLayer);
                        }
                    }
                    break;
                case ItemEventType.AddMoves:
                    // Goes through onGameStepChange, so a nonzero count also marks a new round.
                    onGameStepChange(itemEvent.count);
                    break;
                case ItemEventType.AddTimes:
                    // Lowering the elapsed counter gives time back; a count of 5 undoes five
                    // seconds.
                    gamingData.getGameTime -= itemEvent.count;
                    break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion


    #region[物件移動功能]
    /// <summary>
    /// Defaults to resuming RoundOver once movement ends.
    /// </summary>
    private void SetAllItemPosition() {
        SetAllItemPosition(GamingStatus.RoundOver);
    }
    /// <summary>
    /// Status that MoveAllItem resumes once all items stop.
    /// </summary>
    private GamingStatus movedGameStatus = GamingStatus.PlayerInput;
    /// <summary>
    /// Depth is refreshed and MoveAllItem set before moves start. Every item that needs moving
    /// starts and is tracked in curMoveItems.
    /// </summary>
    private void SetAllItemPosition(GamingStatus nextStatus) {
        movedGameStatus = nextStatus;
        SetAllItemDepth();
        SetGamingStatus(GamingStatus.MoveAllItem);
        for (int y = 0; y < gameLevel.yCount; y++) {
            for (int x = 0; x < gameLevel.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice)) {
                    for (int i = 0; i < thisLattice.layerCount; i++) {
                        if (thisLattice.GetLayer(i).layerObject != null) {
                            GameItem getItemUI = thisLattice.GetLayer(i).layerObject.GetComponent<GameItem>();
                            if (getItemUI.needMove) {
                                getItemUI.StartMove();
                                gamingData.curMoveItems.Add(getItemUI);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region[檢查座標Position]
    /// <summary>
    /// 取得物件層
    /// </summary>
    private Lattice.LatticeLayer GetLatticeLayer(Item assetItem) {
        // Overload with no spawn info.
        return GetLatticeLayer(assetItem, null);
    }
    /// <summary>
    /// 取得物件層
    /// </summary>
    private Lattice.LatticeLayer GetLatticeLayer(Item assetItem, ItemSpawnInfo layerData) {
        // Overload that spawns at the zero position.
        return GetLatticeLayer(assetItem, layerData, Vector3.zero);
    }
    /// <summary>
    /// 取得物件層
    /// </summary>
    private Lattice.LatticeLayer GetLatticeLayer(Item assetItem, ItemSpawnInfo layerData, Vector3 spawnPosition) {
        // Spawns a pooled GameItem under the container for the item's depth and wraps it in a new
        // layer. The layer is not attached to any lattice, so callers pass it to LatticeAddLayer.
        // A null item gives null.
        if (assetItem == null)
            return null;
        Lattice.LatticeLayer newLayer = new Lattice.LatticeLayer();
        newLayer.itemSpawnInfo.Copy(layerData);
        //===取得Depth的輸出位置
        GameObject depthGameObject = GetDepthObject(assetItem.depth);
        // Items are parented by depth, so sibling order draws them in depth order.
        GameItem newItemUI = GameItemPool.inter.AddChild(depthGameObject, gameItem);
        newItemUI.SetItem(assetItem, layerData);
        newItemUI.SetPosition(spawnPosition);
        newLayer.layerObject = newItemUI.gameObject;

        //===產生事件
        if (onItemLoad != null)
            onItemLoad(newItemUI);
        //===檢查如果是Expand類型需要檢查距離
        if (layerData != null && layerData.assignExpandItem != null && assetItem.haveExpandMatch) {
            // An authored expand item is applied only when the item supports expand matching.
            newItemUI.SetAssignExpandMatchItem(layerData.assignExpandItem);
        }
        return newLayer;
    }
    //===Lattice
    /// <summary>
    /// 取得nextPosition在世界座標中的位置
    /// </summary>
    public Vector3 GetLatticeWorldPosition(Lattice thisLattice) {
        return GetLatticeWorldPosition(thisLattice.x, thisLattice.y);
    }
    /// <summary>
    /// 取得nextPosition在世界座標中的位置
    /// </summary>
    public Vector3 GetLatticeWorldPosition(int x, int y) {
        // The local lattice position is transformed by itemRoot, so it follows root moves.
        return itemRoot.transform.TransformPoint(GetLatticeLocalPosition(x, y));
    }
    /// <summary>
    /// 取得nextPosition在指定座標中的位置
    /// </summary>
    public Vector3 GetLatticeLocalPosition(Lattice thisLattice) {
        return GetLatticeLocalPosition(thisLattice.x, thisLattice.y);
    }
    /// <summary>
    /// 取得nextPosition在指定座標中的位置
    /// </summary>
    public Vector3 GetLatticeLocalPosition(int x, int y) {
        // Odd rows shift by half a column: (2, 1) gives x = 2 * 128 + 64 = 320 and y = -111, while
        // (2, 2) gives 256 and -222.
        float xAdd = y % 2 == 0 ? 0 : horizontalSpace * 0.5f;
        return new Vector3(x * horizontalSpace + xAdd, -y * verticalSpace, 0);
    }
    /// <summary>
    /// 取得某個亂數標準格
    /// </summary>
    public Lattice GetRandomStandardLattice() {
        List<Lattice> standardItemLattices = new List<Lattice>();
        for (int ix = 0; ix < latticeMatrix.xCount; ix++) {
            for (int iy = 0; iy < latticeMatrix.yCount; iy++) {
                Lattice thisDefultLattice = latticeMatrix.GetLattice(ix, iy);
                // Only lattices holding exactly one layer, and that layer standard, qualify; null
                // comes back when none does.
                if (!Lattice.IsNull(thisDefultLattice) && thisDefultLattice.layerCount == 1 && LatticeExtend.GetStandardItemLayer(thisDefultLattice) != null) {
                    standardItemLattices.Add(thisDefultLattice);
                }
            }
        }
        return standardItemLattices.Count > 0 ? standardItemLattices[Random.Range(0, standardItemLattices.Count)] : null;
    }
    /// <summary>
    /// 讀取全部的指定顏色Item Lattice
    /// </summary>
    public List<Lattice> GetAllItemLattices(Item thisItem) {
        return GetAllItemLattices(thisItem, true);
    }
    /// <summary>
    /// Scans the computed rows, checking the top layer first, and adds each lattice at most once.
    /// With containExpand, an item whose current expand item matches also counts.
    /// </summary>
    public List<Lattice> GetAllItemLattices(Item thisItem, bool containExpand) {
        List<Lattice> allItemLattice = new List<Lattice>();
        for (int y = latticeMatrix.yCount - 1; y >= computingY; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice)) {
                    for (int i = thisLattice.layerCount - 1; i >= 0; i--) {
                        Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                        if (thisLayer != null) {
                            GameItem thisGameItem = thisLayer.layerObject.GetComponent<GameItem>();
                            if (thisItem == thisGameItem.item) {
                                allItemLattice.Add(thisLattice);
                                break;
                            } else if (containExpand && thisItem == thisGameItem.getExpandMatch.curExpandItem) { //可能會被ExpandItem取代
                                allItemLattice.Add(thisLattice);
                                break;
                            }
                        }
                    }
                }
            }
        }
        return allItemLattice;
    }

    /// <summary>
    /// 取得某個指定格子的周圍格子(上下左右)
    /// </summary>
    public List<Lattice> GetVerticalLattices(Lattice centerLattice, bool containCenter) {
        // Collects lattices with the same x index, alternating one step up and down in y: for y 3
        // the order is y 4, y 2, y 5, y 1 and so on. maxRadius is the larger of y + 1 and yCount -
        // y, so both ends are covered. Lattices for which IsNull holds are left out.
        List<Lattice> setLattices = new List<Lattice>();
        if (centerLattice == null)
            return setLattices;
        int maxRadius = Mathf.Max(centerLattice.y + 1, latticeMatrix.yCount - centerLattice.y);
        int addYCount = 1;
        if (containCenter)
            setLattices.Add(centerLattice);
        for (int r = centerLattice.y; r < centerLattice.y + maxRadius; r++) {
            Lattice upLattice = latticeMatrix.GetLattice(centerLattice.x, centerLattice.y + addYCount);
            Lattice downLattice = latticeMatrix.GetLattice(centerLattice.x, centerLattice.y - addYCount);
            if (!Lattice.IsNull(upLattice))
                setLattices.Add(upLattice);
            if (!Lattice.IsNull(downLattice))
                setLattices.Add(downLattice);
            addYCount++;
        }
        return setLattices;
    }
    /// <summary>
    /// 取得某個指定格子的周圍格子(上下左右)
    /// </summary>
    public List<Lattice> GetHorizontalLattices(Lattice centerLattice, bool containCenter) {
        // Same as GetVerticalLattices but along the row: x + 1, x - 1, x + 2, x - 2, with
        // maxRadius the larger of x + 1 and xCount - x.
        List<Lattice> setLattices = new List<Lattice>();
        if (centerLattice == null)
            return setLattices;
        int maxRadius = Mathf.Max(centerLattice.x + 1, latticeMatrix.xCount - centerLattice.x);
        int addXCount = 1;
        if (containCenter)
            setLattices.Add(centerLattice);
        for (int r = centerLattice.x; r < centerLattice.x + maxRadius; r++) {
            Lattice rightLattice = latticeMatrix.GetLattice(centerLattice.x + addXCount, centerLattice.y);
            Lattice leftLattice = latticeMatrix.GetLattice(centerLattice.x - addXCount, centerLattice.y);
            if (!Lattice.IsNull(rightLattice))
                setLattices.Add(rightLattice);
            if (!Lattice.IsNull(leftLattice))
                setLattices.Add(leftLattice);
            addXCount++;
        }
        return setLattices;
    }
    #endregion

    #region[發射相關]
    /// <summary>
    /// 可發射物清除
    /// </summary>
    public bool ClearCurrentShootingItem() {
        // Discards the queued shot at the cost of one move and adds 0.25 to the potion meter, so
        // four discards from empty fill it and switch to AddMagicPotionItem. Returns false, doing
        // nothing, while a potion is queued or the meter is already full.
        if (isAddMagicPotionItem)
            return false;
        if (gamingData.magicPotion < 1) {
            shootingGun.HideCurrentItem();
            m_shootingItemList.RemoveAt(0);
            // The queue is refilled before the move is charged.
            UpdateShootingItem(); //更新衝向物件

            onGameStepChange(-1);
            gamingData.magicPotion += 0.25f;
            if (gamingData.magicPotion >= 1)
                SetGamingStatus(GamingStatus.AddMagicPotionItem);

            return true;
        }
        return false;
    }
    /// <summary>
    /// 取代即將發射物流程
    /// </summary>
    public void SwapShootingItem() {
        // Moves the front item to the back, so [red, blue] becomes [blue, red]. No
        // onShootingItemUpdate call is made here.
        if (m_shootingItemList.Count > 0) {
            Item thisItem = m_shootingItemList[0];
            m_shootingItemList.Remove(thisItem);
            m_shootingItemList.Add(thisItem);
        }
    }

    /// <summary>
    /// 更新發射物
    /// </summary>
    private void UpdateShootingItem() {
        // Adds items only while the queue is shorter than both the cap (2, or 3 while a potion is
        // queued) and the remaining moves.
        int maxCount = 2;
        if (isAddMagicPotionItem)
            maxCount = 3;

        if (m_gameShootingItems.Count > 0) {
            //===先填滿到兩個
            while (m_shootingItemList.Count < maxCount && m_shootingItemList.Count < gamingData.getGameMoves) {
                Item preShootingItem = m_shootingItemList.Count > 0 ? m_shootingItemList[m_shootingItemList.Count - 1] : null; //原最後發射物

                // Every copy of the previous item is excluded unless the pool has fewer than two
                // entries. With queue [red] and a pool of 9 red and 3 blue, only the three blue
                // entries remain, so blue is added.
                List<Item> itemsNoPrepv = new List<Item>(); //排除上一個發射物的清單
                for (int i = 0; i < m_gameShootingItems.Count; i++) {
                    Item thisShootingItem = m_gameShootingItems[i];
                    //假如pool物件只有1顆，則可以接受前一顆的物件
                    if (thisShootingItem != preShootingItem || m_gameShootingItems.Count < 2)
                        itemsNoPrepv.Add(thisShootingItem);
                }

                // If every pool entry equals the previous item, that item repeats.
                Item addItem = preShootingItem;
                if (itemsNoPrepv.Count > 0) {
                    addItem = itemsNoPrepv[Random.Range(0, itemsNoPrepv.Count)];
                }
                m_shootingItemList.Add(addItem);
            }

            for (int n = 0; n < m_shootingItemList.Count; n++) {
                // Standard items that are no longer in the pool, because their colour left the
                // visible rows, are replaced with a random pool entry. Items of other types stay.
                if (!m_gameShootingItems.Contains(m_shootingItemList[n])) {
                    if (m_shootingItemList[n].itemType == ItemType.Standard) {
                        m_shootingItemList[n] = m_gameShootingItems[Random.Range(0, m_gameShootingItems.Count)];
                    }
                }
            }

            if (onShootingItemUpdate != null)
                onShootingItemUpdate(m_shootingItemList);
        }
        // Runs even with an empty pool, so a full meter switches to AddMagicPotionItem whenever no
        // potion is already queued.
        if (gamingData.magicPotion >= 1 && !isAddMagicPotionItem) {
            SetGamingStatus(GamingStatus.AddMagicPotionItem);
        }
    }


    /// <summary>
    /// 已有的可發射物列表
    /// </summary>
    private void UpdateShootingItemsList() {
        // Builds a weighted pool of the standard colours in the visible rows; expand items count
        // as their current expand item. Lower rows weigh more: with 20 rows and minShowY 10, row
        // 10 adds 3 copies and row 19 adds (9 / 10) * 7 + 3 = 9.3, cut to 9.
        m_gameShootingItems.Clear();

        int minShowY = latticeMatrix.yCount - maxShowRows;
        minShowY = minShowY < 0 ? 0 : minShowY;
        for (int y = latticeMatrix.yCount - 1; y >= minShowY; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice)) {
                    for (int i = 0; i < thisLattice.layerCount; i++) {
                        Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                        GameItem thisGameItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
                        Item thisItem = thisGameItem == null ? null : thisGameItem.item;
                        if (thisItem != null) {
                            if (thisItem.haveExpandMatch) { //是可替代模型
                                thisItem = thisGameItem.getExpandMatch.curExpandItem;
                            }
                            if (thisItem.itemType == ItemType.Standard) {
                                int addCount = 1;
                                // Skipped only when minShowY equals yCount, which also avoids
                                // dividing by zero; the weight then stays 1.
                                if (minShowY != latticeMatrix.yCount) { //是新關卡
                                    addCount = (int)(((float)(y - minShowY) / (latticeMatrix.yCount - minShowY)) * 7 + 3);
                                }
                                addCount = addCount < 1 ? 1 : addCount;
                                for (int n = 0; n < addCount; n++) {
                                    m_gameShootingItems.Add(thisItem);
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Calls RemoveYLattices for each fully empty row found from the bottom, and stops at the first
    /// row that holds any layer. Only rows down to computingY are examined.
    /// </summary>
    private void ClearNullLattices() {
        for (int y = latticeMatrix.yCount - 1; y >= computingY; y--) {
            bool isNull = true;
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice) && thisLattice.layerCount > 0) {
                    isNull = false;
                    break;
                }
            }
            if (isNull) {
                latticeMatrix.RemoveYLattices();
            } else {
                break; //只要有資料就表示結束
            }
        }

    }

    /// <summary>
    /// 清除格子中的所有物件
    /// </summary>
    private void ClearLatticeAllLayer(Lattice thisLattice) {
        // Forcing life to 1 lets the next LatticeLayerDie kill each layer whatever life it had
        // left. The die coroutines are started, not awaited, with the ItemSelf death type.
        for (int i = thisLattice.layerCount - 1; i >= 0; i--) {
            Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
            GameItem thisGameItem = thisLayer.layerObject.GetComponent<GameItem>();
            thisGameItem.life = 1; //強行設定物件掉落
            StartCoroutine(LatticeLayerDie(thisLattice, thisLayer, DoItemDeathType.ItemSelf));
        }
    }
    /// <summary>
    /// 清除所有Layer為StandardItem的格子
    /// </summary>
    private void ClearStandardLattice(Lattice thisLattice) {
        // Clears the lattice only when LatticeExtend reports it as a standard lattice.
        if (LatticeExtend.IsStandardLattice(thisLattice))
            ClearLatticeAllLayer(thisLattice);
    }

    /// <summary>
    /// 清除所有物件的特效移動
    /// </summary>
    private void ClearAllMove() {
        // Clears pending movement on tracked items that still need to move; the list itself is
        // kept.
        for (int i = 0; i < gamingData.curMoveItems.Count; i++) {
            GameItem getItemUI = gamingData.curMoveItems[i];
            if (getItemUI.needMove) {
                getItemUI.ClearMove();
            }
        }
    }
    /// <summary>
    /// 設置該格子內的所有Item狀態
    /// </summary>
    private void SetLatticeItemStatus(Lattice thislattice, GameItemStatus status) {
        // Applies the status to every item in the lattice; null lattices are ignored.
        if (Lattice.IsNull(thislattice))
            return;
        for (int i = 0; i < thislattice.layerCount; i++) {
            GameObject gameObj = thislattice.GetLayer(i).layerObject;
            if (gameObj != null) {
                GameItem getItemUI = gameObj.GetComponent<GameItem>();
                getItemUI.SetStatus(status);
            }
        }
    }
    /// <summary>
    /// 設置所有格子透明度
    /// </summary>
    private void SetAllLatticeAlpha(float alpha) {
        // Walks every lattice of the current matrix, including rows outside the computed area.
        for (int x = 0; x < latticeMatrix.xCount; x++) {
            for (int y = 0; y < latticeMatrix.yCount; y++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                SetLatticeAlpha(thisLattice, alpha);
            }
        }
    }
    /// <summary>
    /// 設置指定格子透明度
    /// </summary>
    private void SetLatticeAlpha(Lattice thisLattice, float alpha) {
        if (Lattice.IsNull(thisLattice))
            return;
        for (int i = 0; i < thisLattice.layerCount; i++) {
            Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
            // Each layer is expected to carry a GameItem here, since the component result is used
            // directly.
            thisLayer.layerObject.GetComponent<GameItem>().getItemAlpha.alpha = alpha;
        }
    }

    /// <summary>
    /// 增加格子Layer
    /// </summary>
    public void LatticeAddLayer(Lattice thisLattice, Lattice.LatticeLayer thisLayer) {
        // Convenience overloads default to no expand item and to snapping the item onto the
        // lattice.
        LatticeAddLayer(thisLattice, thisLayer, null, true);
    }
    public void LatticeAddLayer(Lattice thisLattice, Lattice.LatticeLayer thisLayer, Item expandItem) {
        LatticeAddLayer(thisLattice, thisLayer, expandItem, true);
    }
    public void LatticeAddLayer(Lattice thisLattice, Lattice.LatticeLayer thisLayer, bool setPosition) {
        LatticeAddLayer(thisLattice, thisLayer, null, setPosition);
    }
    /// <summary>
    /// Attaches a layer unless it has no GameItem, the lattice is null or the layer is already
    /// there. The expand item is chosen in order: keep an existing one, else a matching expandItem
    /// argument, else a compatible item from an existing layer with expand matches, else a random
    /// one. Layers stay ordered by depth: scanning down from the top, the new layer goes above the
    /// first shallower one, at 0 if there is none, or is appended to an empty lattice. Depths [1,
    /// 5] plus 3 give [1, 3, 5].
    /// </summary>
    public void LatticeAddLayer(Lattice thisLattice, Lattice.LatticeLayer thisLayer, Item expandItem, bool setPosition) {
        GameItem thisGameItem = thisLayer.layerObject == null ? null : thisLayer.layerObject.GetComponent<GameItem>();
        if (thisGameItem == null)
            return;
        if (thisLattice == null)
            return;
        if (!thisLattice.Contains(thisLayer)) {
            bool haveExpand = false;
            bool haveAdd = false;
            if (thisGameItem.getExpandMatch.curExpandItem != null) { //原本就有ExpandItem了
                haveExpand = true;
            }

            if (expandItem != null && thisGameItem.ContainExpandMatchItem(expandItem) && !haveExpand) {
                thisGameItem.SetAssignExpandMatchItem(expandItem);
                haveExpand = true;
            }
            bool colliderChecked = false;
            for (int i = thisLattice.layerCount - 1; i >= 0; i--) {
                Lattice.LatticeLayer latticeLayer = thisLattice.GetLayer(i);
                GameItem thisItem = latticeLayer.layerObject == null ? null : latticeLayer.layerObject.GetComponent<GameItem>();
                if (thisItem != null) {
                    if (thisItem.expandMatchCount > 0 && !haveExpand) {
                        if (thisGameItem.ContainExpandMatchItem(thisItem.item)) {
                            thisGameItem.SetAssignExpandMatchItem(thisItem.item);
                            haveExpand = true;
                        }
                    }
                    if (!haveAdd) {
                        if (thisItem.item.depth < thisGameItem.item.depth) {
                            thisLattice.InsertLayer(i + 1, thisLayer);
                            haveAdd = true;
                        } else if (i == 0) {
                            thisLattice.InsertLayer(i, thisLayer);
                            haveAdd = true;
                        }
                    }

                    CircleCollider2D checkCollider = thisItem.GetComponent<CircleCollider2D>();
                    if (checkCollider != null && checkCollider.enabled) {
                        colliderChecked = true;
                    }
                }
            }
            //===如果沒有附值過，需要去做亂數賦值
            if (!haveExpand)
                thisGameItem.RandomSetExpandMatchItem();
            if (!haveAdd)
                thisLattice.AddLayer(thisLayer);
            CircleCollider2D thisCirCollider = thisGameItem.GetComponent<CircleCollider2D>();
            // The new item's collider is enabled only when no existing layer has an enabled one,
            // so casts see one collider per lattice.
            thisCirCollider.enabled = !colliderChecked;
            // The item records its lattice; death, fly and round-move code read it back through
            // inLattice.
            thisGameItem.SetLattice(thisLattice);
            //===設置位置
            if (setPosition)
                thisGameItem.transform.localPosition = GetLatticeLocalPosition(thisLattice);
        }
    }

    private void AddForceToLattice(Lattice thisLattice) {
        AddForceToLattice(thisLattice, 1, 1f);
    }
    private void AddForceToLattice(Lattice thisLattice, int range) {
        AddForceToLattice(thisLattice, range, 1f);
    }
    /// <summary>
    /// Shakes the lattice and rings of neighbours around it. Base size, power and time scale with
    /// strength, so strength 1.5 gives 48, 0.75 and 0.45.
    /// </summary>
    private void AddForceToLattice(Lattice thisLattice, int range, float strength) {
        if (thisLattice == null)
            return;
        float addRange = 32 * strength;
        float addPower = 0.5f * strength;
        float addTime = 0.3f * strength;

        Vector3 cenPosition = GetLatticeLocalPosition(thisLattice);
        for (int i = 0; i < thisLattice.layerCount; i++) {
            Lattice.LatticeLayer getLayer = thisLattice.GetLayer(i);
            GameItem gameItem = getLayer.layerObject == null ? null : getLayer.layerObject.GetComponent<GameItem>();
            if (gameItem != null) {
                // Items in the centre get no direction, a power of (range + 1) * addPower and half
                // the time: range 2 at strength 1.5 gives 2.25 and 0.675 s.
                float setPower = (range + 1) * addPower;
                float setTime = (range + 1) * addTime * 0.5f;
                gameItem.AddForce(Vector3.zero, 0, setPower, 0, setTime);
            }
        }
        for (int i = 1; i < range + 1; i++) {
            List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices(thisLattice, i);
            for (int g = 0; g < aroundLattices.Count; g++) {
                // Outer rings get less. At range 2 and strength 1.5, ring 1 uses 96, 1.5 and 0.9,
                // and ring 2 uses 48, 0.75 and 0.45. Each ring is delayed by i * 0.06 s and pushed
                // away from the centre.
                float setRange = (range - i + 1) * addRange;
                float setPower = (range - i + 1) * addPower;
                float setTime = (range - i + 1) * addTime;
                Lattice thisAroundLattice = aroundLattices[g];
                for (int l = 0; l < thisAroundLattice.layerCount; l++) {
                    Lattice.LatticeLayer getLayer = thisAroundLattice.GetLayer(l);
                    GameItem gameItem = getLayer.layerObject == null ? null : getLayer.layerObject.GetComponent<GameItem>();
                    if (gameItem != null) {
                        Vector3 thisLocalPosition = GetLatticeLocalPosition(thisAroundLattice);
                        Vector3 direction = thisLocalPosition - cenPosition;
                        gameItem.AddForce(direction, setRange, setPower, i * 0.06f, setTime);
                    }
                }
            }
        }
    }
    #endregion

    #region[層次功能DepthObject]

    /// <summary>
    /// One container GameObject per distinct depth under itemRoot, kept sorted by depth.
    /// </summary>
    private List<GameDepthLayers> depthLayers = new List<GameDepthLayers>(); //100，除10得到有幾層
    /// <summary>
    /// 取得層次座標
    /// </summary>
    private GameDepthLayers GetDepthLayer(int depth) {
        // Returns the container for a depth and creates it on first use. A new container is added,
        // the list re-sorted and the sibling indices rewritten, so lower-depth containers come
        // first and draw beneath higher ones in Unity UI order.
        GameDepthLayers getDepthLayer = null;
        for (int i = 0; i < depthLayers.Count; i++) {
            if (depthLayers[i].depth == depth)
                getDepthLayer = depthLayers[i]; //取得
        }
        if (getDepthLayer == null) {
            GameObject setDepthObject = new GameObject();
            RectTransform setTransform = setDepthObject.AddComponent<RectTransform>();
            setDepthObject.layer = itemRoot.gameObject.layer;
            setDepthObject.transform.SetParent(itemRoot.transform);
            setDepthObject.gameObject.name = "Layer Depth:" + depth;
            setTransform.localPosition = Vector3.zero;
            setTransform.localScale = Vector3.one;
            getDepthLayer = new GameDepthLayers(setDepthObject.gameObject, depth);
            depthLayers.Add(getDepthLayer); //加入

            //===排序DepthLayer
            for (int n = 0; n < depthLayers.Count; n++) {
                for (int i = 0; i < depthLayers.Count - 1; i++) {
                    if (depthLayers[i + 1].depth < depthLayers[i].depth) {
                        GameDepthLayers addLayer = depthLayers[i];
                        depthLayers[i] = depthLayers[i + 1];
                        depthLayers[i + 1] = addLayer;
                    }
                }
            }
            for (int i = 0; i < depthLayers.Count; i++) {
                depthLayers[i].layerObj.transform.SetSiblingIndex(i);
            }
        }
        return getDepthLayer;
    }
    private GameObject GetDepthObject(int depth) {
        return GetDepthLayer(depth).layerObj;
    }
    private GameObject GetDepthObject(GameItem getItemUI) {
        return GetDepthObject(getItemUI.depth);
    }
    /// <summary>
    /// 設置Item
    /// </summary>
    public void SetItemDepthLayer(GameItem setItemUI, int depth) {
        GameDepthLayers depthLayer = GetDepthLayer(depth);
        setItemUI.transform.SetParent(depthLayer.layerObj.transform);
    }
    /// <summary>
    /// 設置所有物件的深度
    /// </summary>
    public void SetAllItemDepth() {
        // Walks lattices from the bottom row up, moving each item into its depth container and
        // stacking layers by thickness. For a lattice with thick 10, then thick 6 marked
        // isLevelThick at itemLevel 2, the offsets are 0 and 10; a third layer would get 10 + 18 =
        // 28.
        int ii = 0;
        for (int y = latticeMatrix.yCount - 1; y >= 0; y--) {
            for (int x = 0; x < latticeMatrix.xCount; x++) {
                Lattice thisLattice = latticeMatrix.GetLattice(x, y);
                if (!Lattice.IsNull(thisLattice)) {
                    int addThickPos = 0;
                    for (int i = 0; i < thisLattice.layerCount; i++) {
                        Lattice.LatticeLayer thisLayer = thisLattice.GetLayer(i);
                        if (thisLayer.layerObject != null) {
                            GameItem getItemUI = thisLayer.layerObject.GetComponent<GameItem>();
                            SetItemDepthLayer(getItemUI, getItemUI.depth);

                            getItemUI.SetThickPosition(addThickPos);
                            addThickPos += getItemUI.item.thick * (getItemUI.item.isLevelThick ? getItemUI.itemLevel + 1 : 1);
                        }
                    }
                }
                //===增加深度
                ii++;
            }
        }
    }
    #endregion

    #region[事件宣告]
    /// <summary>
    /// Signatures for the public event fields. Step changes are signed deltas, -1 for each shot or
    /// discard.
    /// </summary>
    public delegate void OnGameScoreChange(int changeScore);
    public delegate void OnGameStatusChange(GameStatus changeGameStatus);
    public delegate void OnGameStepChange(int changeStep);
    public delegate void OnGamingStatusChange(GamingStatus changeGamingStatus);
    public delegate void OnItemDie(GameItem dieItem);
    public delegate void OnItemLoad(GameItem loadItem);
    public delegate void OnMouseClickLattice(Lattice clickLattice);
    public delegate void OnMouseDownLattice(Lattice downLattice);
    public delegate void OnMouseLattice(Lattice inLattice);
    public delegate void OnMouseUpLattice(Lattice upLattice);
    public delegate void OnReplacedItems(List<Lattice> replacedLattices, Item replacedItem);
    public delegate void OnShootingItemUpdate(List<Item> itemList);
    public delegate void OnShowGameScoreHUD(int score, Vector3 showPosition);
    #endregion
}
