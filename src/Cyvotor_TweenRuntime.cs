/*
 * Update moves an elapsed-time counter forward or back by scaled deltaTime, turns it into a 0 to 1
 * factor and passes that to the virtual SetTweenValue. Subclasses override SetTweenValue to drive
 * one property, while the base version walks its serialized list. Play resets the counter and
 * applies factor 0 at once, but Rewind keeps the counter. Both depend on Update running, since
 * only Update ends playback, snaps the last value and fires the finished event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// 补间动画：Play后在Update中用animationTime秒（受timeScale影响）从起始值走到结束值，正好停在结束值上，
/// 然后关闭自己（enabled = false），调用者可以用enabled判断是否播放完。Rewind从当前位置倒着播回起始值。
/// 本类播放自己的一组补间值，子类（位置、缩放、透明度）播放自己的起止值。
/// </summary>
public class Cyvotor_TweenRuntime : MonoBehaviour {

	/// <summary>
	/// 一个补间值：透明度用颜色的a
	/// </summary>
	[System.Serializable]
	public class TweenValue {
		public Cyvotor_TweenType	tweenType;
		public Vector3				fromVector;
		public Vector3				toVector;
		public Color				fromColor = Color.white;
		public Color				toColor = Color.white;
	}

	[SerializeField]private float				m_animationTime = 0.3f;						// 播放时间（秒）
	[SerializeField]private List<TweenValue>	m_tweenValues = new List<TweenValue>();		// 补间值
	[SerializeField]private UnityEvent			m_onFinished = new UnityEvent();			// 播放完时调用

	private float	m_time;					// 已经播放的时间
	private bool	m_isForward = true;		// 正着播还是倒着播
	private bool	m_isPlaying;			// 是否被Play或Rewind启动

	public float animationTime { get { return m_animationTime; } set { m_animationTime = value; } }

	/// <summary>
	/// 设置第一个补间值的起止（没有时添加一个位置补间）
	/// </summary>
	public virtual void SetFirstTweenValue( Vector3 fromVector, Vector3 toVector ) {
		if ( m_tweenValues.Count == 0 ) {
			m_tweenValues.Add( new TweenValue() );
		}
		m_tweenValues[0].fromVector = fromVector;
		m_tweenValues[0].toVector = toVector;
	}

	/// <summary>
	/// 从头播放：马上设为起始值
	/// </summary>
	public void Play() {
		m_time = 0;
		m_isForward = true;
		m_isPlaying = true;
		enabled = true;
		SetTweenValue( 0 );
	}

	/// <summary>
	/// 从当前位置倒着播回起始值
	/// </summary>
	public void Rewind() {
		// The counter is left as it is, so a rewind begun 0.1 seconds into a 0.3-second play takes
		// 0.1 seconds to reach 0; on a tween that was never played it ends on the next Update.
		m_isForward = false;
		m_isPlaying = true;
		enabled = true;
	}

	/// <summary>
	/// 添加播放完时的回调
	/// </summary>
	public void AddOnFinished( UnityAction onFinished ) {
		m_onFinished.AddListener( onFinished );
	}

	protected void Update() {
		// 没有Play过就被打开的动画直接关闭
		if ( !m_isPlaying ) {
			enabled = false;
			return;
		}

		// Clamping keeps the counter between 0 and animationTime, so with deltaTime 0.1 and
		// animationTime 0.3 the factors run about 0.33 and 0.67, then exactly 1 once the counter
		// reaches or passes 0.3; an animationTime of 0 or less skips the division and gives 1
		// forward or 0 back, ending on the first Update.
		m_time += m_isForward ? Time.deltaTime : -Time.deltaTime;
		m_time = Mathf.Clamp( m_time, 0, m_animationTime > 0 ? m_animationTime : 0 );
		float factor = m_animationTime > 0 ? m_time / m_animationTime : ( m_isForward ? 1 : 0 );
		bool isEnd = m_isForward ? factor >= 1 : factor <= 0;
		if ( isEnd ) {
			factor = m_isForward ? 1 : 0;
		}
		SetTweenValue( factor );

		// The flags are cleared before the event fires, so a listener may call Play or Rewind
		// again without this block switching the tween back off.
		if ( isEnd ) {
			m_isPlaying = false;
			enabled = false;
			m_onFinished.Invoke();
		}
	}

	/// <summary>
	/// 按进度（0到1）设置值
	/// </summary>
	protected virtual void SetTweenValue( float factor ) {
		for ( int i = 0; i < m_tweenValues.Count; i++ ) {
			TweenValue value = m_tweenValues[i];
			switch ( value.tweenType ) {
			case Cyvotor_TweenType.PositionTween:
				transform.localPosition = Lerp( value.fromVector, value.toVector, factor );
				break;
			case Cyvotor_TweenType.RotateTween:
				// Euler angles are interpolated number by number, so going from 350 to 10 turns
				// back through 180 rather than across 0.
				transform.localEulerAngles = Lerp( value.fromVector, value.toVector, factor );
				break;
			case Cyvotor_TweenType.ScaleTween:
				transform.localScale = Lerp( value.fromVector, value.toVector, factor );
				break;
			case Cyvotor_TweenType.ColorTween:
				Graphic graphic = GetComponent<Graphic>();
				if ( graphic != null ) {
					graphic.color = Lerp( value.fromColor, value.toColor, factor );
				}
				break;
			case Cyvotor_TweenType.AlphaTween:
				GUI_Alpha.SetAlpha( this, Lerp( value.fromColor.a, value.toColor.a, factor ) );
				break;
			case Cyvotor_TweenType.FieldOfViewTween:
				Camera tweenCamera = GetComponent<Camera>();
				if ( tweenCamera != null ) {
					tweenCamera.fieldOfView = Lerp( value.fromVector.x, value.toVector.x, factor );
				}
				break;
			}
		}
	}

	// 插值：进度为0和1时正好返回起止值
	protected static float Lerp( float from, float to, float factor ) {
		return factor >= 1 ? to : ( factor <= 0 ? from : from + ( to - from ) * factor );
	}

	protected static Vector3 Lerp( Vector3 from, Vector3 to, float factor ) {
		return new Vector3( Lerp( from.x, to.x, factor ), Lerp( from.y, to.y, factor ), Lerp( from.z, to.z, factor ) );
	}

	protected static Color Lerp( Color from, Color to, float factor ) {
		return new Color( Lerp( from.r, to.r, factor ), Lerp( from.g, to.g, factor ), Lerp( from.b, to.b, factor ), Lerp( from.a, to.a, factor ) );
	}
}
