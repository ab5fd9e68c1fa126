/*
 * Holds the sprites for a cell's eight border pieces and two backgrounds; Ground.SetGround copies
 * all but hideBackground onto its images.
 */
using UnityEngine;

public class GroundSetting : MonoBehaviour {
	public Sprite leftSide;
	public Sprite rightSide;
	public Sprite upSide;
	public Sprite downSide;
	
	public Sprite left_Down_Corner;
	public Sprite right_Down_Corner;
	public Sprite left_Up_Corner;
	public Sprite right_Up_Corner;
	
	public Sprite groundBackground;
	public Sprite hideBackground;
}
