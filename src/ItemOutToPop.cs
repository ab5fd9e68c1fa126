/*
 * Serializable item setting that pairs an integer out value with the event type that stops its
 * lessening. That event type defaults to AroundPop until serialized data overrides it.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ItemOutToPop : ItemBoolean
{
    [HideInInspector]
    [SerializeField]
    private int m_outValue;
    /// <summary> 停止減少事件種類 </summary>
    [HideInInspector]
    [SerializeField]
    private ItemStopEventType m_stopLessenType = ItemStopEventType.AroundPop;

    /// <summary> 取回 停止減少事件種類 </summary>
    public ItemStopEventType stopLessenType { get { return m_stopLessenType; } }
    public int outValue { get { return m_outValue; } }
}
