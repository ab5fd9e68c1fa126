using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 灰色显示：把物体及其子物体上所有的Graphic变成灰色，取消时还原原来的颜色。
/// 同一个Graphic可能同时被父物体和按钮设灰，原色只记一次，等所有设灰的组件都取消后才还原。
/// </summary>
public class GUI_Materials : MonoBehaviour {

	// 被设灰的Graphic：原来的颜色和设灰它的组件
	private class GrayData {
		public Color color;
		public List<Component> owners = new List<Component>();
	}

	private static Dictionary<Graphic, GrayData> m_grayDatas = new Dictionary<Graphic, GrayData>();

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
		Graphic[] graphics = owner.GetComponentsInChildren<Graphic>( true );
		for ( int i = 0; i < graphics.Length; i++ ) {
			Graphic graphic = graphics[i];
			GrayData data;
			bool haveData = m_grayDatas.TryGetValue( graphic, out data );
			if ( isGray ) {
				if ( !haveData ) {
					data = new GrayData();
					data.color = graphic.color;
					m_grayDatas[graphic] = data;
					graphic.color = GetGrayColor( graphic.color );
				}
				if ( !data.owners.Contains( owner ) ) {
					data.owners.Add( owner );
				}
			} else if ( haveData ) {
				data.owners.Remove( owner );
				if ( data.owners.Count == 0 ) {
					graphic.color = data.color;
					m_grayDatas.Remove( graphic );
				}
			}
		}
	}

	// 去色并变暗一半，白色变成Color.gray，透明度不变
	private static Color GetGrayColor( Color color ) {
		float gray = ( color.r * 0.299f + color.g * 0.587f + color.b * 0.114f ) * 0.5f;
		return new Color( gray, gray, gray, color.a );
	}
}
