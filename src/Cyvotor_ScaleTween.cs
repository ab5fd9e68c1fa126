/*
 * Drives only the object's local scale, from fromVector to toVector, in place of the base tween's
 * list; SetFirstTweenValue sets both ends.
 */
using UnityEngine;

/// <summary>
/// 本地缩放补间：默认从0放大到1
/// </summary>
public class Cyvotor_ScaleTween : Cyvotor_TweenRuntime {

	public Vector3 fromVector = Vector3.zero;
	public Vector3 toVector = Vector3.one;

	public override void SetFirstTweenValue( Vector3 from, Vector3 to ) {
		fromVector = from;
		toVector = to;
	}

	protected override void SetTweenValue( float factor ) {
		transform.localScale = Lerp( fromVector, toVector, factor );
	}
}
