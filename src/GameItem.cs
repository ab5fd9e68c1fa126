/*
 * Drives one board item. SetItem loads its data from an Item and an optional ItemSpawnInfo, and
 * ResetGameItemData fills its own event lists and expand-match settings. Other code changes its
 * status with ToPop and ToDeath, and each frame Update runs a state machine on that status: it
 * plays effects, sounds and animations, and moves a dead item to the pool's position. Movement
 * walks a queue of waypoints through GameItemPanel.MoveItem callbacks, while AddForce drives a
 * short sine-shaped bounce in the same frame loop. The flag properties read the Item's ItemBoolean
 * settings through IsTrue, which tests them against life, level or the item's layer in its
 * Lattice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a GameObject with a depth value; the constructor only stores both.
/// </summary>
[System.Serializable]
public class GameDepthLayers
{
    public GameObject layerObj;
    public int depth;
    public GameDepthLayers(GameObject newObj,int newDepth)
    {
        layerObj = newObj;
        depth = newDepth;
    }
}

/// <summary>
/// GUI_Alpha is required because Awake keeps a reference to it and Init sets its alpha.
/// </summary>
[RequireComponent(typeof(GUI_Alpha))]
public class GameItem : MonoBehaviour
{
    #region Settings
    /// <summary>
    /// Raised by SetStatus with the new status, and only when the status actually changes.
    /// </summary>
    public delegate void OnGameItemStatusChange(GameItemStatus changeType);
    /// <summary>
    /// 游戏道具状态改变时触发
    /// </summary>
    public OnGameItemStatusChange onGameItemStatusChange;

    [Header("Type")]
    /// <summary>
    /// 游戏道具的类型
    /// </summary>
    public GameItemStatus status;
    /// <summary>
    /// Set by ToDeath and reset to Player by SetItem. A dying item flies to its UI icon only with
    /// the Player value and isPlayerGetMove.
    /// </summary>
    public DoItemDeathType itemDeathType;
    /// <summary>
    /// Starts at 1 and is reloaded from the Item in SetItem; a DefulDeath status only proceeds to
    /// dying when it is zero or below.
    /// </summary>
    private int m_life = 1;
    private bool m_isDoItemEvent = true;
    // 当前所在的格子容器
    public Lattice m_inLattice;

    [Header("UI Item")]
    public Image itemImage;
    public Image itemOutlineImage;
    public Text itemCountText;
    public Text outValueText;

    public GameObject itemObject;
    // 层级
    public Cyvotor_TweenRuntime itemLayerTransform;

    /// <summary>
    /// Instance of the Item's specialPrefab under itemObject. SetItem destroys the old one before
    /// creating the next, so at most one exists.
    /// </summary>
    private GameObject itemSpecialObj;
    // 动画
    [Header("Animations")]
    public GameItemAnimations animationSetting = new GameItemAnimations();
    private Animation itemAnimation;

    private Item m_item;
    // 级别
    private int m_itemLevel;
    private int m_itemCount;
    /// <summary>
    /// Value shown in outValueText; ShowOutPopValue is its only writer.
    /// </summary>
    private int m_outPopValue;
    #region 属性
    private ItemType m_itemType;
    private ItemMagicType m_magicItemType;
    private bool m_aroundHavePop;
    private bool m_isHide;
    #endregion
    #region 回合事件属性
    /// <summary>
    /// Filled by ResetGameItemData from NewEvent on each of the Item's events.
    /// </summary>
    List<ItemEvent> m_roundEvents = new List<ItemEvent>();
    List<ItemEvent> m_playerDeathEvents = new List<ItemEvent>();
    List<ItemEvent> m_selfDeathEvents = new List<ItemEvent>();
    #endregion
    #region 扩展效果属性
    ItemExpandMatch m_expandMatch = new ItemExpandMatch();
    #endregion

    private GUI_Alpha itemAlpha;

    #endregion
    #region Vars

    #region Force
    /// <summary>
    /// Force bounce state: start time, peak offset and peak extra scale. PlayGamingType reads these
    /// while isAddForce is true.
    /// </summary>
    float forceStartTime = 0;
    bool isAddForce = false;
    Vector3 forceMovePos = Vector3.zero;
    Vector3 forceMoveScale = Vector3.zero;
    #endregion

    #endregion

    #region Properties

    #region Items operator
    /// <summary>
    /// 当前道具处在的容器
    /// </summary>
    public Lattice inLattice { get { return m_inLattice; } }
    /// <summary>
    /// 当前级别
    /// </summary>
    public int itemLevel { get { return m_itemLevel; } }
    /// <summary>
    /// 当前数值
    /// </summary>
    public int itemCount { get { return m_itemCount; } }
    /// <summary>
    /// 当前道具的生命,只有大于0时，才能进行下一步出栈
    /// </summary>
    public int life { get { return m_life; } set { m_life = value; } }
    /// <summary>
    /// 当前道具出栈时增加的数量
    /// </summary>
    public int outPopValue { get { return m_outPopValue; } }
    #endregion

    #region Item execut properties
    /// <summary>
    /// 当前道具的类型，用于匹配
    /// </summary>
    public ItemType itemType { get { return m_itemType; } set { m_itemType = value; } }
    /// <summary>
    /// 当前道具的魔法类型
    /// </summary>
    public ItemMagicType magicItemType { get { return m_magicItemType; } set { m_magicItemType = value; } }
    /// <summary>
    /// 当前道具周围是否有出栈的道具
    /// </summary>
    public bool aroundHavePop
    {
        get { return m_aroundHavePop; }
        set
        {
            // The clip only plays on a false-to-true change, so setting true again while already
            // true does not restart it.
            if (!m_aroundHavePop &&value&&isPlayAroundAnim)
            {
                itemAnimation.Play(animationSetting.aroundPopClip.name);
            }
            m_aroundHavePop = value;
        }
    }

    public bool isHide { get { return m_isHide; } set { m_isHide = value; } }

    #endregion

    #region IsSetting properties
    /// <summary>
    /// Each flag reads one ItemBoolean of the current Item through IsTrue, so its result can change
    /// with life, level or layer; m_item must be set first.
    /// </summary>
    public bool isFly { get { return IsTrue(m_item.itemBoolean.isFly); } }
    public bool isPlayerGetMove { get { return m_item.itemBoolean.isPlayerGetMove.isTrue(); } }
    /// <summary>
    /// Round movement also needs its stop condition to be false, as tested by StopTypeIsTrue.
    /// </summary>
    public bool isRoundMove { get { return IsTrue(m_item.itemBoolean.isRoundMove) && !StopTypeIsTrue(m_item.itemBoolean.isRoundMove.stopType); } }
    public ItemMapMoveData roundMoveData { get { return m_item.itemBoolean.isRoundMove; } }
    public bool isFixed { get { return IsTrue(m_item.itemBoolean.isFixed); } }
    public bool isCanPop { get { return IsTrue(m_item.itemBoolean.isCanPop); } }
    public bool isAssignPopType(ItemPopType popType) { return m_item.itemBoolean.isAssignPop.IsPopType(popType); }
    public bool isAssignPop { get { return IsTrue(m_item.itemBoolean.isAssignPop); } }
    public bool isAroundPop { get { return IsTrue(m_item.itemBoolean.isAroundPop); } }
    public bool isMagicPop { get { return IsTrue(m_item.itemBoolean.isMagicPop); } }
    public bool isStopPop { get { return IsTrue(m_item.itemBoolean.isStopPop); } }
    public bool isHitPop { get { return IsTrue(m_item.itemBoolean.isHitPop); } }
    public bool isDropPop { get { return IsTrue(m_item.itemBoolean.isDropPop); } }
    public bool isMatch { get { return IsTrue(m_item.itemBoolean.isMatch); } }
    public bool isStopMatch { get { return IsTrue(m_item.itemBoolean.isStopMatch); } }
    public bool isOutToPop { get { return IsTrue(m_item.itemBoolean.isOutToPop); } }
    public bool isFull { get { return IsTrue(m_item.itemBoolean.isFull); } }
    public bool isPlayAnimation { get { return IsTrue(m_item.itemBoolean.isPlayAnimation); } }
    public bool isPlayAroundAnim { get { return IsTrue(m_item.itemBoolean.isPlayAroundAnim); } }
    #endregion

    /// <summary>
    /// 当前道具的层级
    /// </summary>
    public int depth { get { return m_item.depth; } }
    /// <summary>
    /// 当前道具的基本数据
    /// </summary>
    public Item item { get { return m_item; } set { m_item = value; } }
    /// <summary>
    /// 是否执行道具事件
    /// </summary>
    public bool isDoItemEvent
    {
        get { return m_isDoItemEvent; }
        set
        {
            m_isDoItemEvent = value;
        }
    }
    /// <summary>
    /// 当前玩家回合事件
    /// </summary>
    public List<ItemEvent> roundEvents { get { return m_roundEvents; } }
    /// <summary>
    /// 当前玩家死亡事件
    /// </summary>
    public List<ItemEvent> playerDeathEvents { get { return m_playerDeathEvents; } }
    /// <summary>
    /// 当前道具死亡事件
    /// </summary>
    public List<ItemEvent> selfDeathEvents { get { return m_selfDeathEvents; } }
    /// <summary>
    /// 当前道具回合事件数量
    /// </summary>
    public int roundEventCount { get { return m_roundEvents.Count; } }
    /// <summary>
    /// 当前玩家死亡事件数量
    /// </summary>
    public int playerDeathEventCount { get { return m_playerDeathEvents.Count; } }
    /// <summary>
    /// 当前道具死亡事件数量
    /// </summary>
    public int selfDeathEventCount { get { return m_selfDeathEvents.Count; } }

    /// <summary>
    /// 是否含有扩展匹配事件
    /// </summary>
    public bool haveExpandMatch { get { return item.haveExpandMatch; } }
    
    public ItemExpandMatch getExpandMatch { get { return m_expandMatch; } }
    /// <summary>
    /// 扩展匹配数量
    /// </summary>
    public int expandMatchCount { get { return m_expandMatch.expandMatchCount; } }

    /// <summary>
    /// 获取当前透明度组件
    /// </summary>
    public GUI_Alpha getItemAlpha { get { return itemAlpha; } }
    #endregion

    #region Method

    #region Move
    /// <summary>
    /// 是否正在移动
    /// </summary>
    public bool isMoving { get { if (m_isMoving) { return true; } return false; } }
    /// <summary>
    /// 需要移动
    /// </summary>
    public bool needMove { get { if (movePos.Count>0) { return true; } return false; } }
    /// <summary>
    /// 移动的轨迹
    /// </summary>
    List<Vector3> movePos = new List<Vector3>();

    /// <summary>
    /// 清空所有移动
    /// </summary>
    public void ClearMove()
    {
        // The moving flag is left as it is. If a move is running, the next MovePosition callback
        // sees fewer than two points and ends the move.
        movePos.Clear();
    }
    #endregion

    #region Init
    /// <summary>
    /// 设置当前道具
    /// </summary>
    /// <param name="setItem"></param>
    public void SetItem(Item setItem,ItemSpawnInfo layerData)
    {
        // Stops any clip still playing from the object's previous state.
        itemAnimation.Stop();
        m_item = setItem;
        m_itemType = setItem.itemType;
        m_magicItemType = setItem.magicItemType;
        m_life = setItem.life;

        // 缩放
        if (layerData!=null)
        {
            m_itemLevel = layerData.itemLevel;
            transform.localScale = new Vector3(layerData.width, layerData.height, 1);
        }
        else
        {
            m_itemLevel = 0;
            transform.localScale = Vector3.one;
        }
        // 级别
        SetItemSprite(setItem.GetItemLevelSprite(itemLevel));
        itemImage.rectTransform.sizeDelta = new Vector2(setItem.width, setItem.height);
        itemImage.color = Color.white;

        // The outline mirrors the main image and starts hidden.
        itemOutlineImage.sprite = itemImage.sprite;
        itemOutlineImage.rectTransform.sizeDelta = new Vector2(setItem.width, setItem.height);
        itemOutlineImage.gameObject.SetActive(false);

        outValueText.color = Color.white;
        // 初始化状态
        itemObject.transform.localPosition = Vector3.zero;
        itemObject.transform.localScale = Vector3.one;
        // 替换预制体
        if (itemSpecialObj != null)
        {
            Destroy(itemSpecialObj);
        }

        if (setItem.specialPrefab!=null)
        {
            GameObject specialObj = Instantiate(setItem.specialPrefab.gameObject, itemObject.transform);
            specialObj.GetComponent<ItemSpecialPrefab>().Init();
            itemSpecialObj = specialObj;
        }

        // 重置状态
        SetStatus(GameItemStatus.Static);
        itemDeathType = DoItemDeathType.Player;
        // 重置游戏数据
        ResetGameItemData();
    }

    /// <summary>
    /// Rebuilds this item's state from item, and does nothing while item is null.
    /// </summary>
    private void ResetGameItemData()
    {
        if (item == null)
        {
            return;
        }
        // 事件
        m_isDoItemEvent = true;
        // 重置回合事件
        m_roundEvents.Clear();
        // Each list is cleared before it is refilled, so calling this again does not duplicate
        // entries.
        for (int i = 0; i < item.roundEventCount; i++)
        {
            ItemEvent e = item.GetRoundEvent(i);
            m_roundEvents.Add(e.NewEvent());
        }

        // 重置死亡事件
        m_playerDeathEvents.Clear();
        for (int i = 0; i < item.playerDeathEventCount; i++)
        {
            ItemEvent e = item.GetPlayerDeathEvent(i);
            m_playerDeathEvents.Add(e.NewEvent());
        }

        m_selfDeathEvents.Clear();
        for (int i = 0; i < item.selfDeathEventCount; i++)
        {
            ItemEvent e = item.GetSelfDeathEvent(i);
            m_selfDeathEvents.Add(e.NewEvent());
        }

        // 重置扩展匹配
        m_expandMatch = new ItemExpandMatch();
        m_expandMatch.Copy(item.getExpandMatch);
        // 设置可出栈增加的数值显示
        if (item.itemBoolean.isOutToPop.isTrue())
        {
            ShowOutPopValue(item.itemBoolean.isOutToPop.outValue);
        }
        else
        {
            outValueText.gameObject.SetActive(false);
        }
        
        // The count restarts at 1, which hides the count label.
        SetCount(1);
    }

    /// <summary>
    /// 切换道具的图片
    /// </summary>
    /// <param name="itemSprite"></param>
    public void SetItemSprite(ItemSprite itemSprite)
    {
        // Null sprite data or a null sprite leaves both images unchanged.
        if (itemSprite == null)
        {
            return;
        }

        if (itemSprite.sprite == null)
        {
            return;
        }

        itemImage.sprite = itemSprite.sprite;
        itemOutlineImage.sprite = itemSprite.sprite;
    }

    /// <summary>
    /// 设置对象的层级
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth(int depth)
    {
        // Depth is applied by GameController.inter.SetItemDepthLayer, not here.
        GameController.inter.SetItemDepthLayer(this, depth);
    }
    /// <summary>
    /// 设置厚度位置
    /// </summary>
    /// <param name="thick"></param>
    public void SetThickPosition(int thick)
    {
        // Only items whose Item has isShowThick move. The tween runs from the current layer
        // position to a y offset of thick.
        if (!m_item.isShowThick)
        {
            return;
        }
        itemLayerTransform.SetFirstTweenValue(itemLayerTransform.transform.localPosition, new Vector3(0, thick, 0));
        itemLayerTransform.Play();
    }

    /// <summary>
    /// 设置所在容器
    /// </summary>
    /// <param name="setInLattice"></param>
    public void SetLattice(Lattice setInLattice)
    {
        m_inLattice = setInLattice;
    }
    #endregion

    #region Operate

    /// <summary>
    /// 添加移动轨迹
    /// </summary>
    /// <param name="pos"></param>
    public void AddMovePositions(List<Vector3> pos)
    {
        for (int i=0; i < pos.Count; i++)
        {
            AddMovePosition(pos[i]);
        }
    }
    /// <summary>
    /// 添加移动轨迹
    /// </summary>
    /// <param name="pos"></param>
    public void AddMovePosition(Vector3 pos)
    {
        // An empty path is first seeded with the current position, so MovePosition always has a
        // start point at index 0.
        if (movePos.Count<=0)
        {
            movePos.Add(transform.localPosition);
        }

        Vector3 lastPos = movePos[movePos.Count - 1];
        // A point equal to the last queued one is skipped: adding B twice after A gives A, B.
        if (pos!=lastPos)
        {
            movePos.Add(pos);
        }
    }

    /// <summary>
    /// 设置数值增量（增加可以写成SetCount(itemCount+1)）
    /// </summary>
    /// <param name="count"></param>
    public void SetCountIncremental(int count)
    {
        // Goes through SetCount, so the result is still clamped to 1..7.
        SetCount(itemCount + count);
    }

    public void SetOutValue(int count)
    {
        // While the stopLessenType condition holds, a value lower than the one shown is ignored.
        // With 3 shown, SetOutValue(2) then does nothing, while SetOutValue(4) still updates the
        // label if isOutToPop is true.
        bool isPlay = true;
        if (count<m_outPopValue&& StopTypeIsTrue(item.itemBoolean.isOutToPop.stopLessenType))
        {
            isPlay = false;
        }
        if (isPlay&&isOutToPop)
        {
            ShowOutPopValue(count);
        }
    }

    void ShowOutPopValue(int outValue)
    {
        // Negative values are ignored and the old number stays; otherwise the label is shown and
        // its tween replays.
        if (outValue >= 0)
        {
            m_outPopValue = outValue;
            m_outPopValue = m_outPopValue < 0 ? 0 : outPopValue;

            outValueText.gameObject.SetActive(true);
            outValueText.text = outPopValue.ToString();
            outValueText.GetComponent<Cyvotor_TweenRuntime>().Play();
        }
    }
    /// <summary>
    /// 设置数量
    /// </summary>
    /// <param name="count"></param>
    public void SetCount(int count)
    {
        // Clamped to 1..7: SetCount(0) gives 1 and SetCount(9) gives 7. The label only shows for
        // counts above 1, and its tween replays each time.
        m_itemCount = count;
        m_itemCount = itemCount < 1 ? 1 : itemCount;
        m_itemCount = itemCount > 7 ? 7 : itemCount;

        if (itemCount > 1)
        {
            itemCountText.gameObject.SetActive(true);
            itemCountText.text = itemCount.ToString();
            itemCountText.GetComponent<Cyvotor_TweenRuntime>().Play();
        }
        else
        {
            itemCountText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="gamingStatus"></param>
    public void SetStatus(GameItemStatus gamingStatus)
    {
        // Listeners are called before the new status is stored, so status still holds the old
        // value during the callback.
        if (gamingStatus!=status && onGameItemStatusChange!=null)
        {
            onGameItemStatusChange(gamingStatus);
        }
        status = gamingStatus;
    }
    #endregion

    #region 移动叠加
    /// <summary>
    /// 是否正在移动
    /// </summary>
    private bool m_isMoving = false;
    /// <summary>
    /// 开始移动
    /// </summary>
    public void StartMove()
    {
        // A second call while moving, or a call with an empty path, is ignored.
        if (m_isMoving)
        {
            return;
        }
        if (movePos.Count <= 0)
        {
            return;
        }
        // Speed is set here for every move, replacing the field's initial value.
        moveSpeed = 7000;
        m_isMoving = true;
        MovePosition();
    }

    /// <summary>
    /// Walks the path one segment at a time. It moves to movePos[1], drops index 0, and passes
    /// itself as the completion callback so it runs again on arrival. For the path A, B, C it moves
    /// to B, then to C, then sees one point left, plays the drop sound and ends the move.
    /// </summary>
    private void MovePosition()
    {
        if (movePos.Count < 2)
        {
            Cyvotor_AudioManager.inter.Play(item.soundSetting.dropSound);
            movePos.Clear();
            m_isMoving = false;
        }
        else
        {
            Vector3 position = movePos[1];

            GameItemPanel.MoveItem(transform, position, MovePosition, moveSpeed);
            movePos.RemoveAt(0);
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// Resets state for reuse: full alpha, an empty path, no death target and no running bounce. It
    /// sets Static directly, so onGameItemStatusChange is not raised.
    /// </summary>
    public void Init()
    {
        GetComponent<GUI_Alpha>().alpha = 1;
        movePos.Clear();
        m_isMoving = false;
        status = GameItemStatus.Static;
        toDeathTransform = null;
        isAddForce = false;
        forceMoveScale = Vector3.zero;
    }

    #region Unity methods
    float forceAnimaTime = 0.3f;
    float moveSpeed = 700.0f;

    /// <summary>
    /// Clips are registered here so that SetItem, aroundHavePop and the death step can play them by
    /// name.
    /// </summary>
    private void Awake()
    {
        itemAlpha = GetComponent<GUI_Alpha>();
        itemAnimation = GetComponent<Animation>();
        animationSetting.Init(itemAnimation);
    }

    void Update()
    {
        // Hidden items skip both the state machine and the force bounce.
        if (isHide)
        {
            return;
        }

        PlayGamingType();

    }

    /// <summary>
    /// Runs one step of the item's life cycle per frame from status, then advances the force
    /// bounce.
    /// </summary>
    private void PlayGamingType()
    {
        switch (status)
        {
            case GameItemStatus.Static:
                break;
            // A pop adds the pop effect once and returns to Static in the same frame.
            case GameItemStatus.ToPop:
                AddEffect(item.effectSetting.popEffect);

                SetStatus(GameItemStatus.Static);
                break;
            // With life left, death only plays a sound and returns to Static. Otherwise the item
            // either flies to its UI icon or plays its death clip, then enters PlayDeathAnimation;
            // the pop effect is added in every case.
            case GameItemStatus.DefulDeath:
                // 当生命大于0时，播放音效，用来提示。
                if (life > 0)
                {
                    Cyvotor_AudioManager.inter.Play(item.soundSetting.popSound);
                    SetStatus(GameItemStatus.Static);
                }
                else
                {
                    // 当前道具是可以移动死亡的时，需要查找图标
                    if (isPlayerGetMove && toDeathTransform == null&&itemDeathType==DoItemDeathType.Player)
                    {
                        toDeathTransform = GameController.gamingData.GetItemUITransform(this);
                    }

                    if (toDeathTransform != null)
                    {
                        Cyvotor_AudioManager.inter.Play(item.soundSetting.toPlayerGetSound);
                        // 当符合条件时，切成图标换层。
                        GameItemPanel.SetItemPlanel(gameObject, GameItemPanel.ItemPanelType.MoveItemPanel);
                        // MoveGetEvent runs on arrival and ends the death.
                        GameItemPanel.MoveItem(transform, item.itemBoolean.isPlayerGetMove, toDeathTransform, MoveGetEvent, 1500);
                        SetItemSprite(item.itemGetIcon);

                    }
                    else
                    {
                        // 当前道具在有出栈动画时需要播放
                        if (isPlayAnimation)
                        {
                            itemAnimation.Play(animationSetting.defulDeathClip.name);
                        }
                        Cyvotor_AudioManager.inter.Play(item.soundSetting.popSound);
                    }
                    SetStatus(GameItemStatus.PlayDeathAnimation);

                }
                AddEffect(item.effectSetting.popEffect);
                break;
            // While the item flies to its icon, nothing happens here, because MoveGetEvent ends
            // the death. Otherwise death ends once the clip stops, or at once when the item plays
            // no animation.
            case GameItemStatus.PlayDeathAnimation:
                if (toDeathTransform != null && isPlayerGetMove)
                {

                }
                else
                {
                    // 当前道具在有出栈动画时需要检查动画进程时是否播放完成
                    if (isPlayAnimation)
                    {
                        if (!itemAnimation.isPlaying)
                        {
                            SetStatus(GameItemStatus.IsDeathOver);
                        }
                    }
                    else
                    {
                        SetStatus(GameItemStatus.IsDeathOver);
                    }
                }
                break;
            case GameItemStatus.IsDeathOver:
                IsDeathOver();
                break;
        }

        // 执行力的渐变
        if (isAddForce)
        {
            // per goes from 0 to 1 over forceAnimaTime, and sin(per*pi) rises to 1 at the midpoint
            // and falls back to 0. With 0.3 s, at 0.15 s per is 0.5 and the full offset and extra
            // scale apply; at 0.3 s both are back to zero.
            float per = (Time.time - forceStartTime) * 1.0f / forceAnimaTime;
            per = per > 1 ? 1 : per;
            float sinPer = Mathf.Sin(per * 3.1415926f);

            Vector3 scale = forceMoveScale * sinPer;
            Vector3 pos = forceMovePos * sinPer;
            itemObject.transform.localScale = Vector3.one + scale;
            itemObject.transform.localPosition = pos;


            if (per >= 1)
            {
                isAddForce = false;
            }

        }
    }

    #endregion

    #region Player堆叠移动触发器
    [Header("Death Transform")]
    public Transform toDeathTransform;
    /// <summary>
    /// Completion callback for the fly-to-icon move: it ends the death, replays a tween on the
    /// icon's parent if that has one, and plays the get sound.
    /// </summary>
    void MoveGetEvent()
    {
        SetStatus(GameItemStatus.IsDeathOver);
        if (toDeathTransform != null)
        {
            Cyvotor_TweenRuntime tween = toDeathTransform.parent.GetComponent<Cyvotor_TweenRuntime>();
            if (tween != null)
            {
                tween.Play();
            }
        }

        Cyvotor_AudioManager.inter.Play(item.soundSetting.playerGetSound);

    }
    #endregion
    #region 道具死亡后的触发函数
    /// <summary>
    /// 道具死亡后的触发函数
    /// </summary>
    void IsDeathOver()
    {
        if (GameController.inter.onItemDie!=null)
        {
            GameController.inter.onItemDie(this);
        }

        transform.position = GameItemPool.inter.transform.position;
        SetStatus(GameItemStatus.IsHide);
    }


    /// <summary>
    /// 停止类型是否是真
    /// </summary>
    /// <param name="stopType"></param>
    /// <returns></returns>
    public bool StopTypeIsTrue(ItemStopEventType stopType)
    {
        // PopThisItem asks GameController.gamingData whether this Item popped this round; every
        // other value gives false.
        switch (stopType)
        {
            case ItemStopEventType.None:
                return false;
            case ItemStopEventType.AroundPop:
                return aroundHavePop;
            case ItemStopEventType.AroundNonePop:
                return !aroundHavePop;
            case ItemStopEventType.PopThisItem:

                if (GameController.gamingData.RoundPopContainsItem(item))
                {
                    return true;
                }
                break;
        }

        return false;
    }
    #endregion

    #region 道具的状态
    /// <summary>
    /// 当前道具是否处于真状态
    /// </summary>
    /// <param name="itemBoolean"></param>
    /// <returns></returns>
    private bool IsTrue(ItemBoolean itemBoolean)
    {
        // A missing or switched-off flag is false; otherwise its type picks the test. Range types
        // include minConst and exclude maxConst: with 1 and 3, life 2 is true and life 3 is false.
        // Constant types compare against constValue cast to int.
        if (itemBoolean == null)
        {
            return false;
        }
        
        if (itemBoolean.booleanValue==false)
        {
            return false;
        }

        switch (itemBoolean.type)
        {
            case ItemBooleanType.NoneLimit:
                return true;
            case ItemBooleanType.Life:
                if ((int)itemBoolean.constValue==life)
                {
                    return true;
                }
                break;
            case ItemBooleanType.LifeRange:
                if (life >= itemBoolean.minConst && life < itemBoolean.maxConst)
                {
                    return true;
                }
                break;
            case ItemBooleanType.Level:
                if (itemLevel ==(int)itemBoolean.constValue)
                {
                    return true;
                }
                break;
            case ItemBooleanType.LevelRange:
                if (itemLevel >= itemBoolean.minConst && itemLevel < itemBoolean.maxConst)
                {
                    return true;
                }
                break;
            // The top layer is the lattice's last layer, and it counts only if it holds this very
            // GameObject.
            case ItemBooleanType.InTopLayer:
                if (Lattice.IsNull(inLattice))
                {
                    return false;
                }


                if (inLattice.layerCount > 0)
                {
                    Lattice.LatticeLayer topLayer = inLattice.GetLastLayer();
                    if (topLayer.layerObject != null && topLayer.layerObject.gameObject == this.gameObject)
                    {
                        return true;
                    }
                }
                break;
            case ItemBooleanType.InBottomLayer:
                if (Lattice.IsNull(inLattice))
                {
                    return false;
                }
                if (inLattice.layerCount > 0)
                {
                    Lattice.LatticeLayer bottomLayer = inLattice.GetLayer(0);
                    if (bottomLayer.layerObject != null && bottomLayer.layerObject.gameObject == this.gameObject)
                    {
                        return true;
                    }
                }
                break;
            // Walks the layers from index 0 upward: true if this item is reached before any full
            // item, false as soon as a full item comes first.
            case ItemBooleanType.BottomNoFullItem:
                if (Lattice.IsNull(inLattice))
                {
                    return false;
                }
                if (inLattice.layerCount > 0)
                {
                    for (int i = 0; i < inLattice.layerCount; i++)
                    {
                        Lattice.LatticeLayer currLayer = inLattice.GetLayer(i);
                        if (currLayer.layerObject!=null)
                        {
                            GameItem item = currLayer.layerObject.GetComponent<GameItem>();
                            if (item== this)
                            {
                                return true;
                            }

                            if (item.isFull)
                            {
                                return false;
                            }
                        }
                    }
                }
                break;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 显示级别信息
    /// </summary>
    public void ShowItem()
    {
        if (item != null)
        {
            SetItemSprite(item.GetItemLevelSprite(itemLevel));
        }
    }

    /// <summary>
    /// 当前道具出栈
    /// </summary>
    /// <returns></returns>
    public bool ToPop()
    {
        // 当前级别不存在时
        if (itemLevel <= 0)
        {
            return true;
        }

        SetStatus(GameItemStatus.ToPop);

        m_itemLevel--;
        ShowItem();

        return false;
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void ToDeath(DoItemDeathType doType)
    {
        // Both the status and the death type are read on the next Update.
        SetStatus(GameItemStatus.DefulDeath);
        itemDeathType = doType;
    }

    /// <summary>
    /// 重置位置
    /// </summary>
    /// <param name="position"></param>
    public void SetPosition(Vector3 position)
    {
        // Placing the item directly drops any queued path.
        transform.localPosition = position;
        movePos.Clear();
    }

    /// <summary>
    /// 添加道具特效
    /// </summary>
    /// <param name="thisEffect"></param>
    public void AddEffect(ItemEffect thisEffect)
    {
        if (thisEffect == null)
        {
            return;
        }

        // The effect is created under the item's parent at the item's world position, not as a
        // child of the item.
        GameObject newEffect = Instantiate(thisEffect.gameObject, transform.parent);
        newEffect.transform.position = this.transform.position;
        newEffect.GetComponent<ItemEffect>().Play();
    }

    /// <summary>
    /// 添加力
    /// </summary>
    /// <param name="forceDir">力的方向</param>
    /// <param name="posStrength">位置强度</param>
    /// <param name="scaleStrength">比例强度</param>
    /// <param name="waitTime">等待时间</param>
    /// <param name="animaTime">持续时间</param>
    public void AddForce(Vector3 forceDir,float posStrength,float scaleStrength,float waitTime,float animaTime)
    {
        StartCoroutine(DoForce(forceDir, posStrength, scaleStrength, waitTime, animaTime));
    }

    /// <summary>
    /// After waitTime, the bounce starts only for items with isPlayAnimation. The direction is
    /// normalized, so posStrength alone sets the offset length, and durations of 0.2 s or less
    /// become 0.2 s.
    /// </summary>
    IEnumerator DoForce(Vector3 forceDir, float posStrength, float scaleStrength, float waitTime, float animaTime)
    {
        yield return new WaitForSeconds(waitTime);


        if (isPlayAnimation)
        {
            isAddForce = true;
            // 获取方向
            forceMovePos = forceDir.normalized * posStrength;
            forceMoveScale = Vector3.one * scaleStrength;
            forceStartTime = Time.time;
            forceAnimaTime = animaTime <= 0.2f ? 0.2f : animaTime;

        }
    }

    /// <summary>
    /// 获取扩展匹配数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ItemExpandMatch.ExpandMatch GetExpandMatch(int index)
    {
        // Indices at or past expandMatchCount give null.
        if (index < expandMatchCount)
        {
            return m_expandMatch.expandMatchs[index];
        }
        return null;
    }

    /// <summary>
    /// 设置指定扩展匹配
    /// </summary>
    /// <param name="setItem"></param>
    public void SetAssignExpandMatchItem(Item setItem)
    {
        if (setItem == null)
        {
            return;
        }

        // The whole list is scanned, and the last entry whose expandItem is setItem wins.
        m_expandMatch.SetCurrentExpandItem(setItem);
        ItemExpandMatch.ExpandMatch result = null;
        for (int i = 0; i < expandMatchCount; i++)
        {

            if (setItem == GetExpandMatch(i).expandItem)
            {
                result = GetExpandMatch(i);
            }
        }
        
        // copyColor tints the image with setItem's color; replaceIcon swaps the sprite only when a
        // matching entry was found.
        if (m_expandMatch.copyColor)
        {
            itemImage.color = setItem.itemColor;
        }

        if (m_expandMatch.replaceIcon && result != null)
        {
            SetItemSprite(result.expandIcon);
        }
    }

    /// <summary>
    /// 是否拥有扩展匹配
    /// </summary>
    /// <returns></returns>
    public bool HaveExpandMatchItem(Item thisItem)
    {
        // AllContain accepts any Item the expand data contains; AssignItem accepts only the one
        // last set as current.
        switch (getExpandMatch.expandType)
        {
            case ItemExpandMatchType.AllContain:
                if (ContainExpandMatchItem(thisItem))
                {
                    return true;
                }
                break;
            case ItemExpandMatchType.AssignItem:
                if (getExpandMatch.curExpandItem == thisItem)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// 扩展匹配已经包含
    /// </summary>
    /// <returns></returns>
    public bool ContainExpandMatchItem(Item thisItem)
    {
        return getExpandMatch.Contains(thisItem);
    }

    /// <summary>
    /// Picks an Item from the game level and assigns it, but only when expand entries exist.
    /// </summary>
    public void RandomSetExpandMatchItem()
    {
        if (expandMatchCount > 0)
        {
            Item match = GameController.inter.gameLevel.randomMapStandardItem;
            SetAssignExpandMatchItem(match);
        }
    }
    
}

/// <summary>
/// Clip slots for an item. Init registers each one under its own name on the Animation, so every
/// slot must be assigned.
/// </summary>
[System.Serializable]
public class GameItemAnimations
{
    public AnimationClip staticClip;
    public AnimationClip selectClicp;
    public AnimationClip clickClip;
    public AnimationClip defulDeathClip;
    public AnimationClip promptClip;
    public AnimationClip showClip;
    public AnimationClip startDropClip;
    public AnimationClip endDropClip;
    public AnimationClip aroundPopClip;
    public AnimationClip switchClip;
    public AnimationClip spawnClip;
    public AnimationClip specialTriggerClip;
    public AnimationClip levelComposeClip;

    public void Init(Animation animation)
    {
        animation.AddClip(staticClip, staticClip.name);
        animation.AddClip(selectClicp, selectClicp.name);
        animation.AddClip(clickClip, clickClip.name);
        animation.AddClip(defulDeathClip, defulDeathClip.name);
        animation.AddClip(promptClip, promptClip.name);
        animation.AddClip(startDropClip, startDropClip.name);
        animation.AddClip(endDropClip, endDropClip.name);
        animation.AddClip(aroundPopClip, aroundPopClip.name);
        animation.AddClip(switchClip, switchClip.name);
        animation.AddClip(spawnClip, spawnClip.name);
        animation.AddClip(specialTriggerClip, specialTriggerClip.name);
        animation.AddClip(showClip, showClip.name);
        animation.AddClip(levelComposeClip, levelComposeClip.name);
    }

}
