/*
 * Holds one group's levels in order together with its use and open flags, all serialized but
 * hidden from the default inspector and exposed read-only; GetLevel returns null for any index
 * outside 0 to levelCount − 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡组：按顺序存放一组关卡（关卡地图上的一段）
/// </summary>
[System.Serializable]
public class GameLevelGroup {

	[HideInInspector][SerializeField]private bool				m_useGroup = true;						// 是否使用该组（不使用的组不出现在地图上）
	[HideInInspector][SerializeField]private bool				m_isOpen = true;						// 该组是否开放（第一组之后没开放的组在地图上隐藏）
	[HideInInspector][SerializeField]private List<GameLevel>	m_levels = new List<GameLevel>();		// 组内的关卡

	public bool		useGroup { get { return m_useGroup; } }
	public bool		isOpen { get { return m_isOpen; } }
	public int		levelCount { get { return m_levels.Count; } }		// 关卡数量

	/// <summary>
	/// 获得组中的第几个关卡，索引超出时返回null
	/// </summary>
	public GameLevel GetLevel( int index ) {
		if ( index >= 0 && index < m_levels.Count ) {
			return m_levels[index];
		}
		return null;
	}
}
