/*
 * Models one board cell: its x/y indices, its spawn settings, an optional parent cell, and an
 * ordered list of layers. Each layer holds a placed GameObject and the spawn info used when the
 * cell spawns items. The layer list is the state that both the layer methods here and the
 * LatticeExtend queries work on; most of those queries walk it from the highest index down to 0.
 * The parent reference is private without SerializeField, so Unity does not serialize it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Lattice
{
    #region 欄位

    /// <summary>此格子是否有被 PopCompose 類取回道具狀態</summary>
    public bool isInPopCompose;

    /// <summary>裡面的父格子</summary>
    [HideInInspector]
    private Lattice m_parentLattice;

    /// <summary>此格子是否有開啟生成道具?</summary>
    [HideInInspector]
    [SerializeField]
    private bool m_isSpawn;
    /// <summary>格子開啟的生成道具形式</summary>
    [HideInInspector]
    [SerializeField]
    private LatticeSpawnItemType m_spawnItemType;
    /// <summary>此格子是否為隨機道具?</summary>
    [HideInInspector]
    [SerializeField]
    private bool m_isRandomItem;

    /// <summary>格子X索引</summary>
    [HideInInspector]
    [SerializeField]
    private int m_x;
    /// <summary>格子Y索引</summary>
    [HideInInspector]
    [SerializeField]
    private int m_y;

    /// <summary>格子內容物層</summary>
    [HideInInspector]
    [SerializeField]
    private List<LatticeLayer> m_latticeLayers = new List<LatticeLayer>(); 
    #endregion

    #region 取回

    /// <summary> 取回裡面設置的父格子 </summary>
    public Lattice parentLattice { get { return m_parentLattice; } set { m_parentLattice = value; } }

    /// <summary> 取回此格子是否有開啟生成道具? </summary>
    public bool isSpawn { get { return m_isSpawn; } }

    /// <summary> 取回格子開啟的生成道具形式 </summary>
    public LatticeSpawnItemType spawnItemType { get { return m_spawnItemType; } }

    /// <summary> 取回此格子是否為隨機道具? </summary>
    public bool isRandomItem { get { return m_isRandomItem; } }

    /// <summary>取回格子X索引</summary>
    public int x { get { return m_x; } }
    /// <summary>取回格子Y索引</summary>
    public int y { get { return m_y; } }

    #endregion

    #region 方法
    /// <summary> 設定格子座標 </summary>
    public void SetXY(int setX, int setY)
    {
        // Stores the indices as given, with no range check.
        m_x = setX;
        m_y = setY;
    }
    /// <summary> 取回總格子內容物數量 </summary>
    public int layerCount { get { return m_latticeLayers.Count; } }
    #endregion

    #region 自定義方法
    #region 取回或設定相關
    /// <summary>
    /// Copies the spawn flags, the pop-compose flag, the random flag and the coordinates, but not
    /// the layer list or the parent cell, so both lattices keep separate contents. copyLattice must
    /// not be null.
    /// </summary>
    public void Copy(Lattice copyLattice)
    {
        m_isSpawn = copyLattice.isSpawn;
        m_spawnItemType = copyLattice.spawnItemType;

        isInPopCompose = copyLattice.isInPopCompose;

        m_isRandomItem = copyLattice.isRandomItem;
        m_x = copyLattice.x;
        m_y = copyLattice.y;
    }
    #endregion

    #region 格子內容物相關
    /// <summary>該格子內容物是否在容器中</summary>
    public bool Contains(LatticeLayer conLayer)
    {
        return m_latticeLayers.Contains(conLayer);
    }
    /// <summary>取回格子容器中內容物</summary>
    public LatticeLayer GetLayer(int inex)
    {
        // Only the upper bound is checked. For example, inex 3 with 3 layers returns null. A
        // stored null layer also comes back as null.
        if (inex < m_latticeLayers.Count)
        {
            return m_latticeLayers[inex];
        }
        return null;
    }
    /// <summary>直接修改格子容器中道具物件</summary>
    public void SetLayer(int inex, LatticeLayer setLayer)
    {
        // An index at or past Count is silently ignored, so this can replace a layer but never
        // append one.
        if (inex < m_latticeLayers.Count)
        {
            m_latticeLayers[inex] = setLayer;
        }
    }

    /// <summary>取回格子容器中的最後內容物</summary>
    public LatticeLayer GetLastLayer()
    {
        // Returns the layer at the highest index, which is the one the LatticeExtend scans visit
        // first. Returns null when the list is empty.
        if (layerCount > 0)
        {
            return m_latticeLayers[layerCount - 1];
        }
        return null;
    }

    /// <summary>在容器頂層增加一個格子內容物(空的)</summary>
    public void AddLayerInFirst()
    {
        // Index 0 is the slot those scans reach last, and every existing layer shifts up by one.
        m_latticeLayers.Insert(0, new LatticeLayer());
    }

    /// <summary>增加一個格子內容物(空的)到容器中</summary>
    public void AddLayer()
    {
        m_latticeLayers.Add(new LatticeLayer());
    }
    
    /// <summary>增加一個格子內容物到容器中</summary>
    public void AddLayer(LatticeLayer addLayer)
    {
        // Contains compares references, so each layer instance appears at most once. Re-adding an
        // instance does nothing and does not move it.
        if (!m_latticeLayers.Contains(addLayer))
        {
            m_latticeLayers.Add(addLayer);
        }
    }

    /// <summary>增加一個格子內容物到容器指定的位置</summary>
    public void InsertLayer(int index, LatticeLayer addLayer)
    {
        // Removing first turns this into a move for an existing layer, and index then refers to
        // the shortened list. For example, with [A,B,C], moving A to 2 gives [B,C] and then
        // [B,C,A].
        if (m_latticeLayers.Contains(addLayer))
        {
            m_latticeLayers.Remove(addLayer);
        }
        m_latticeLayers.Insert(index, addLayer);
    }


    /// <summary>從容器中移除格子內容物</summary>
    public void RemoveLayer(LatticeLayer thisLayer)
    {
        if (m_latticeLayers.Contains(thisLayer))
        {
            m_latticeLayers.Remove(thisLayer);
        }
    }

    /// <summary>從容器中移除範圍格子內容物</summary>
    public void RemoveRangeLayer(List<LatticeLayer> thisLayers)
    {
        // Each entry is removed by reference through RemoveLayer, and entries not in this lattice
        // are skipped, so the list may contain layers held elsewhere.
        for (int a = 0; a < thisLayers.Count; a ++)
        {
            RemoveLayer(thisLayers[a]);
        }
    }

    /// <summary>從容器頂部位置移除第一個格子內容物</summary>
    public void RemoveFirstLayer()
    {
        // Removes index 0, the counterpart of AddLayerInFirst. An empty list is left as it is.
        if (m_latticeLayers.Count > 0)
        {
            m_latticeLayers.RemoveAt(0);
        }
    }

    /// <summary>從容器底部位置移除最後一個格子內容物</summary>
    public void RemoveLastLayer()
    {
        if (m_latticeLayers.Count > 0)
        {
            // Removes the highest index, which is the layer GetLastLayer returns.
            m_latticeLayers.RemoveAt(m_latticeLayers.Count - 1);
        }
    }

    /// <summary>清除容器中所有的格子內容物</summary>
    public void ClearLayer()
    {
        m_latticeLayers.Clear();
    }

    #endregion

    /// <summary>
    /// Null check used as the opening guard of many LatticeExtend queries.
    /// </summary>
    public static bool IsNull(Lattice thisLattice)
    {
        if (thisLattice == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exact inverse of IsHaveItemLattice: true for a null lattice or one with zero layers. A
    /// lattice whose layers all hold null objects still counts as non-empty.
    /// </summary>
    public static bool IsNullItem(Lattice thisLattice)
    {
        if (thisLattice == null)
        {
            return true;
        }

        if (thisLattice.layerCount <= 0)
        {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 格子內容物層
    /// </summary>
    [System.Serializable]
    public class LatticeLayer
    {
        /// <summary>被放置在格子【層】中的GameItem</summary>
        [HideInInspector]
        [SerializeField]
        private GameObject m_layerObject;

        /// <summary>檢查【層】顯示是否前端顯示</summary>
        [HideInInspector]
        [SerializeField]
        private bool m_isVisible = true;

        /// <summary>當場格子有啟用道具生成時的生成資訊</summary>
        [HideInInspector]
        [SerializeField]
        private ItemSpawnInfo m_itemSpawnInfo = new ItemSpawnInfo();

        #region 自定義方法
        #region 取回或設定相關
        /// <summary> 取回格子【層】(存放道具GameItem物件的格子)</summary>
        public GameObject layerObject { get { return m_layerObject; } set { m_layerObject = value; } }
        /// <summary> 取回格子【層】顯示是否前端顯示</summary>
        public bool isVisible { get { return m_isVisible; } }
        /// <summary> 取回此格子開啟生成道具時的生成資訊</summary>
        public ItemSpawnInfo itemSpawnInfo { get { return m_itemSpawnInfo; } }
        #endregion
        #endregion
    }
}
