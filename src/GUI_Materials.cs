/*
 * Records per Graphic, in a static map shared by every caller, which components have grayed it.
 * SetGray adds or removes one owner for every Graphic under it, and the material stays the shared
 * gray one while any owner is left and goes back to null once none is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 灰色显示：把物体及其子物体上所有的Graphic换成灰色材质，取消时换回默认材质。
/// 同一个Graphic可能同时被父物体和按钮设灰，等所有设灰的组件都取消后才还原。
/// </summary>
public class GUI_Materials : MonoBehaviour {

	private static Material m_grayMaterial;
	// 每个Graphic被哪些组件设灰
	private static Dictionary<Graphic, List<Component>> m_grayOwners = new Dictionary<Graphic, List<Component>>();

	public void SetGrayShader() {
		SetGray( this, true );
	}

	public void CancelGrayShader() {
		SetGray( this, false );
	}

	/// <summary>
	/// 设置或取消owner物体下所有Graphic的灰色（重复设置没有影响）
	/// </summary>
	public static void SetGray( Component owner, bool isGray ) {
		if ( m_grayMaterial == null ) {
			m_grayMaterial = new Material( Shader.Find( "UI/Gray" ) );
			m_grayMaterial.name = "Gray";
		}
		Graphic[] graphics = owner.GetComponentsInChildren<Graphic>( true );
		for ( int i = 0; i < graphics.Length; i++ ) {
			List<Component> owners;
			if ( !m_grayOwners.TryGetValue( graphics[i], out owners ) ) {
				owners = m_grayOwners[graphics[i]] = new List<Component>();
			}
			// Removing before adding keeps each owner listed once, so repeated calls never stack.
			owners.Remove( owner );
			if ( isGray ) {
				owners.Add( owner );
			}
			graphics[i].material = owners.Count > 0 ? m_grayMaterial : null;
		}
	}
}
