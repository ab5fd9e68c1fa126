/*
 * Fills a value box's two texts and hooks its "+" button, skipping any reference left unassigned;
 * AddButtonListener adds to earlier listeners rather than replacing them and passes the button's
 * GameObject to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 顶栏的数值框：一个文字、图标上的小文字和旁边的"+"按钮
/// </summary>
public class GUI_TextBox : MonoBehaviour {

	[SerializeField]private Text	m_text;			// 主文字
	[SerializeField]private Text	m_iconText;		// 图标上的文字（如生命数）
	[SerializeField]private Button	m_button;		// "+"按钮

	/// <summary>
	/// 给"+"按钮添加点击事件，回调带上按钮的GameObject
	/// </summary>
	public void AddButtonListener( UnityAction<GameObject> onClick ) {
		if ( m_button != null && onClick != null ) {
			GameObject buttonObject = m_button.gameObject;
			m_button.onClick.AddListener( () => onClick( buttonObject ) );
		}
	}

	public void SetText( string text ) {
		if ( m_text != null ) {
			m_text.text = text;
		}
	}

	/// <summary>
	/// 设置主文字和图标上的文字
	/// </summary>
	public void SetText( string text, string iconText ) {
		SetText( text );
		if ( m_iconText != null ) {
			m_iconText.text = iconText;
		}
	}
}
