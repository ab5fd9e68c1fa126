/*
 * Holds an item's four effect references, for click, pop, spawn and highlight, behind read-only
 * getters.
 */
using UnityEngine;

[System.Serializable]
public class ItemEffectSetting
{
	[HideInInspector][SerializeField]
	ItemEffect m_clickEffect;
	[HideInInspector][SerializeField]
	ItemEffect m_popEffect;
	[HideInInspector][SerializeField]
	ItemEffect m_spawnEffect;
	[HideInInspector][SerializeField]
	ItemEffect m_highlightEffect;

	#region
	public ItemEffect clickEffect
	{
		get{return m_clickEffect;}
	}
	
	public ItemEffect popEffect
	{
		get{return m_popEffect;}
	}

	public ItemEffect spawnEffect
	{
		get{return m_spawnEffect;}
	}

	public ItemEffect highlightEffect
	{
		get{return m_highlightEffect;}
	}
	#endregion
}
