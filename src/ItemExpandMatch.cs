/*
 * Holds an item's expand-match list, in which each entry pairs an Item with an optional icon. It
 * also keeps an expand type, a current item and two flags on top of BooleanBase. Item reads it for
 * expand textures and cycling, Contains checks membership by item, and Copy rebuilds the list from
 * another instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemExpandMatch:BooleanBase
{
	[HideInInspector][SerializeField]
	ItemExpandMatchType m_expandType;
	[HideInInspector][SerializeField]
	List<ExpandMatch> m_expandMatchs=new List<ExpandMatch>();
	/// <summary>
	/// Set only through SetCurrentExpandItem; Copy leaves it untouched.
	/// </summary>
	[HideInInspector][SerializeField]
	Item m_curExpandItem;
	[HideInInspector][SerializeField]
	bool m_copyColor=false;
	[HideInInspector][SerializeField]
	bool m_replaceIcon=false;

	#region
	public ItemExpandMatchType expandType
	{
		get{return m_expandType;}
	}

	public int expandMatchCount
	{
		get{return m_expandMatchs.Count;}
	}
	
	public List<ExpandMatch> expandMatchs
	{
		get{return m_expandMatchs;}
	}
	
	public Item curExpandItem
	{
		get{return m_curExpandItem;}
	}
	
	public bool copyColor
	{
		get{return m_copyColor;}
	}

	public bool replaceIcon
	{
		get{return m_replaceIcon;}
	}
	#endregion

	public void SetCurrentExpandItem(Item curItem)
	{
		m_curExpandItem=curItem;
	}
	
	/// <summary>
	/// Compares items with ==, so a null argument matches any entry that has no item.
	/// </summary>
	public bool Contains(Item item)
	{
		for(int i=0;i<expandMatchs.Count;i++)
		{
			if(expandMatchs[i].expandItem==item)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Replaces the list with new entries made from the source's.
	/// </summary>
	public void Copy(ItemExpandMatch copyExpandMatch)
	{
		// The list is cleared before the source is read, so copying an instance onto itself
		// empties it. Each new entry shares the source's item and icon objects.
		m_expandMatchs.Clear();
		m_booleanValue=copyExpandMatch.m_booleanValue;
		m_expandType=copyExpandMatch.expandType;

		if(copyExpandMatch.expandMatchCount>0)
		{
			for(int i=0;i<copyExpandMatch.expandMatchCount;i++)
			{
				m_expandMatchs.Add(new ExpandMatch(copyExpandMatch.expandMatchs[i].expandItem,copyExpandMatch.expandMatchs[i].expandIcon));
			}
		}
		
		m_copyColor=copyExpandMatch.copyColor;
		m_replaceIcon=copyExpandMatch.replaceIcon;
	}

	[System.Serializable]
	public class ExpandMatch
	{
		/// <summary>
		/// The attribute lets data serialized under the name m_expandItems load into this field.
		/// </summary>
		[HideInInspector][SerializeField][UnityEngine.Serialization.FormerlySerializedAsAttribute("m_expandItems")]
		Item m_expandItem;
		[HideInInspector][SerializeField]
		ItemSprite m_expandIcon;

		public ExpandMatch()
		{
		}

		public ExpandMatch(Item setItem,ItemSprite setTexture)
		{
			m_expandItem=setItem;
			m_expandIcon=setTexture;
		}
		
		public Item expandItem
		{
			get{return m_expandItem;}
		}
		
		public ItemSprite expandIcon
		{
			get{return m_expandIcon;}
		}
	}
}
