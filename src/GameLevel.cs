/*
 * Holds one level's editor-set data as a Unity component: the lattice grid, limits, targets, star
 * scores, rewards and boosters. It also reads and writes the player's progress for that level
 * through PlayerPrefs. Grid queries are forwarded to the LatticeMatrix the level owns, and the
 * standard items on the board are collected on first access and then cached. Progress keys are
 * built from the level manager's object name, so LoadData, SetStar and Unlock need m_levelManager
 * bound first. NextLevel walks the manager's groups to find the level that follows, and
 * UnlockNextLevel unlocks it. GameLevelHideMap is a separate serializable settings block with its
 * own Copy method.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour {
    
	[HideInInspector][SerializeField]private bool					m_isLivesPlay = true;					// 该关卡是否会扣生命（通过该参数来判断是否是教程关）
	[HideInInspector][SerializeField]private bool					m_unlock;								// 该关卡是否被解锁（正式版用存储解锁数据）
	/// <summary>
	/// The two temporary unlock flags are picked by Application.isEditor, so play in the editor and
	/// play in a build never share this state; only m_unlock overrides both.
	/// </summary>
	[HideInInspector][SerializeField]private bool					m_isUnlockInRun = false;				// 解锁运行   用来临时显示运行编辑器玩的显示效果
	[HideInInspector][SerializeField]private bool					m_isUnlockInEditor = false;				// 解锁编辑器 用来临时显示编辑器编辑的显示效果
	[HideInInspector][SerializeField]private GameLevelType			m_levelType;							// 关卡类型
	[HideInInspector][SerializeField]private GameLevelLimitType		m_levelLimit;							// 关卡有限制条件的类型
	[HideInInspector][SerializeField]private GameLevelCompleteType	m_completeType;							// 关卡完成任务的类型
    [HideInInspector][SerializeField]private int                    m_itemTargetTotal;                      // 需要缴获多少内个类型的物品
	[HideInInspector][SerializeField]private int					m_groupID;								// 该关卡所属的组ID
	[HideInInspector][SerializeField]private int					m_levelID;								// 自己ID
	[HideInInspector][SerializeField]private int					m_levelInGroupID;						// 目前处于组中的第几个位置（搜索使用）
	[HideInInspector][SerializeField]private GameLevelManager		m_levelManager;							// 绑定的关卡管理器
	[HideInInspector][SerializeField]private int					m_movesLimit;							// 有步数限制的关卡步数
	[HideInInspector][SerializeField]private int					m_timeLimit;							// 有时间限制的关卡时间
	[HideInInspector][SerializeField]private GameGuide				m_gameGuide;							// 这一关的教程对象
	[HideInInspector][SerializeField]private GroundSetting			m_groundSetting;						// 关卡地面物体的设置
	[HideInInspector][SerializeField]private BonusData[]			m_levelRewards = new BonusData[3];		// 一个关卡的三星奖励
	[HideInInspector][SerializeField]private int[]					m_starScores = new int[3];				// 三星对应的分数
	[HideInInspector][SerializeField]private LatticeMatrix			m_lattices = new LatticeMatrix();		// 自己的晶格矩阵类
	/// <summary>
	/// Unlike the fields above, this one is not serialized, so it holds 0 until GetStar reads the
	/// saved value.
	/// </summary>
	[HideInInspector]private int m_starCount;															// 这个关卡得到了几颗星
	private List<Item> m_mapStandardItems = new List<Item>();											// 本关卡中所有的StandardItem
    /// <summary>
    /// Set once the board has been scanned; after that mapStandardItems returns the cached list
    /// without rescanning.
    /// </summary>
    private bool isSetMapStandardItems = false;                                                         // 是否设置过m_mapStandardItems
	[HideInInspector][SerializeField]private GameBooster[]			m_gameBoosters = new GameBooster[4];	// 所有游戏道具
	[HideInInspector][SerializeField]private List<GameLevelTarget>	m_levelTargets = new List<GameLevelTarget>();						// 每关的目标数据

	//--- 各项属性
	public bool						isLivesPlay {get { return m_isLivesPlay; }}
	// 是否解锁
	public bool isUnlock {
		// A serialized m_unlock of true always wins; otherwise the flag matching the current
		// environment decides, so one level can show as unlocked in the editor and locked in a
		// build.
		get {
			if ( m_unlock ) {
				return true;
			}
			if ( Application.isEditor ) {
				return m_isUnlockInEditor;
			} else {
				return m_isUnlockInRun;
			}
		}
		// The setter never changes m_unlock, so setting false on a level whose m_unlock is true
		// leaves it reported as unlocked.
		set {
			if ( Application.isEditor ) {
				m_isUnlockInEditor = value;
			} else {
				m_isUnlockInRun = value;
			}
		}
	}
	public GameLevelType			levelType { get { return m_levelType; } }										// 关卡类型
	public GameLevelLimitType		levelLimit { get { return m_levelLimit; } }										// 关卡限制类型
	public GameLevelCompleteType	completeType { get { return m_completeType; } }									// 关卡目标类型
    public int                      itemTargetTotal { get { return m_itemTargetTotal; } }                           // 需要缴获多少内个类型的物品 物品通缉类型专用
	public int						myGroupID { get { return m_groupID; } }											// 该关卡所属的组ID
	public int						levelID { get { return m_levelID; } }											// 自己ID
	public int						levelInGroupID { get { return m_levelInGroupID; } }								// 目前处于组中的第几个位置
	public GameLevelManager			levelManager { get { return m_levelManager; } }									// 绑定的关卡管理器
	public int						movesLimit { get { return m_movesLimit; } }										// 步数关限制
	public int						timeLimit { get { return m_timeLimit; } }										// 时间关限制
	public GameGuide				gameGuide { get { return m_gameGuide; } }										// 这一关的教程对象
	public GroundSetting			groundSetting { get { return m_groundSetting; } }								// 地面配置
	public int						starCount { get { return m_starCount; } }										// 多少个星星
	
	// 获得该关卡所有配置信息
	public LatticeMatrix			getLattices { get { return m_lattices; } }	
	public int						latticeCount { get { return  m_lattices.latticeCount; } }						// 晶格的总数
	public int						xCount { get { return  m_lattices.xCount; } }									// x方向上晶格的数量
	public int						yCount { get { return  m_lattices.yCount; } }									// y方向上晶格的数量
    
	// 获取本关卡所有StandardItem
	public List<Item> mapStandardItems{
		get {
			// 有的话则返回就好，因为所有物件的摆布不会改变，但是个数可能会变
			if ( !isSetMapStandardItems ) {
				// Visits every cell and every layer, keeping only Item components of type
				// Standard; Contains stops an item found in more than one layer or cell from being
				// added twice. Callers get this same list object, not a copy.
				for ( int x = 0; x < xCount; x++ ) {
					for ( int y = 0; y < yCount; y++ ) {
						Lattice hitLattice = GetLattice(x, y) ;
						if ( !Lattice.IsNull(hitLattice) ) {
							for ( int l = 0; l < hitLattice.layerCount; l++ ) {
								Lattice.LatticeLayer layer = hitLattice.GetLayer(l);
								Item newItem = layer.layerObject == null ? null : layer.layerObject.GetComponent<Item>();
								if ( newItem != null && !m_mapStandardItems.Contains( newItem ) && newItem.itemType == ItemType.Standard ) {
									m_mapStandardItems.Add( newItem );	
								}
							}
						}
					}
				}
                isSetMapStandardItems = true;
			}
			return m_mapStandardItems;
		}
	}
	// 获得本关卡上随机一个StandardItem
	public Item randomMapStandardItem {
		get {
			if ( mapStandardItems.Count > 0 ) {
				// The integer overload of Random.Range excludes its upper bound, so with 5 items
				// the index is 0 to 4.
				return mapStandardItems[Random.Range(0, mapStandardItems.Count)];
			}
			return null;
		}
	}

	// 目标数量
	public int          levelTargetCount { get { return m_levelTargets.Count; } }
    
	/// <summary>
	/// 创建晶格
	/// </summary>
	public void CreateLattices( int xLatticeCount, int yLatticeCount ) {
		m_lattices.CreateLattices ( xLatticeCount, yLatticeCount);
	}
	/// <summary>
	/// 添加一排晶格
	/// </summary>
	public void AddXLattices () {
		m_lattices.AddXLattices();
	}
	/// <summary>
	/// 添加一列晶格
	/// </summary>
	public void AddYLattices () {
		m_lattices.AddYLattices();
	}
	/// <summary>
	/// 移除一排
	/// </summary>
	public void RemoveXLattices () {
		m_lattices.RemoveXLattices();
	}
	/// <summary>
	/// 移除一列
	/// </summary>
	public void RemoveYLattices () {
		m_lattices.RemoveYLattices();
	}
	/// <summary>
	/// 获得某个晶格
	/// </summary>
	public Lattice GetLattice( int xPos, int yPos ) {
		return m_lattices.GetLattice(xPos, yPos);
	}
	/// <summary>
	/// 获得某个晶格周边的晶格
	/// </summary>
	public List<Lattice> GetAroundLattices( int xPos, int yPos ) {
		return m_lattices.GetAroundLattices(xPos, yPos);
	}
	public List<Lattice> GetAroundLattices( int xPos, int yPos, int range, bool containsSelf ) {
		return m_lattices.GetAroundLattices(xPos, yPos, range, containsSelf);
	}
	/// <summary>
	/// 获得某个晶格某一方位直线上的晶格
	/// </summary>
	public List<Lattice> GetDirctionLattices( int xPos, int yPos, LatticeMatrixDirection dirction ) {
		return m_lattices.GetDirctionLattices(xPos, yPos, dirction);
	}

	/// <summary>
	/// 获得某关卡中的目标数据类
	/// </summary>
	public GameLevelTarget GetLevelTarget( int inex ) {
		// An index at or past the end returns null instead of throwing.
		if ( inex < levelTargetCount ) {
			return m_levelTargets[inex];
		}
		return null;
	}

	//--- 使用游戏配置数据的方法

	/// <summary>
	/// 获得一个关卡的三星奖励
	/// </summary>
	public BonusData GetReward( int inex ) {
		// Both bounds are checked; with the default three slots, only 0, 1 and 2 return a reward.
		if ( inex < m_levelRewards.Length && inex >= 0 ) {
			return m_levelRewards[inex];
		}
		return null;
	}

	// 三星评定
	public int starScoreCount { get { if ( m_starScores.Length > 0 ) { return m_starScores.Length; } return 0; } }
	public int GetStarScore( int index ) {
		// The valid range is fixed at 0 to 2 rather than taken from m_starScores.Length; any other
		// index gives a score of 0.
		if ( index >= 0 && index < 3 ) {
			return m_starScores[index];
		}
		return 0;
	}
	
	//--- 存储信息：星数和解锁
	// 读取存储信息
	public void LoadData() {
		// Both reads build their keys from levelManager.name, so the manager must be assigned
		// before this runs.
		GetStar ();
		GetUnlock ();
	}
	// 得星
	public int GetStar() {
		// The key uses the position within the group, not levelID. For example, a manager named
		// "Main", group 1 and position 3 give "MainStarCount:GroupID1LevelID3". A missing key
		// reads as 0 stars.
		m_starCount = PlayerPrefs.GetInt ( levelManager.name + "StarCount:GroupID" + myGroupID + "LevelID" + levelInGroupID );	// 每次玩一关之后都要调用次方法（查看是否获得了更多星星）
		return m_starCount;
	}
	// 设置星
	public void SetStar( int starC ) {
		// Stars only ever go up. With 2 stored, SetStar(1) does nothing and SetStar(3) saves 3.
		// The comparison is against the in-memory count, so GetStar should have run first or the
		// check is made against 0.
		if ( starC > m_starCount ) {
			PlayerPrefs.SetInt ( levelManager.name + "StarCount:GroupID" + myGroupID + "LevelID" + levelInGroupID, starC );
			m_starCount = starC;
		}
	}
	// 判断是否解锁
	public bool GetUnlock() {
		// Only the exact string "True", as written by Unlock, counts as unlocked; a missing key
		// leaves the level locked. The result goes through the isUnlock setter, so it lands in the
		// editor or run flag, never in m_unlock.
		if ( PlayerPrefs.GetString ( levelManager.name + "LevelUnlock:GroupID" + myGroupID + "LevelID" + levelInGroupID ) == "True" ) {
			isUnlock = true;
		} else {
			isUnlock = false;
		}
		return isUnlock;
	}
	// 解锁
	public void Unlock() {
		// Saves the same key format and value that GetUnlock tests, then updates the in-memory
		// flag right away so no reload is needed.
		PlayerPrefs.SetString ( levelManager.name + "LevelUnlock:GroupID" + myGroupID + "LevelID" + levelInGroupID, "True" );
		isUnlock = true;
	}
	// 获取下一关
	public GameLevel NextLevel() {
		if ( m_levelManager != null ) {
			// Group IDs are used directly as indices into the manager, both here and in
			// GetGroup(myGroupID + 1) below.
			GameLevelGroup group = m_levelManager.GetGroup( myGroupID );

			// Positions start at zero. In a group of 5, position 3 returns the level at position
			// 4, while position 4 moves on to the first level of the next group.
			int nextLevelID = m_levelInGroupID + 1;
			if ( nextLevelID < group.levelCount ) {						// 没到最后一关
				return group.GetLevel( nextLevelID );
			} else {													// 到最后一关了
				// In the last group, or when the next group is empty, nothing follows and null is
				// returned.
				if ( myGroupID < m_levelManager.groupCount - 1 ) {		// 如果不是最后一组（玩家有下一组）
					group = m_levelManager.GetGroup( myGroupID + 1 );
					if ( group.levelCount > 0 ) {						// 存在下一组的关卡
						return group.GetLevel( 0 );						// 返回下一组的第一关
					}
				}
			}
		}

		return null;
	}
	// 解锁下一关
	public void UnlockNextLevel() {
		// When NextLevel returns null (last level, or no manager), this does nothing.
		GameLevel nextLevel = NextLevel();
		if ( nextLevel != null ) {
			nextLevel.Unlock();
		}
	}


	//--- 使用游戏道具数据的方法
	public int gameBoosterCount { get { return m_gameBoosters.Length; } }
	public GameBooster GetGameBooster( int index ) {
		// Only the upper bound is checked; the default array has 4 slots.
		if ( index < m_gameBoosters.Length ) {
			return m_gameBoosters[index];
		}
		return null;
	}
	public void SetGameBooster( int index, GameBooster setGameBooster ) {
		// A write past the end is dropped without any signal to the caller.
		if ( index < m_gameBoosters.Length ) {
			m_gameBoosters[index] = setGameBooster;
		}
	}

    // 判断某关卡中出现多少个某种item
    public int GetItemCount(Item thisItem)
    {
        // Compares each layer's Item component with thisItem using ==, so the count is how many
        // layer slots across the board hold that Item. One Item in several layers is counted once
        // per layer.
        int thisCount = 0;

        for (int i = 0; i < m_lattices.xCount; i++)
        {
            for (int j = 0; j < m_lattices.yCount; j++)
            {
                Lattice hitLattice = m_lattices.GetLattice(i, j);
                if (!Lattice.IsNull(hitLattice))
                {
                    for (int k = 0; k < hitLattice.layerCount; k++)
                    {
                        Lattice.LatticeLayer layer = hitLattice.GetLayer(k);
                        if (layer.layerObject != null && layer.layerObject.GetComponent<Item>() == thisItem)
                        {
                            thisCount++;
                        }
                    }
                }
            }
        }   
        return thisCount;
    }
}

// 隐藏地图设置类
[System.Serializable]
public class GameLevelHideMap
{
    [HideInInspector][SerializeField]private Item           m_unlockItem;       // 解锁物品
    [HideInInspector][SerializeField]private int            m_unlockCount;      // 解锁所需物品的数量
    [HideInInspector][SerializeField]private bool           m_unlockClearItem = true;   // 获得隐藏的物品  true 清除
    [HideInInspector][SerializeField]private IntVector2     m_startLattice = new IntVector2();  // 起点
    [HideInInspector][SerializeField]private IntVector2     m_endLattice = new IntVector2();    // 终点

    public Item             unlockItem  { get { return m_unlockItem; } }
    public int              unlockCount { get { return m_unlockCount; } }
    public bool             unlockClearItem { get { return m_unlockClearItem; } }
    public IntVector2       startLattice { get { return m_startLattice; } }
    public IntVector2       endLattice { get { return m_endLattice; } }

    /// <summary>
    /// Overwrites all five fields from copyData; the item reference is shared, while the two corner
    /// points are taken through IntVector2.New().
    /// </summary>
    public void Copy(GameLevelHideMap copyData)
    {
        m_unlockItem = copyData.unlockItem;
        m_unlockCount = copyData.unlockCount;
        m_unlockClearItem = copyData.unlockClearItem;

        m_startLattice = copyData.startLattice.New();
        m_endLattice = copyData.endLattice.New();
    }
}
