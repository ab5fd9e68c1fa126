/*
 * Animates game item transforms across two UI panels. Single items move in a straight line or
 * along a four-point iTween curve, optionally after a grow-and-wobble intro. Batches are gathered
 * under a temporary container that either falls or flies to a point. Static entry points build a
 * MoveItemInfo and append it to one of three lists, and Update steps each list using time measured
 * from the entry's startTime. Every static call goes through inter, so Awake must have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameItemPanel : MonoBehaviour {

	private static GameItemPanel _inter;
	public RectTransform itemPlanel;
	public RectTransform moveItemPlanel;	
	public CanvasScaler itemCanvasScaler;
	public CanvasScaler moveItemCanvasScaler;
	/// <summary>
	/// Static factor applied to Transform-targeted destinations; it is 1 for boards of eight or
	/// fewer columns.
	/// </summary>
	private static float scale = 1;

	/// <summary>
	/// Single-item moves, falling batches and flying batches, stepped by UpdateMoveItemInfo,
	/// DropItemInfo and FlyMoveItemInfo respectively.
	/// </summary>
	private List<MoveItemInfo> moveItemInfos = new List<MoveItemInfo>();
	private List<MoveItemInfo> dropItemsInfos = new List<MoveItemInfo>();
	private List<MoveItemInfo> flyItemInfos = new List<MoveItemInfo>();

	public delegate void MoveFinish();

	public static GameItemPanel inter {
		get {
			return _inter;
		}
	}

	void Awake() {
		_inter = this;
	}

	void Start() {
		float _lineCout = GameController.getGameLevel.xCount;
		_lineCout = _lineCout < 8 ? 8 : _lineCout;
		float _width = _lineCout * 240;

		// Wider boards shrink the factor only slightly: 10 columns give width 2400, 1920/2400 - 1
		// = -0.2, so scale = 1 - 0.002 = 0.998; clamping the count at 8 keeps it from exceeding 1.
		scale = (1920 / _width - 1) * 0.01f + 1;
	}

	void Update() {
		if( moveItemInfos.Count > 0 ) {
			for( int i = 0; i < moveItemInfos.Count; i ++ ) {
				MoveItemInfo _thisMoveItemInfo = moveItemInfos[i];
				UpdateMoveItemInfo( _thisMoveItemInfo );
			}
		}

		if( dropItemsInfos.Count > 0 ) {
			for( int i = 0; i < dropItemsInfos.Count; i ++ ) {
				MoveItemInfo _thisMoveItemInfo = dropItemsInfos[i];
				DropItemInfo( _thisMoveItemInfo );
			}
		}

		if( flyItemInfos.Count > 0 ) {
			for( int i = 0; i < flyItemInfos.Count; i ++ ) {
				MoveItemInfo _thisMoveItemInfo = flyItemInfos[i];
				FlyMoveItemInfo( _thisMoveItemInfo );
			}
		}

		float _rate = 1f * Screen.width / Screen.height;
		// Taller screens get a taller reference height: 1080x1920 (ratio 0.5625) gives 2500, while
		// 1080x2340 (ratio about 0.4615) gives about 3035; recomputing every frame picks up
		// resolution changes.
		float _referenceHeight = 5300 * ( 0.5625f - _rate ) + 2500;
		itemCanvasScaler.referenceResolution = new Vector2( 1080, _referenceHeight );
	}

	// 掉落
	void DropItemInfo( MoveItemInfo thisMoveItemInfo ) {
		// The container falls until its local y reaches -233; dropDir starts with a random upward
		// y of 3 to 6 and loses 12 per second, giving an arc whose size scales with moveSpeed.
		if( thisMoveItemInfo.moveItem.localPosition.y > -233 ) {
			thisMoveItemInfo.dropDir.y -= 12 * Time.deltaTime;
			thisMoveItemInfo.moveItem.transform.localPosition += thisMoveItemInfo.dropDir * Time.deltaTime * thisMoveItemInfo.moveSpeed;
		}
		else {
			// 掉落结束
			for( int i = 0; i < thisMoveItemInfo.moveItems.Length; i ++ ) {
				GameItem _gameItem = thisMoveItemInfo.moveItems[i].GetComponent<GameItem>();
				// Each item is marked as having finished dying by itself, with no item event.
				_gameItem.itemDeathType = DoItemDeathType.ItemSelf;
				_gameItem.life = 0;
				_gameItem.isDoItemEvent = false;
				_gameItem.SetStatus( GameItemStatus.IsDeathOver );
				// Moving the item out of the container keeps it from being destroyed along with
				// the container below.
				_gameItem.transform.SetParent( moveItemPlanel );
			}

			Destroy( thisMoveItemInfo.moveItem.gameObject );
			dropItemsInfos.Remove( thisMoveItemInfo );
			if( thisMoveItemInfo.moveFinish != null ) {
				thisMoveItemInfo.moveFinish();
			}
		}
	}

	// 飞到
	void FlyMoveItemInfo( MoveItemInfo thisMoveItemInfo ) {
		// to
		Vector3 _targetWorldPos = itemPlanel.transform.TransformPoint(  thisMoveItemInfo.targetPosition );
		// The target is kept in itemPlanel's local space and converted every frame, so a flight
		// follows itemPlanel if SetPosition moves it.
		Vector3 _targetLocalPos = moveItemPlanel.transform.InverseTransformPoint( _targetWorldPos );

		// Duration is recomputed from the current target each frame; e.g. 600 units at speed 1200
		// take 0.5 s, so rate is 0.5 after 0.25 s.
		float _moveTime = Vector3.Distance( thisMoveItemInfo.fromPosition, _targetLocalPos ) / thisMoveItemInfo.moveSpeed;
		float _rate = ( Time.time - thisMoveItemInfo.startTime ) / _moveTime;
		_rate = _rate > 1 ? 1 : _rate;

		// set move
		var _dir = _targetLocalPos - thisMoveItemInfo.fromPosition;
		var _position = _dir * _rate + thisMoveItemInfo.fromPosition;
		thisMoveItemInfo.moveItem.transform.localPosition = _position;

		// On arrival each item that still exists gets SetDepth with its item's depth, then the
		// container is destroyed; flights invoke no callback.
		if( _rate >= 1 ) {
			for( int i = 0; i < thisMoveItemInfo.moveItems.Length; i ++ ) {
				Transform _itemT = thisMoveItemInfo.moveItems[i];
				GameItem _gameItem = _itemT == null ? null : _itemT.GetComponent<GameItem>();
				if( _gameItem != null ) {
					_gameItem.SetDepth(_gameItem.item.depth);
				}
			}

			Destroy( thisMoveItemInfo.moveItem.gameObject );
			flyItemInfos.Remove( thisMoveItemInfo );
		}
	}

	// 更新移动
	void UpdateMoveItemInfo( MoveItemInfo thisMoveItemInfo ) {
		
		// This is the fraction of the trip done so far, and it can go past 1. LineMove and CurveMove
		// clamp it themselves.
		float _rate = ( Time.time - thisMoveItemInfo.startTime ) / thisMoveItemInfo.moveTime;
		// The two scale kinds ignore _rate and time themselves from startTime with a 0.7 s intro.
		switch( thisMoveItemInfo.moveData.moveType ) {
			case ItemMoveType.None:
			case ItemMoveType.Line:
				LineMove( thisMoveItemInfo, _rate );
				break;
			case ItemMoveType.Curve:
				CurveMove( thisMoveItemInfo, _rate );
				break;
			case ItemMoveType.ScaleCurve:
				ScaleCurveMove( thisMoveItemInfo );
				break;
			case ItemMoveType.ScaleLine:
				ScaleLineMove( thisMoveItemInfo );
				break;
		}
	}

	// line移动
	void LineMove( MoveItemInfo thisMoveItemInfo, float rate ) {
		rate = rate > 1 ? 1 : rate;
		// The target is re-read every frame, so a move toward a Transform follows it.
		var diff = thisMoveItemInfo.getTargetPosition - thisMoveItemInfo.fromPosition;		// 移动距离
		var position = diff * rate + thisMoveItemInfo.fromPosition;
		thisMoveItemInfo.moveItem.transform.localPosition = position;

		// The callback runs before removal and may queue a new move, as GameOpenTopIcon does to
		// chain waypoints; removal is by reference, so the new entry stays.
		if( rate >= 1 ) {
			if( thisMoveItemInfo.moveFinish != null ) {
				thisMoveItemInfo.moveFinish();
			}
			RemoveMoveItemInfo( thisMoveItemInfo );
		}
	}

	// 曲线移动
	void CurveMove( MoveItemInfo thisMoveItemInfo, float rate ) {
		rate = rate > 1 ? 1 : rate;
		// The path was fixed in AddMoveInfo, so unlike LineMove a moving target Transform is not
		// followed.
		thisMoveItemInfo.moveItem.transform.localPosition = iTween.PointOnPath( thisMoveItemInfo.path, rate );

		if( rate >= 1 ) {
			if( thisMoveItemInfo.moveFinish != null ) {
				thisMoveItemInfo.moveFinish();
			}
			RemoveMoveItemInfo( thisMoveItemInfo );
		}
	}

	// 放缸移动
	void ScaleCurveMove( MoveItemInfo thisMoveItemInfo ) {
		// Two phases. In the first 0.7 s the item grows from scale 1 to 3 over 0.3 s while
		// wobbling, then holds. After that the curve runs on a rate counted from the 0.7 s mark
		// while scale shrinks from 3 back to 1. E.g. 0.075 s in gives moveTime 0.25, scale 1.5 and
		// rotation 12*sin(90°) = 12°.
		var bigScale 	= Vector3.one * 3;
		var normalScale = Vector3.one;

		var oldTime = Time.time - thisMoveItemInfo.startTime;
		var totalScaleMoveTime = 0.3f;
		var totalCurveMoveDelayTime = 0.7f;
		var moveTime = oldTime / totalScaleMoveTime;
		moveTime = moveTime > 1 ? 1 : moveTime;
		if( oldTime >= totalCurveMoveDelayTime ) {
			var _rate = (Time.time - thisMoveItemInfo.startTime - totalCurveMoveDelayTime) / thisMoveItemInfo.moveTime;
			_rate = _rate > 1 ? 1 : _rate;
			CurveMove( thisMoveItemInfo, _rate );

			var toScale = Vector3.one;
			normalScale = bigScale + ( toScale - bigScale ) * _rate;
			thisMoveItemInfo.moveItem.transform.localScale = normalScale;
		}
		else {
			normalScale = Vector3.one + ( bigScale - Vector3.one ) * moveTime;
			thisMoveItemInfo.moveItem.transform.localScale = normalScale;

			// One full sine cycle over the 0.3 s growth, ending at 0 once moveTime clamps to 1, so
			// the item is level when travel starts.
			float angle = (360f * moveTime);
			float z = Mathf.Sin(angle / 180 * Mathf.PI);
			thisMoveItemInfo.moveItem.transform.localEulerAngles = new Vector3 (0, 0, 12 * z);
		}
	}

	// 放缸移动
	void ScaleLineMove( MoveItemInfo thisMoveItemInfo ) {
		// Same intro and shrink as ScaleCurveMove, but the second phase uses the straight line, so
		// a target Transform is tracked.
		var bigScale 	= Vector3.one * 3;
		var normalScale = Vector3.one;

		var oldTime = Time.time - thisMoveItemInfo.startTime;
		var totalScaleMoveTime = 0.3f;
		var totalCurveMoveDelayTime = 0.7f;
		var moveTime = oldTime / totalScaleMoveTime;
		moveTime = moveTime > 1 ? 1 : moveTime;
		if( oldTime >= totalCurveMoveDelayTime ) {
			var _rate = (Time.time - thisMoveItemInfo.startTime - totalCurveMoveDelayTime) / thisMoveItemInfo.moveTime;
			_rate = _rate > 1 ? 1 : _rate;
			LineMove( thisMoveItemInfo, _rate );

			var toScale = Vector3.one;
			normalScale = bigScale + ( toScale - bigScale ) * _rate;
			thisMoveItemInfo.moveItem.transform.localScale = normalScale;
		}
		else {
			normalScale = Vector3.one + ( bigScale - Vector3.one ) * moveTime;
			thisMoveItemInfo.moveItem.transform.localScale = normalScale;

			float angle = (360f * moveTime);
			float z = Mathf.Sin(angle / 180 * Mathf.PI);
			thisMoveItemInfo.moveItem.transform.localEulerAngles = new Vector3 (0, 0, 12 * z);
		}
	}

	// 删除
	void RemoveMoveItemInfo( MoveItemInfo thisMoveItemInfo ) {
		if( moveItemInfos.Contains( thisMoveItemInfo) ) {
			moveItemInfos.Remove( thisMoveItemInfo );
		}
	}

	// 设置层
	public static void SetItemPlanel( GameObject itemObj, ItemPanelType type ) {
		if( itemObj == null ) {
			Debug.Log( "Object is null!" );
			return;
		}

		switch( type ) {
			case ItemPanelType.GameItemPanel:
				// The object takes the panel's layer as well as the panel as parent.
				itemObj.transform.SetParent( inter.itemPlanel.transform );
				Cyvotor_GameTool.SetLayer( itemObj.gameObject, inter.itemPlanel.gameObject.layer);
				break;
			case ItemPanelType.MoveItemPanel:
				itemObj.transform.SetParent( inter.moveItemPlanel.transform );
				Cyvotor_GameTool.SetLayer( itemObj.gameObject, inter.moveItemPlanel.gameObject.layer);
				break;
		}

	}

	public static Transform GetItemPlanel( ItemPanelType type ) {
		switch( type ) {
		case ItemPanelType.GameItemPanel:
			return inter.itemPlanel.transform;
		case ItemPanelType.MoveItemPanel:
			return inter.moveItemPlanel.transform;
		default:
			return null;
		}
	}

	// 设置panel位置
	public static void SetPosition( Vector3 setPosition ) {
		inter.itemPlanel.transform.localPosition = setPosition;
	}

	// 移动道具
	public static void MoveItem( Transform gameItem, Vector3 targetPosition, MoveFinish action, float moveSpeed ) {
		MoveItem( gameItem, new ItemMoveData(), targetPosition, action, moveSpeed );
	}

	// 移动道具
	public static void MoveItem( Transform gameItem, ItemMoveData moveData, Vector3 targetPosition, MoveFinish action, float moveSpeed ) {
		MoveItemInfo _moveItemInfo = new MoveItemInfo();
		// targetPosition is applied as the item's localPosition, so it must be in the space of the
		// item's parent.
		_moveItemInfo.targetPosition = targetPosition;
		_moveItemInfo.moveItem = gameItem;
		_moveItemInfo.moveFinish = action;
		AddMoveInfo( _moveItemInfo, moveData, moveSpeed );
	}

	// 移动道具
	public static void MoveItem( Transform gameItem, Transform targetTransform, MoveFinish action, float moveSpeed ) {
		MoveItem( gameItem , new ItemMoveData(), targetTransform, action, moveSpeed );
	}

	// 移动道具
	public static void MoveItem( Transform gameItem, ItemMoveData moveData, Transform targetTransform, MoveFinish action, float moveSpeed ) {
		MoveItemInfo _moveItemInfo = new MoveItemInfo();
		// The Transform is read live and converted into moveItemPlanel's local space, so the item
		// is expected to sit directly under moveItemPlanel.
		_moveItemInfo.targetTransform = targetTransform;
		_moveItemInfo.moveItem = gameItem;
		_moveItemInfo.moveFinish = action;

		AddMoveInfo( _moveItemInfo, moveData, moveSpeed );
	}

	public static void FlyItems( Transform[] gameItems, Lattice addLattice, Vector3 targetPosition, float moveSpeed ) {
		if( gameItems.Length <= 0 ) {
			return;
		}
		MoveItemInfo _moveItemInfo = GetMoveItemsInfo( gameItems, null, moveSpeed );
		_moveItemInfo.addLattice = addLattice;
		// Given in itemPlanel's local space; FlyMoveItemInfo converts it each frame.
		_moveItemInfo.targetPosition = targetPosition;
		inter.flyItemInfos.Add( _moveItemInfo );
	}

	// 下落
	public static void DropItems( Transform[] gameItems, MoveFinish action, float moveSpeed ) {
		if( gameItems.Length <= 0 ) {
			return;
		}

		MoveItemInfo _moveItemInfo = GetMoveItemsInfo( gameItems, action, moveSpeed );
		inter.dropItemsInfos.Add( _moveItemInfo );
	}

	/// <summary>
	/// Builds a batch container: an empty GameObject under moveItemPlanel placed at the first
	/// item's world position, which becomes fromPosition. Each item takes moveItemPanel's layer and
	/// is then parented to the container, keeping its world position, so moving the container moves
	/// the whole batch.
	/// </summary>
	static MoveItemInfo GetMoveItemsInfo( Transform[] gameItems, MoveFinish action, float moveSpeed ) {
		MoveItemInfo _moveItemInfo = new MoveItemInfo();

		_moveItemInfo.moveItems = gameItems;
		_moveItemInfo.moveFinish = action;
		_moveItemInfo.moveSpeed = moveSpeed;
		_moveItemInfo.startTime = Time.time;
		_moveItemInfo.dropDir = new Vector3( UnityEngine.Random.Range( -2f, 2f ), UnityEngine.Random.Range( 3f, 6f ), 0 );
		// 获取移动道具
		GameObject _moveObj = new GameObject();
		_moveObj.transform.SetParent( inter.moveItemPlanel.transform );
		_moveObj.transform.localScale = Vector3.one;
		_moveObj.transform.position = gameItems[0].transform.position;

		_moveItemInfo.fromPosition = _moveObj.transform.localPosition;
		_moveItemInfo.moveItem = _moveObj.transform;

		// 放置道具
		for( int i = 0; i < gameItems.Length; i ++ ) {
			Transform gItemT = gameItems[i];
			SetItemPlanel( gItemT.gameObject, ItemPanelType.MoveItemPanel );
			gItemT.parent = _moveObj.transform;
		}

		return _moveItemInfo;
	}

	// 添加信息
	static void AddMoveInfo( MoveItemInfo moveInfo, ItemMoveData moveData, float moveSpeed ) {
		// The move starts from wherever the item is now.
		moveInfo.fromPosition = moveInfo.moveItem.localPosition;
		moveInfo.moveData = moveData;
		moveInfo.startTime = Time.time;
		moveInfo.moveSpeed = moveSpeed;

		// When the item already sits at its target (Unity's approximate Vector3 equality), nothing
		// is queued and moveFinish is never called; this also keeps moveTime from being zero.
		if( moveInfo.fromPosition == moveInfo.getTargetPosition ) {
			return;
		}

		switch( moveData.moveType ) {
		case ItemMoveType.None:
		case ItemMoveType.Line:
			break;
		case ItemMoveType.Curve:
		case ItemMoveType.ScaleCurve:
			Vector3 _from = moveInfo.fromPosition;
			Vector3 _to	  = moveInfo.getTargetPosition;

			// Example: from (0,0,0) to (400,200,0) gives midpoint (200,100,0), center shifted to
			// the target's x as (400,100,0), moveDir (200,50,0) and control point (100,-25,0). The
			// item first dips against its vertical direction, sweeps to the target's x halfway up,
			// then rises straight to the target.
			Vector3 _centerPoint = (_to - _from) * 0.5f + _from;		// 中点
			_centerPoint = new Vector3( _to.x, _centerPoint.y, _centerPoint.z);
			Vector3 moveDir = (_centerPoint - _from) * 0.5f;
			moveDir = new Vector3( moveDir.x * 0.5f + _from.x , -moveDir.y * 0.5f + _from.y, 0 );

			moveInfo.path = new Vector3[] { _from, moveDir, _centerPoint, _to };
			moveInfo.pathLenght = iTween.PathLength( moveInfo.path );
			break;
		}
		inter.moveItemInfos.Add( moveInfo );
	}

	/// <summary>
	/// 面板类型
	/// </summary>
	public enum ItemPanelType {
		GameItemPanel,
		MoveItemPanel
	}

	/// <summary>
	/// 移动信息
	/// </summary>
	public class MoveItemInfo {
		public Transform moveItem;						// 移动道具
		public Transform[] moveItems = null;			// 移动多个道具
		public ItemMoveData moveData;					// 移动数据
		public Transform targetTransform = null;		// 目标位置
		public Vector3 fromPosition;					// 起始位置
		public Vector3 targetPosition;					// 目标位置
		public MoveFinish moveFinish;					// 移动完成回调
		public Vector3[] path = null;					// 路径
		public float pathLenght = 0;					// 路径长度
		public float startTime;							// 开始时间
		public float moveSpeed;							// 速度
		public Vector3 dropDir;							// 下落方向
		public Lattice addLattice;						// 飞行(批量道具)使用
		/// <summary>
		/// Curved kinds use iTween path length, others the straight distance to the current target,
		/// both divided by moveSpeed; e.g. 300 units at speed 600 give 0.5 s.
		/// </summary>
		public float moveTime {							// 移动时间
			get {
				if( moveData.moveType == ItemMoveType.Curve || moveData.moveType == ItemMoveType.ScaleCurve ) {
					return iTween.PathLength( path ) / moveSpeed;
				}

				return Vector3.Distance( fromPosition, getTargetPosition ) / moveSpeed;
			}
		}
		public Vector3 getTargetPosition {
			get {
				// A Transform target wins over targetPosition; its world position is expressed in
				// moveItemPlanel's local space and multiplied by the static scale.
				if( targetTransform != null ) {
					Vector3 _to = GameItemPanel.inter.moveItemPlanel.transform.InverseTransformPoint( targetTransform.position );
					return _to * scale;
				}
				else {
					return targetPosition;
				}
			}
		}
	}
}
