/*
 * Each tween step lerps fromAlpha to toAlpha by the factor and passes that alpha to
 * GUI_Alpha.SetAlpha.
 */
using UnityEngine;

/// <summary>
/// 透明度补间：自己和子物体上所有Graphic的透明度，默认从1淡出到0
/// </summary>
public class Cyvotor_AlphaTween : Cyvotor_TweenRuntime {

	public float fromAlpha = 1f;
	public float toAlpha = 0f;

	protected override void SetTweenValue( float factor ) {
		GUI_Alpha.SetAlpha( this, Lerp( fromAlpha, toAlpha, factor ) );
	}
}
