/*
 * Searches one serialized item list in stored order, skipping null entries: GetItemList copies the
 * items of a type into a new list, GetRandomItem picks from that list, and GetItem returns the
 * first MagicItem of the given magic type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道具管理器（"ItemManger"预制体上），存放游戏中所有的道具数据
/// </summary>
public class ItemManager : MonoBehaviour {

	[HideInInspector][SerializeField]private List<Item> m_items = new List<Item>();		// 所有道具

	/// <summary>
	/// 获得某种类型的所有道具（按列表顺序，没有时为空列表）
	/// </summary>
	public List<Item> GetItemList( ItemType itemType ) {
		List<Item> result = new List<Item>();
		for ( int i = 0; i < m_items.Count; i++ ) {
			if ( m_items[i] != null && m_items[i].itemType == itemType ) {
				result.Add( m_items[i] );
			}
		}
		return result;
	}

	/// <summary>
	/// 获得某种魔法道具（只找MagicItem类型的道具），没有时返回null
	/// </summary>
	public Item GetItem( ItemMagicType magicType ) {
		for ( int i = 0; i < m_items.Count; i++ ) {
			Item item = m_items[i];
			if ( item != null && item.itemType == ItemType.MagicItem && item.magicItemType == magicType ) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// 随机获得某种类型的一个道具，没有时返回null
	/// </summary>
	public Item GetRandomItem( ItemType itemType ) {
		List<Item> itemList = GetItemList( itemType );
		if ( itemList.Count > 0 ) {
			// The int overload of Random.Range excludes its upper end, so each of the Count items
			// is equally likely.
			return itemList[Random.Range( 0, itemList.Count )];
		}
		return null;
	}
}
