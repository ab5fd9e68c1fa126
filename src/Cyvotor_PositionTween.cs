/*
 * Drives only the object's local position, from fromVector to toVector, in place of the base
 * tween's list; SetFirstTweenValue sets both ends.
 */
using UnityEngine;

/// <summary>
/// 本地位置补间：从fromVector移动到toVector
/// </summary>
public class Cyvotor_PositionTween : Cyvotor_TweenRuntime {

	public Vector3 fromVector;
	public Vector3 toVector;

	public override void SetFirstTweenValue( Vector3 from, Vector3 to ) {
		fromVector = from;
		toVector = to;
	}

	protected override void SetTweenValue( float factor ) {
		transform.localPosition = Lerp( fromVector, toVector, factor );
	}
}
