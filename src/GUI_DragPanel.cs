/*
 * Each Update turns the mouse's vertical movement since the last frame into a target Y for the
 * first child and sends it to MoveContentTo. MoveContentTo clamps the target to the SetMaxMin
 * range and sets isMove when the child actually moves. SetMaxMin and CenterOn go through the same
 * clamp, and isMove is cleared at the top of Update.
 */
using UnityEngine;

/// <summary>
/// 上下拖动的面板（关卡地图）：按住鼠标上下拖动第一个子物体（内容），内容的本地Y限制在SetMaxMin的范围内。
/// 面板自己不动，所以子物体相对面板的位置就是它在视野中的位置。
/// </summary>
public class GUI_DragPanel : MonoBehaviour {

	private float m_minY = float.MinValue;		// 内容本地Y的下限
	private float m_maxY = float.MaxValue;		// 内容本地Y的上限
	private bool m_isDrag;						// 是否正在拖动
	private Vector3 m_lastMousePosition;
	private bool m_isMove;						// 这一帧内容是否移动过

	// 这一帧内容是否移动过（拖动或居中）
	public bool isMove { get { return m_isMove; } }

	// 被拖动的内容：面板的第一个子物体
	private Transform content {
		get { return transform.childCount > 0 ? transform.GetChild( 0 ) : null; }
	}

	void Update() {
		m_isMove = false;
		if ( Input.GetMouseButtonDown( 0 ) ) {
			m_isDrag = true;
			m_lastMousePosition = Input.mousePosition;
		}
		if ( m_isDrag && Input.GetMouseButton( 0 ) ) {
			// 屏幕像素换成面板的本地单位
			float scale = transform.lossyScale.y;
			float moveY = Input.mousePosition.y - m_lastMousePosition.y;
			m_lastMousePosition = Input.mousePosition;
			if ( moveY != 0 && scale != 0 ) {
				// With lossyScale.y 2, a 10-pixel drag moves the content 5 local units.
				MoveContentTo( content == null ? 0 : content.localPosition.y + moveY / scale );
			}
		}
		if ( !Input.GetMouseButton( 0 ) ) {
			m_isDrag = false;
		}
	}

	/// <summary>
	/// 设置内容本地Y的范围（两个数哪个大都可以）
	/// </summary>
	public void SetMaxMin( float value1, float value2 ) {
		m_minY = Mathf.Min( value1, value2 );
		m_maxY = Mathf.Max( value1, value2 );
		if ( content != null ) {
			// Applies the new range at once: with a range of 0 to 100 and the content at 150, it
			// snaps to 100.
			MoveContentTo( content.localPosition.y );
		}
	}

	/// <summary>
	/// 移动内容，让target在面板中心（受范围限制）
	/// </summary>
	public void CenterOn( Transform target ) {
		if ( target == null || content == null ) {
			return;
		}
		// This is the target's height in panel space; moving the content by its negative puts the
		// target at the panel's origin, so a target 30 above moves the content down 30.
		float offsetY = transform.InverseTransformPoint( target.position ).y;
		MoveContentTo( content.localPosition.y - offsetY );
	}

	private void MoveContentTo( float y ) {
		Transform moveContent = content;
		if ( moveContent == null ) {
			return;
		}
		y = Mathf.Clamp( y, m_minY, m_maxY );
		Vector3 position = moveContent.localPosition;
		if ( position.y != y ) {
			moveContent.localPosition = new Vector3( position.x, y, position.z );
			m_isMove = true;
		}
	}
}
