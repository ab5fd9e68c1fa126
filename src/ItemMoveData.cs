/*
 * Serializable holder of an item move type. Its truth test defers unchanged to BooleanBase.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ItemMoveData : BooleanBase
{
    [HideInInspector]
    [SerializeField]
    private ItemMoveType m_moveType;

    public ItemMoveType moveType { get { return m_moveType; } }
    public override bool isTrue()
    {
        return base.isTrue();
    }

}
