/*
 * Keeps GameItem objects for reuse. AddChild hands out the first hidden item, reset under the
 * requested parent, or instantiates a copy when none is hidden. HideObject returns an item by
 * flagging it hidden and parking it at the pool object's position, and the pool creates itself on
 * first access of inter.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameItemPool : MonoBehaviour {

	private List<GameItem> hideItem = new List<GameItem>();
	private List<GameItem> showItem = new List<GameItem>();

	private static GameItemPool _inter;
	public static GameItemPool inter {
		get {
			if( _inter == null ) {
				GameObject _newPoolObject = new GameObject();
				_newPoolObject.name = "ItemObjectMangerPool";
				_inter = _newPoolObject.AddComponent<GameItemPool>();
				// Hidden items are moved to this world position rather than deactivated.
				_newPoolObject.transform.position = new Vector3( 3000, 3000, 0);
			}
			return _inter;
		}
	}

	void Awake () {
		hideItem.Clear();
		showItem.Clear();
	}

	/// <summary>
	/// 增加子物体
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="parentObject">Parent object.</param>
	/// <param name="copyObject">Copy object.</param>
	public GameItem AddChild( GameObject parentObject, GameItem copyObject ) {
		GameItem _resultObject = null;
		if( hideItem.Count > 0 ) {
			_resultObject = hideItem[0];
			hideItem.Remove( _resultObject );
			showItem.Add( _resultObject );

			_resultObject.isHide 			= false;
			_resultObject.transform.SetParent( parentObject.transform );
			_resultObject.transform.localPosition = Vector3.zero;
			_resultObject.transform.localEulerAngles 	= Vector3.zero;
			_resultObject.transform.localScale 	= Vector3.one;

			_resultObject.itemImage.enabled = false;
			_resultObject.itemImage.enabled = true;
			_resultObject.Init();
		}

		if( _resultObject == null ) {
			// Newly instantiated items are not added to showItem; they join hideItem when first
			// hidden.
			GameObject _object = Instantiate( copyObject.gameObject, parentObject.transform );
			_resultObject = _object.GetComponent<GameItem>();
		}
		return _resultObject;
	}

	/// <summary>
	/// 隐藏物体
	/// </summary>
	/// <param name="go">Go.</param>
	public void HideObject( GameItem go ) {
		// Already hidden items are skipped, so repeated calls add no duplicate pool entries.
		if( go.isHide ) {
			return;
		}

		if( !hideItem.Contains( go ) ) {
			hideItem.Add( go );

			go.isHide 					= true;
			go.transform.position 		= transform.position;
		}

		if( showItem.Contains( go ) ) {
			showItem.Remove( go );
		}
	}
}
