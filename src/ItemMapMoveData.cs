using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 道具地圖移動參數類
/// </summary>
[System.Serializable]
public class ItemMapMoveData : ItemBoolean
{
    /// <summary> 消除到出口停止評估類型 </summary>
    [HideInInspector]
    [SerializeField]
    private ItemStopEventType m_stopType; //停止事件
    /// <summary> 方塊移動種類 </summary>
    [HideInInspector]
    [SerializeField]
    private ItemMapMoveType m_moveType;
    /// <summary> 是否使用交換移動方塊 </summary>
    [HideInInspector]
    [SerializeField]
    private bool m_isSwap = false;
    
    //------------------------------------------------------------------------------
    // 取回參數
    //------------------------------------------------------------------------------
    /// <summary> 取回 消除到出口停止評估類型 </summary>
    public ItemStopEventType stopType { get { return m_stopType; } }
    /// <summary> 取回方塊移動種類 </summary>
    public ItemMapMoveType moveType { get { return m_moveType; } }
    /// <summary> 取回是否使用交換移動方塊 </summary>
    public bool isSwap { get { return m_isSwap; } }
}
