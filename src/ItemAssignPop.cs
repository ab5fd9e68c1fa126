/*
 * Extends ItemBoolean with an assigned pop category and tests whether a concrete pop type falls
 * within it.
 */
using UnityEngine;

[System.Serializable]
public class ItemAssignPop : ItemBoolean
{
	//状态
	[HideInInspector][SerializeField]
	ItemAssignPopType m_popType=ItemAssignPopType.StandardPop;

	#region	
	
	public ItemAssignPopType popType
	{
		get{return m_popType;}
	}

	/// <summary>
	/// MagicPop accepts horizontal, arrow, bomb and colour pops, and VerticalPop matches ArrowPop.
	/// Each other category matches only its same-named type. Every other pairing returns false.
	/// </summary>
	public bool IsPopType(ItemPopType itemPopType)
	{
		switch(m_popType)
		{
		case ItemAssignPopType.StandardPop:
			if(itemPopType== ItemPopType.StandardPop)
			{
				return true;
			}
			break;
		case ItemAssignPopType.MagicPop:
			if(itemPopType== ItemPopType.HorizontalPop 
				|| itemPopType== ItemPopType.ArrowPop
				|| itemPopType== ItemPopType.Bomb
				|| itemPopType== ItemPopType.ColorPop
				 )
			{
				return true;
			}
			break;
		case ItemAssignPopType.HorizontalPop:
			if(itemPopType== ItemPopType.HorizontalPop)
			{
				return true;
			}
			break;
		case ItemAssignPopType.VerticalPop:
			if(itemPopType== ItemPopType.ArrowPop)
			{
				return true;
			}
			break;
		case ItemAssignPopType.BombPop:
			if(itemPopType== ItemPopType.Bomb)
			{
				return true;
			}
			break;
		case ItemAssignPopType.ColorPop:
			if(itemPopType== ItemPopType.ColorPop)
			{
				return true;
			}
			break;
		}

		return false;
	}
	#endregion
}
