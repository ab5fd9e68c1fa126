/*
 * Groups an item's behaviour switches, each held as an ItemBoolean or a related type behind a
 * read-only getter. Every field is created inline, so a new setting has an object in every slot.
 * Callers work with the objects the getters return; none can be replaced through this class.
 */
using UnityEngine;

[System.Serializable]
public class ItemBooleanSetting
{
	[HideInInspector][SerializeField]
	ItemBoolean m_isFly=new ItemBoolean();
	/// <summary>
	/// This slot and the round-move slot hold move data types rather than ItemBoolean.
	/// </summary>
	[HideInInspector][SerializeField]
	ItemMoveData m_isPlayerGetMove=new ItemMoveData();
	[HideInInspector][SerializeField]
	ItemMapMoveData m_isRoundMove=new ItemMapMoveData();
	[HideInInspector][SerializeField]
	ItemBoolean m_isFixed =new ItemBoolean ();
	[HideInInspector][SerializeField]
	ItemBoolean m_isCanPop=new ItemBoolean();
	/// <summary>
	/// Carries a pop category that ItemAssignPop.IsPopType checks pop types against.
	/// </summary>
	[HideInInspector][SerializeField]
	ItemAssignPop m_isAssignPop=new ItemAssignPop();

	[HideInInspector][SerializeField]
	ItemBoolean m_isAroundPop=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isMagicPop=new ItemBoolean();


	[HideInInspector][SerializeField]
	ItemBoolean m_isStopPop=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isHitPop=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isDropPop=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isMatch=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isStopMatch=new ItemBoolean();
	/// <summary>
	/// Stored as ItemOutToPop, a type of its own.
	/// </summary>
	[HideInInspector][SerializeField]
	ItemOutToPop m_isOutToPop=new ItemOutToPop();
	[HideInInspector][SerializeField]
	ItemBoolean m_isFull=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isPlayAnimation=new ItemBoolean();
	[HideInInspector][SerializeField]
	ItemBoolean m_isPlayAroundAnim=new ItemBoolean();

	#region
	public ItemMoveData isPlayerGetMove
	{
		get{return m_isPlayerGetMove;}
	}
	
	public ItemBoolean isFly
	{
		get{return m_isFly;}
	}
	
	public ItemMapMoveData isRoundMove
	{
		get{return m_isRoundMove;}
	}
	
	public ItemBoolean isFixed 
	{
		get{return m_isFixed ;}
	}
	
	public ItemBoolean isCanPop
	{
		get{return m_isCanPop;}
	}
	public ItemAssignPop isAssignPop
	{
		get{return m_isAssignPop;}
	}

	public ItemBoolean isAroundPop
	{
		get{return m_isAroundPop;}
	}

	public ItemBoolean isMagicPop
	{
		get{return m_isMagicPop;}
	}

	public ItemBoolean isStopPop
	{
		get{return m_isStopPop;}
	}
	
	public ItemBoolean isHitPop
	{
		get{return m_isHitPop;}
	}
	
	public ItemBoolean isDropPop
	{
		get{return m_isDropPop;}
	}
	
	public ItemBoolean isMatch
	{
		get{return m_isMatch;}
	}
	
	public ItemBoolean isStopMatch
	{
		get{return m_isStopMatch;}
	}
	
	public ItemOutToPop isOutToPop
	{
		get{return m_isOutToPop;}
	}
	
	public ItemBoolean isFull
	{
		get{return m_isFull;}
	}
	

	public ItemBoolean isPlayAnimation
	{
		get{return m_isPlayAnimation;}
	}

	public ItemBoolean isPlayAroundAnim
	{
		get{return m_isPlayAroundAnim;}
	}
	#endregion
}
