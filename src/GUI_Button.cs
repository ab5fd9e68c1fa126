/*
 * Works through the Button on the same object, which the lazy button property finds or adds, and
 * gives it one click callback set from code, a child label's text and a gray, unclickable state
 * that is shared with GUI_Materials.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 按钮：通过同一物体上的Button工作，点击时回调带上按钮的GameObject
/// </summary>
[RequireComponent(typeof(Button))]
public class GUI_Button : MonoBehaviour {

	private Button m_button;

	private Button button {
		get {
			if ( m_button == null ) {
				m_button = GetComponent<Button>();
				if ( m_button == null ) {
					m_button = gameObject.AddComponent<Button>();
				}
			}
			return m_button;
		}
	}

	// 按钮的图片（Button没有指定时用自己的Graphic）
	public Graphic targetGraphic {
		get { return button.targetGraphic != null ? button.targetGraphic : GetComponent<Graphic>(); }
	}

	void Awake() {
		m_button = button;
	}

	/// <summary>
	/// 替换按钮的点击事件
	/// </summary>
	public void SetNewListener( UnityAction<GameObject> onClick ) {
		// RemoveAllListeners drops only listeners added in code, not ones set in the inspector, so
		// each call replaces the last callback and null leaves none.
		button.onClick.RemoveAllListeners();
		if ( onClick != null ) {
			button.onClick.AddListener( () => onClick( gameObject ) );
		}
	}

	/// <summary>
	/// 设置按钮上的文字
	/// </summary>
	public void SetText( string text ) {
		Text label = GetComponentInChildren<Text>( true );
		if ( label != null ) {
			label.text = text;
		}
	}

	/// <summary>
	/// 按钮变灰并且不能点击
	/// </summary>
	public void SetGrayShader() {
		GUI_Materials.SetGray( this, true );
		button.interactable = false;
	}

	/// <summary>
	/// 取消灰色，恢复点击
	/// </summary>
	public void CancelGrayShader() {
		GUI_Materials.SetGray( this, false );
		button.interactable = true;
	}
}
