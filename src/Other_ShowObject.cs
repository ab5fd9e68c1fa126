/*
 * Lets other code show or hide this object by toggling its active state.
 */
using UnityEngine;

public class Other_ShowObject : MonoBehaviour {

	public void Show()
	{
		this.gameObject.SetActive (true);
	}

	public void Hide()
	{
		this.gameObject.SetActive (false);
	}
}
