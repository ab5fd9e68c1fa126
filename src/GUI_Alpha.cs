/*
 * Sets the alpha of every Graphic on an object and its children, inactive ones included, keeping
 * each color's RGB; the alpha property clamps to 0–1 first, while the static SetAlpha passes the
 * value as it is.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物体整体的透明度：设置到自己和子物体上所有的Graphic
/// </summary>
public class GUI_Alpha : MonoBehaviour {

	[SerializeField]private float m_alpha = 1f;

	public float alpha {
		get { return m_alpha; }
		set {
			m_alpha = Mathf.Clamp01( value );
			SetAlpha( this, m_alpha );
		}
	}

	/// <summary>
	/// 设置owner物体及其子物体上所有Graphic的透明度
	/// </summary>
	public static void SetAlpha( Component owner, float alpha ) {
		Graphic[] graphics = owner.GetComponentsInChildren<Graphic>( true );
		for ( int i = 0; i < graphics.Length; i++ ) {
			Color color = graphics[i].color;
			color.a = alpha;
			graphics[i].color = color;
		}
	}
}
