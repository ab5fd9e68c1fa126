/*
 * Describes how an item is spawned into a lattice layer: its level, its remaining pop moves, an
 * optional expand item to assign, and its size in cells. Width and height start at 1.
 * FormerlySerializedAs lets height load data saved under the name m_high. Copy is how all five
 * values are overwritten from another instance.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

/// <summary>
/// 生成道具編成類
/// </summary>
[System.Serializable]
public class ItemSpawnInfo
{
    /// <summary> 道具等級</summary>
    [HideInInspector]
    [SerializeField]
    private int m_itemLevel;
    /// <summary>道具剩餘步數(道具五步機制)</summary>
    [HideInInspector]
    [SerializeField]
    private int m_popMoves;//步_剩餘步数_五步机制
    /// <summary>指定的擴展道具</summary>
    [HideInInspector]
    [SerializeField]
    private Item m_assignExpandItem;
    /// <summary>道具寬度</summary>
    [HideInInspector]
    [SerializeField]
    private int m_width = 1;
    /// <summary>道具高度</summary>
    [FormerlySerializedAs("m_high")]
    [HideInInspector]
    [SerializeField]
    private int m_height = 1;

    /// <summary>
    /// Zeroes level and moves; width and height keep their field initializers of 1 and the expand
    /// item stays unset.
    /// </summary>
    public ItemSpawnInfo()
    {
        m_itemLevel = 0;
        m_popMoves = 0;
    }
    /// <summary>
    /// The second argument is stored as popMoves. Width and height stay at 1.
    /// </summary>
    public ItemSpawnInfo(int setItemLevel, int setDeathStep)
    {
        m_itemLevel = setItemLevel;
        m_popMoves = setDeathStep;
    }

    /// <summary> 取回道具等級 </summary>
    public int itemLevel { get { return m_itemLevel; } }
    /// <summary> 取回道具剩餘步數 </summary>
    public int popMoves { get { return m_popMoves; } }
    /// <summary>取回道具寬度</summary>
    public int width { get { return m_width; } }
    /// <summary>取回道具高度</summary>
    public int height { get { return m_height; } }

    public Item assignExpandItem { get { return m_assignExpandItem; } }
    /// <summary>
    /// Overwrites all five fields from the source, sharing its expand item reference. A null source
    /// leaves this instance unchanged.
    /// </summary>
    public void Copy(ItemSpawnInfo copySpawnInfo)
    {
        // 不是則沒有複製道具生成資訊物件的必要繼續執行
        if (copySpawnInfo == null) { return; }

        m_itemLevel = copySpawnInfo.itemLevel;
        m_popMoves = copySpawnInfo.popMoves;
        m_width = copySpawnInfo.width;
        m_height = copySpawnInfo.height;
        m_assignExpandItem = copySpawnInfo.assignExpandItem;
    }
}
