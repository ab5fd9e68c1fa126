/*
 * Serializable level data. It holds what a level spawns and what it asks the player to collect.
 * The fields are serialized but hidden from the default inspector, and code sees them through
 * read-only properties.
 */
using UnityEngine;
using System;

[Serializable]
public class GameLevelSpawnItems
{
    public LatticeSpawnItemType spawnType { get { return m_spawnType; } }
    public int maxCount { get { return m_maxCount; } }
    public Item spawnItem { get { return m_spawnItem; } }
    public float spawnRate { get { return m_spawnRate; } }
    public ItemSpawnInfo itemSpawnInfo { get { return m_itemSpawnInfo; } }

    [HideInInspector]
    [SerializeField]
    private LatticeSpawnItemType m_spawnType;
    [HideInInspector]
    [SerializeField]
    private int m_maxCount;
    [HideInInspector]
    [SerializeField]
    private Item m_spawnItem;
    [HideInInspector]
    [SerializeField]
    private float m_spawnRate = 1f;
    [HideInInspector]
    [SerializeField]
    private ItemSpawnInfo m_itemSpawnInfo = new ItemSpawnInfo();

}

[Serializable]
public class GameLevelTarget
{
    public int targetCount { get { return m_targetCount; } }
    public Item targetItem { get { return m_targetItem; }  }

    [HideInInspector]
    [SerializeField]
    protected int m_targetCount;
    [HideInInspector]
    [SerializeField]
    protected Item m_targetItem;

    /// <summary>
    /// Takes the item reference and the count from another target and overwrites both of this
    /// target's values.
    /// </summary>
    public void Copy(GameLevelTarget copyData)
    {
        m_targetItem = copyData.targetItem;
        m_targetCount = copyData.targetCount;
    }
}
