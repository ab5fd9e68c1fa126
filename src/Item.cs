/*
 * Stores one board item's inspector-set data: type, icons, name, size, score, colour, a list of
 * per-level sprites, behaviour flags, sound and effect settings, expand-match entries and three
 * event lists. Almost all of it is read through getters; only the level list can be grown or
 * shrunk here. Texture and sprite lookups fall back from the icon to the first level. The level
 * and expand-item helpers step through their lists and wrap to the start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item:MonoBehaviour
{
	[HideInInspector][SerializeField]
	ItemType m_itemType;//物体种类
	[HideInInspector][SerializeField]
	ItemMagicType m_magicItemType;
	[HideInInspector][SerializeField]
	ItemSprite m_itemIcon=new ItemSprite();//物体的图片
	[HideInInspector][SerializeField]
	ItemSprite m_itemGetIcon=new ItemSprite();//物体的图片
	[HideInInspector][SerializeField]
	Cyvotor_MultiLanguage m_itemName;//物体的名字
	[HideInInspector][SerializeField]
	ItemSpecialPrefab m_specialPrefab;//物体的预制体
	[HideInInspector][SerializeField]
	int m_life=1;//刚生成的生命值
	[HideInInspector][SerializeField]
	int m_score;//死亡时获得的分数
	[HideInInspector][SerializeField]
	int m_depth;//深度(底端到底哪一层)
	[HideInInspector][SerializeField]
	int m_height=128;//高
	[HideInInspector][SerializeField]
	int m_width=128;//宽
	[HideInInspector][SerializeField]
	int m_thick=0;//厚度
	[HideInInspector][SerializeField]
	bool m_isLevelThick=false;
	[HideInInspector][SerializeField]
	bool m_isShowThick=true;
	[HideInInspector][SerializeField]
	Color m_itemColor=Color.white;//物体的颜色
	/// <summary>
	/// One entry per item level; its indices are the ones used by the level getters and by
	/// GetSwtichItemLevel.
	/// </summary>
	[HideInInspector][SerializeField]
	List<ItemLevelData> m_itemLevelData=new List<ItemLevelData>();

	[HideInInspector][SerializeField]
	ItemBooleanSetting m_itemBoolean=new ItemBooleanSetting();
	[HideInInspector][SerializeField]
	ItemExpandMatch m_expandMatch =new ItemExpandMatch();
	[HideInInspector][SerializeField]
	ItemSoundSetting m_soundSetting=new ItemSoundSetting();
	[HideInInspector][SerializeField]
	ItemEffectSetting m_effectSetting=new ItemEffectSetting();

	[HideInInspector][SerializeField]
	List<ItemEvent> m_roundEvents=new List<ItemEvent>();//回合结束后出发列表
	[HideInInspector][SerializeField]
	List<ItemEvent> m_playerDeathEvents=new List<ItemEvent>();//玩家死亡触发
	[HideInInspector][SerializeField]
	List<ItemEvent> m_selfDeathEvents=new List<ItemEvent>();//死亡触发
	
	public ItemSprite itemIcon
	{
		get{return m_itemIcon;}
	}

	public ItemSprite itemGetIcon
	{
		get{return m_itemGetIcon;}
	}

	public ItemType itemType
	{
		get{return m_itemType;}
	}

	public ItemMagicType magicItemType
	{
		get{return m_magicItemType;}
	}
	
	public string itemName
	{
		get{return m_itemName.ToString();}
	}
	
	public ItemSpecialPrefab specialPrefab
	{
		get{return m_specialPrefab;}
	}
	
	public int life
	{
		get{return m_life;}
	}
	
	public int score
	{
		get{return m_score;}
	}
	
	public int depth
	{
		get{return m_depth;}
	}
	
	public int height
	{
		get{return m_height;}
	}

	public int width
	{
		get{return m_width;}
	}

	public int thick
	{
		get{return m_thick;}
	}

	public bool isLevelThick
	{
		get{return m_isLevelThick;}
	}

	public bool isShowThick
	{
		get{return m_isShowThick;}
	}

	public Color itemColor
	{
		get{return m_itemColor;}
	}
	
	public ItemBooleanSetting itemBoolean
	{
		get{return m_itemBoolean;}
	}

	public bool haveExpandMatch
	{
		get{return m_expandMatch.isTrue();}
	}

	public ItemExpandMatch getExpandMatch
	{
		get{return m_expandMatch;}
	}

	public int expandMatchCount
	{
		get{return m_expandMatch.expandMatchCount;}
	}

	public ItemSoundSetting soundSetting
	{
		get{return m_soundSetting;}
	}
	
	public ItemEffectSetting effectSetting
	{
		get{return m_effectSetting;}
	}


	public int roundEventCount
	{
		get{return m_roundEvents.Count;}
	}

	public int playerDeathEventCount
	{
		get{return m_playerDeathEvents.Count;}
	}

	public int selfDeathEventCount
	{
		get{return m_selfDeathEvents.Count;}
	}

	public int itemLevelCount
	{
		get{return m_itemLevelData.Count;}
	}

	public Texture2D GetFirstItemLevelTexture()
	{
		if(itemLevelCount>0)
		{
			return m_itemLevelData[0].texture;
		}
		return null;
	}

	/// <summary>
	/// An index at or past the level count gives null, as in the level sprite and level data
	/// getters below.
	/// </summary>
	public Texture2D GetItemLevelTexture(int inex)
	{
		if(inex<itemLevelCount)
		{
			return m_itemLevelData[inex].texture;
		}
		
		return null;
	}

	/// <summary>
	/// Uses the icon when it has a sprite; otherwise the first level's texture, or null if there
	/// are no levels.
	/// </summary>
	public Texture2D GetUIShowTexture()
	{
		if(itemIcon.sprite!=null)
		{
			return itemIcon.texture;
		}
		
		return GetFirstItemLevelTexture();
	}

	/// <summary>
	/// Returns the icon of the first expand entry whose item equals currentExpandItem and that has
	/// an icon. If no entry matches, it returns the texture of the given level.
	/// </summary>
	public Texture2D GetExpandTexture(Item currentExpandItem,int itemLevelIndex)
	{
		if(expandMatchCount>0)
		{
			for(int i=0;i<expandMatchCount;i++)
			{
				ItemExpandMatch.ExpandMatch expendMatch=GetExpandMatch(i);
				if(expendMatch.expandItem==currentExpandItem && expendMatch.expandIcon!=null)
				{
					return expendMatch.expandIcon.texture;
				}
			}
		}
		
		return GetItemLevelTexture(itemLevelIndex);
	}

	public ItemSprite GetFirstItemLevelSprite()
	{
		if(itemLevelCount>0)
		{
			return m_itemLevelData[0];
		}
		
		return null;
	}

	public ItemSprite GetItemLevelSprite(int inex)
	{
		if(inex<itemLevelCount)
		{
			return m_itemLevelData[inex];
		}

		return null;
	}
	
	public ItemSprite GetUIShowSprite()
	{
		if(itemIcon.sprite!=null)
		{
			return itemIcon;
		}
		
		return GetFirstItemLevelSprite();
	}
	
	public ItemLevelData GetItemLevelData(int inex)
	{
		if(inex<itemLevelCount)
		{
			return m_itemLevelData[inex];
		}
		
		return null;
	}
	
	public void AddItemLevel()
	{
		m_itemLevelData.Add(new ItemLevelData());
	}
	
	/// <summary>
	/// Does nothing on an empty list.
	/// </summary>
	public void RemoveLastItemLevel()
	{
		if(itemLevelCount>0)
		{
			m_itemLevelData.RemoveAt(itemLevelCount-1);
		}
	}

	
	/// <summary>
	/// These three getters return null for an index at or past their list's count.
	/// </summary>
	public ItemEvent GetRoundEvent(int index)
	{
		return index<m_roundEvents.Count?m_roundEvents[index]:null;
	}
	
	public ItemEvent GetPlayerDeathEvent(int index)
	{
		return index<playerDeathEventCount?m_playerDeathEvents[index]:null;
	}

	public ItemEvent GetSelfDeathEvent(int index)
	{
		return index<selfDeathEventCount?m_selfDeathEvents[index]:null;
	}

	public ItemExpandMatch.ExpandMatch GetExpandMatch(int index)
	{
		if(index<expandMatchCount)
		{
			return m_expandMatch.expandMatchs[index];
		}
		return null;
	}
	
	public bool ContainExpandMatchItem(Item thisItem)
	{
		return getExpandMatch.Contains(thisItem);
	}

	/// <summary>
	/// Gives the level after curLevel and wraps to 0: with three levels, 1 gives 2 and 2 gives 0. A
	/// null item or an item with no levels gives 0.
	/// </summary>
	public static int GetSwtichItemLevel(Item thisItem,int curLevel)
	{
		int nextLevel=0;
		if(thisItem==null)
		{
			return 0;
		}
		
		if(curLevel<thisItem.itemLevelCount-1)
		{
			nextLevel=curLevel+1;
		}else
		{
			nextLevel=0;
		}

		return nextLevel;
	}

	/// <summary>
	/// Steps through the expand entries. A null current item gives the first entry's item, a match
	/// gives the next entry's item, and the last entry wraps to the first. With entries A, B, C,
	/// passing C returns A. An item not in the list, or an empty list, gives null.
	/// </summary>
	public Item GetNextExpandItem(Item currentExpandItem)
	{
		if(currentExpandItem==null)
		{
			if(expandMatchCount>0)
			{
				return GetExpandMatch(0).expandItem;
			}
		}
		
		for(int i=0;i<expandMatchCount;i++)
		{
			Item item=GetExpandMatch(i).expandItem;
			if(item==currentExpandItem)
			{
				if(i<expandMatchCount-1)
				{
					return GetExpandMatch(i+1).expandItem;
				}else
				{
					return GetExpandMatch(0).expandItem;
				}
			}
		}
		
		return null;
	}
}
