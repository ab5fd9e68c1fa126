/*
 * Holds the serialized, inspector-hidden list of level groups and returns one by index, or null
 * outside 0 to groupCount − 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡管理器（"GameLevelManager"预制体上）。它的名字是存储星数和解锁数据的键的一部分。
/// </summary>
public class GameLevelManager : MonoBehaviour {

	[HideInInspector][SerializeField]private List<GameLevelGroup> m_groups = new List<GameLevelGroup>();	// 所有关卡组

	public int groupCount { get { return m_groups.Count; } }		// 组的数量

	/// <summary>
	/// 获得某个关卡组，索引超出时返回null
	/// </summary>
	public GameLevelGroup GetGroup( int index ) {
		if ( index >= 0 && index < m_groups.Count ) {
			return m_groups[index];
		}
		return null;
	}
}
