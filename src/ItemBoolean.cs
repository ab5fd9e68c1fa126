/*
 * A serializable flag record that adds a type and a constant with a minimum and maximum to the
 * BooleanBase state; all of these are read-only through getters.
 */
using UnityEngine;

[System.Serializable]
public class ItemBoolean : BooleanBase
{
	//状态
	[HideInInspector][SerializeField]
	protected ItemBooleanType m_type;
	[HideInInspector][SerializeField]
	protected float m_const;
	[HideInInspector][SerializeField]
	protected float m_minConst;
	[HideInInspector][SerializeField]
	protected float m_maxConst;
	#region	
	
	public ItemBooleanType type
	{
		get{return m_type;}
	}
	
	public float constValue
	{
		get{return m_const;}
	}

	public float minConst
	{
		get{return m_minConst;}
	}
	
	public float maxConst
	{
		get{return m_maxConst;}
	}
	#endregion	
}
