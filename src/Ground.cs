/*
 * Drives the visuals of one board cell: a tinted background image, a drop icon, a cover overlay
 * and eight border pieces (four sides, four corners). SetGround shows or hides the icon and cover
 * and, when a GroundSetting is held, copies its sprites onto the matching images; DrawSide then
 * picks which borders appear. The setting is kept in a field, so later calls that pass null reuse
 * the last one given.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ground : MonoBehaviour
{
	public Image colorGround;
	public GameObject defulObj;
	public GameObject dropIcon;
	public GameObject hideMapObj;
	public Image leftSide;
	public Image rightSide;
	public Image upSide;
	public Image downSide;

	public Image left_Down_Corner;
	public Image right_Down_Corner;
	public Image left_Up_Corner;
	public Image right_Up_Corner;

	/// <summary>
	/// Last setting applied; it stays until a non-null one replaces it.
	/// </summary>
	public GroundSetting groundSetting;

	public void SetColor(Color setColor)
	{
		colorGround.color=setColor;
	}

	/// <summary>
	/// Passes null, so any setting held from an earlier call is reapplied.
	/// </summary>
	public void SetGround(bool isGetDrop,bool isHide)
	{
		SetGround(isGetDrop,isHide,null);
	}
	
	public void SetGround(bool isGetDrop, bool isHide, GroundSetting newGroundSetting)
	{
		if(newGroundSetting!=null)
		{
			groundSetting=newGroundSetting;
		}
		
		dropIcon.SetActive(isGetDrop);
		// The cover shows only when isHide is true; the default object is switched on either way.
		if(isHide)
		{
			defulObj.SetActive(true);
			hideMapObj.SetActive(true);
		}else
		{
			defulObj.SetActive(true);
			hideMapObj.SetActive(false);
		}
		
		// If no setting has ever been given, the sprites already on the images are left as they
		// are.
		if(groundSetting!=null)
		{
			leftSide.sprite=groundSetting.leftSide;
			rightSide.sprite=groundSetting.rightSide;
			upSide.sprite=groundSetting.upSide;
			downSide.sprite=groundSetting.downSide;
			
			left_Down_Corner.sprite=groundSetting.left_Down_Corner;
			right_Down_Corner.sprite=groundSetting.right_Down_Corner;
			left_Up_Corner.sprite=groundSetting.left_Up_Corner;
			right_Up_Corner.sprite=groundSetting.right_Up_Corner;
			colorGround.sprite=groundSetting.groundBackground;
		}
	}

	public void Show()
	{
		// Assumes the cover carries a Cyvotor_AlphaTween component; without one this throws.
		hideMapObj.GetComponent<Cyvotor_AlphaTween>().Play();
	}

	/// <summary>
	/// Starts with every border hidden, so pieces from an earlier call never linger. A corner
	/// appears only when both sides it joins are set: up and left shows upSide, leftSide and
	/// left_Up_Corner, while the other three corners stay hidden.
	/// </summary>
	public void DrawSide(bool up, bool left, bool right, bool down)
	{
		leftSide.gameObject.SetActive(false);
		rightSide.gameObject.SetActive(false);
		upSide.gameObject.SetActive(false);
		downSide.gameObject.SetActive(false);

		left_Down_Corner.gameObject.SetActive(false);
		right_Down_Corner.gameObject.SetActive(false);
		left_Up_Corner.gameObject.SetActive(false);
		right_Up_Corner.gameObject.SetActive(false);

		if(up)
		{
			upSide.gameObject.SetActive(true);
			if(left)
			{
				left_Up_Corner.gameObject.SetActive(true);
			}
			
			if(right)
			{
				right_Up_Corner.gameObject.SetActive(true);
			}
		}
		if(left)
		{
			leftSide.gameObject.SetActive(true);
			if(up)
			{
				left_Up_Corner.gameObject.SetActive(true);
			}
			
			if(down)
			{
				left_Down_Corner.gameObject.SetActive(true);
			}
		}
		if(right)
		{
			rightSide.gameObject.SetActive(true);
			if(up)
			{
				right_Up_Corner.gameObject.SetActive(true);
			}
			
			if(down)
			{
				right_Down_Corner.gameObject.SetActive(true);
				
			}
		}
		if(down)
		{
			downSide.gameObject.SetActive(true);
			if(left)
			{
				left_Down_Corner.gameObject.SetActive(true);
			}
			if(right)
			{
				right_Down_Corner.gameObject.SetActive(true);
			}
		}
	}
}
