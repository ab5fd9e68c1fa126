/*
 * Describes one action tied to an item: the item, the kind of operation, a stop type, the item
 * level, a count and whether to clear the lattice. ChangeLevel and GetItemLevelSprite resolve the
 * level against the item's level list. NewEvent and Copy make copies, and both are virtual so
 * subclasses can extend them.
 */
using UnityEngine;

[System.Serializable]
public class ItemEvent
{
	[HideInInspector][SerializeField]
	protected Item m_eventItem;//事件物体/激活道具
	[HideInInspector][SerializeField]
	protected ItemEventType m_eventType;//操作类型--生成、消除等
	[HideInInspector][SerializeField]
	protected ItemStopEventType m_stopType;//触发停滞时间的类型
	[HideInInspector][SerializeField]
	protected int m_itemLevel;//物体等级
	[HideInInspector][SerializeField]
	protected int m_count;//生成数量
	[HideInInspector][SerializeField]
	protected bool m_clearLattice;//清除格子

	#region
	
	public Item item
	{
		get{return m_eventItem;}
	}
	
	public ItemEventType eventType
	{
		get{return m_eventType;}
	}

	public ItemStopEventType stopType
	{
		get{return m_stopType;}
	}
	
	public int itemLevel
	{
		get{return m_itemLevel;}
	}

	public int count
	{
		get{return m_count;}
	}

	public bool clearLattice
	{
		get{return m_clearLattice;}
	}

	#endregion

	#region
	/// <summary>
	/// Steps to the next level and wraps to 0 after the last, as Item.GetSwtichItemLevel does; a
	/// null item leaves the level unchanged.
	/// </summary>
	public virtual void ChangeLevel()
	{
		if(item==null)
		{
			return ;
		}
		
		if(itemLevel<item.itemLevelCount-1)
		{
			m_itemLevel++;
		}else
		{
			m_itemLevel=0;
		}
	}
	#endregion

	public virtual Sprite GetItemLevelSprite()
	{
		if(item==null)
		{
			return null;
		}
		
		// A level at or past the item's level count gives null.
		if(itemLevel<item.itemLevelCount)
		{
			ItemSprite itemSprite=item.GetItemLevelSprite(itemLevel);
			return itemSprite==null?null:itemSprite.sprite;
		}
		
		return null;
	}

	#region
	public virtual ItemEvent NewEvent()
	{
		ItemEvent copyEvent=new ItemEvent();
		
		copyEvent.Copy(this);
		return copyEvent;
	}

	/// <summary>
	/// The item reference is shared with the source, not duplicated.
	/// </summary>
	public virtual void Copy(ItemEvent copyData)
	{
		m_eventType=copyData.eventType;
		m_stopType=copyData.stopType;
		m_eventItem=copyData.item;
		m_itemLevel=copyData.itemLevel;
		m_count=copyData.count;
		m_clearLattice=copyData.clearLattice;
	}
	#endregion
}
