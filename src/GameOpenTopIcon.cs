/*
 * Moves this icon through a queue of local-space waypoints by chaining GameItemPanel.MoveItem
 * calls, each finish callback starting the next segment. E.g. from A with B and C added, the queue
 * [A,B,C] moves to B, then to C, then empties and clears isMoving.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOpenTopIcon : MonoBehaviour {

	public bool isMoving {
		get {
			if( m_isMoving ) {
				return true;
			}
			return false;
		}
	}

	public bool needMove {
		get {
			if( movePos.Count > 0 ) {
				return true;
			}
			return false;
		}
	}

	List<Vector3> movePos = new List<Vector3>();

	float moveSpeed = 700f;
	bool m_isMoving;

	/// <summary>
	/// 清空移动点
	/// </summary>
	public void ClearMove() {
		movePos.Clear();
	}

	/// <summary>
	/// 增加移动点
	/// </summary>
	/// <param name="pos">Position.</param>
	public void AddMovePositions( Vector3[] pos ) {
		for( int i = 0; i < pos.Length; i ++ ) {
			AddMovePosition( pos[i] );
		}
	}

	public void AddMovePosition( Vector3 pos ) {
		// The current position seeds an empty queue, and consecutive duplicates are dropped,
		// because a zero-length MoveItem never calls back and the chain would stall.
		if( movePos.Count <= 0 ) {
			movePos.Add( this.transform.localPosition );
		}
		Vector3 _prepos = movePos[movePos.Count-1];
		if( pos != _prepos ) {
			movePos.Add( pos );
		}
	}

	public void StartMove() {
		if( m_isMoving ) {
			return;
		}

		if( movePos.Count <= 0 ) {
			return;
		}
		// Chained moves run at 1000, not the initial 700.
		moveSpeed = 1000;
		m_isMoving = true;
		MovePosition();
	}

	void MovePosition() {
		if( movePos.Count < 2 ) {
			movePos.Clear();
			m_isMoving = false;
		}
		else {
			GameItemPanel.MoveItem (this.transform, movePos[1], MovePosition, moveSpeed);
			movePos.RemoveAt (0);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
