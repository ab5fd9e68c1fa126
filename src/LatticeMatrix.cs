/*
 * Keeps a hex grid in one flat list whose row lengths alternate with parity. GetRowStart turns a
 * row number into the index of that row's first cell, and GetLattice bounds-checks a coordinate
 * against its row before indexing. The Create, Add and Remove methods build or reshape rows while
 * keeping that layout. Neighbour, line and range queries step with GetNextXY, measure with
 * GetRange and look every result up through GetLattice, so coordinates off the grid drop out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 晶格矩阵（六边形格子）。第0行在最上面，奇数行向右偏移半格并少一格：xCount为8时，偶数行x为0~7，
/// 奇数行x为0~6。格子按行从上到下、每行从左到右存放在同一个列表中。
/// </summary>
[System.Serializable]
public class LatticeMatrix {

	[HideInInspector][SerializeField]private int			m_xCount;								// 偶数行的格子数
	[HideInInspector][SerializeField]private int			m_yCount;								// 行数
	[HideInInspector][SerializeField]private List<Lattice>	m_lattices = new List<Lattice>();		// 所有格子（逐行存放）

	public int xCount { get { return m_xCount; } }
	public int yCount { get { return m_yCount; } }
	public int latticeCount { get { return m_lattices.Count; } }

	// 六个方向上的偏移 {x, y}，偶数行与奇数行不同（顺序同LatticeMatrixDirection）
	private static readonly int[,] m_evenOffsets = { { -1, 0 }, { 1, 0 }, { -1, -1 }, { 0, -1 }, { -1, 1 }, { 0, 1 } };
	private static readonly int[,] m_oddOffsets = { { -1, 0 }, { 1, 0 }, { 0, -1 }, { 1, -1 }, { 0, 1 }, { 1, 1 } };

	/// <summary>
	/// 创建晶格（清除原有的格子）
	/// </summary>
	public void CreateLattices( int xLatticeCount, int yLatticeCount ) {
		// A negative width becomes 0 and a negative row count adds no rows; m_yCount restarts at 0
		// because each AddYLattices uses it as the new row's index.
		m_xCount = xLatticeCount < 0 ? 0 : xLatticeCount;
		m_yCount = 0;
		m_lattices.Clear();
		for ( int y = 0; y < yLatticeCount; y++ ) {
			AddYLattices();
		}
	}

	/// <summary>
	/// 在每一行的最右边添加一格
	/// </summary>
	public void AddXLattices() {
		ResizeX( m_xCount + 1 );
	}

	/// <summary>
	/// 在最下面添加一行
	/// </summary>
	public void AddYLattices() {
		int y = m_yCount;
		for ( int x = 0; x < GetRowLength( y ); x++ ) {
			Lattice newLattice = new Lattice();
			newLattice.SetXY( x, y );
			m_lattices.Add( newLattice );
		}
		m_yCount++;
	}

	/// <summary>
	/// 移除每一行最右边的一格
	/// </summary>
	public void RemoveXLattices() {
		if ( m_xCount > 0 ) {
			// At xCount 1 the odd rows are already empty, so going to 0 empties the even rows too;
			// going below 0 is refused.
			ResizeX( m_xCount - 1 );
		}
	}

	/// <summary>
	/// 移除最下面的一行（可以移除到一行都没有）
	/// </summary>
	public void RemoveYLattices() {
		if ( m_yCount <= 0 ) {
			return;
		}
		m_yCount--;
		// After the decrement, GetRowStart gives where the last row begins: with xCount 8 and
		// three rows (23 cells), row 2 starts at 15 and its 8 cells are removed.
		int start = GetRowStart( m_yCount );
		if ( start < m_lattices.Count ) {
			m_lattices.RemoveRange( start, m_lattices.Count - start );
		}
	}

	/// <summary>
	/// 获得某个晶格，在矩阵外返回null
	/// </summary>
	public Lattice GetLattice( int xPos, int yPos ) {
		if ( yPos < 0 || yPos >= m_yCount || xPos < 0 || xPos >= GetRowLength( yPos ) ) {
			return null;
		}
		int index = GetRowStart( yPos ) + xPos;
		return index < m_lattices.Count ? m_lattices[index] : null;
	}

	/// <summary>
	/// 获得某个晶格某一方向上相邻的晶格
	/// </summary>
	public Lattice GetLattice( Lattice thisLattice, LatticeMatrixDirection direction ) {
		if ( Lattice.IsNull( thisLattice ) ) {
			return null;
		}
		int x, y;
		GetNextXY( thisLattice.x, thisLattice.y, direction, out x, out y );
		return GetLattice( x, y );
	}

	/// <summary>
	/// 获得某个晶格周边存在的晶格（左、右、左上、右上、左下、右下的顺序）
	/// </summary>
	public List<Lattice> GetAroundLattices( Lattice thisLattice ) {
		if ( Lattice.IsNull( thisLattice ) ) {
			return new List<Lattice>();
		}
		return GetAroundLattices( thisLattice.x, thisLattice.y );
	}

	public List<Lattice> GetAroundLattices( int xPos, int yPos ) {
		List<Lattice> result = new List<Lattice>();
		for ( int d = 0; d < 6; d++ ) {
			int x, y;
			GetNextXY( xPos, yPos, (LatticeMatrixDirection)d, out x, out y );
			Lattice aroundLattice = GetLattice( x, y );
			if ( aroundLattice != null ) {
				result.Add( aroundLattice );
			}
		}
		return result;
	}

	/// <summary>
	/// 获得某个晶格range距离以内的所有晶格（不含自己）
	/// </summary>
	public List<Lattice> GetAroundLattices( Lattice thisLattice, int range ) {
		if ( Lattice.IsNull( thisLattice ) ) {
			return new List<Lattice>();
		}
		return GetAroundLattices( thisLattice.x, thisLattice.y, range, false );
	}

	/// <summary>
	/// 获得某个坐标range距离以内的所有晶格，从上到下、从左到右
	/// </summary>
	public List<Lattice> GetAroundLattices( int xPos, int yPos, int range, bool containsSelf ) {
		List<Lattice> result = new List<Lattice>();
		for ( int y = yPos - range; y <= yPos + range; y++ ) {
			// The search box is one column wider than range on each side because of the row shift;
			// GetRange then keeps only the cells within range, in row-then-column order.
			for ( int x = xPos - range - 1; x <= xPos + range + 1; x++ ) {
				Lattice hitLattice = GetLattice( x, y );
				if ( hitLattice == null ) {
					continue;
				}
				int distance = GetRange( xPos, yPos, x, y );
				if ( distance <= range && ( containsSelf || distance > 0 ) ) {
					result.Add( hitLattice );
				}
			}
		}
		return result;
	}

	/// <summary>
	/// 获得某个晶格某一方位直线上的晶格（不含自己，由近到远直到矩阵边缘）
	/// </summary>
	public List<Lattice> GetDirctionLattices( int xPos, int yPos, LatticeMatrixDirection dirction ) {
		List<Lattice> result = new List<Lattice>();
		int x = xPos, y = yPos;
		while ( true ) {
			GetNextXY( x, y, dirction, out x, out y );
			Lattice hitLattice = GetLattice( x, y );
			if ( hitLattice == null ) {
				break;
			}
			result.Add( hitLattice );
		}
		return result;
	}

	/// <summary>
	/// 两个晶格之间的六边形距离（相邻为1）
	/// </summary>
	public int GetLatticeRange( Lattice lattice1, Lattice lattice2 ) {
		if ( Lattice.IsNull( lattice1 ) || Lattice.IsNull( lattice2 ) ) {
			return 0;
		}
		return GetRange( lattice1.x, lattice1.y, lattice2.x, lattice2.y );
	}

	//--- 内部计算

	// 某一行的格子数：奇数行少一格
	private int GetRowLength( int y ) {
		return GetRowLength( m_xCount, y );
	}

	private static int GetRowLength( int xLatticeCount, int y ) {
		int length = y % 2 == 0 ? xLatticeCount : xLatticeCount - 1;
		return length < 0 ? 0 : length;
	}

	// 某一行第一个格子在列表中的位置：前面有(y+1)/2个偶数行和y/2个奇数行
	private int GetRowStart( int y ) {
		// With xCount 8, row 3 starts at 2·8 + 1·7 = 23, after rows of 8, 7 and 8 cells.
		return ( y + 1 ) / 2 * GetRowLength( 0 ) + y / 2 * GetRowLength( 1 );
	}

	// 某个坐标往某方向走一格后的坐标
	private static void GetNextXY( int x, int y, LatticeMatrixDirection direction, out int nextX, out int nextY ) {
		int[,] offsets = ( y % 2 == 0 ) ? m_evenOffsets : m_oddOffsets;
		nextX = x + offsets[(int)direction, 0];
		nextY = y + offsets[(int)direction, 1];
	}

	// 六边形距离：把奇数行右移的坐标换成轴坐标再算
	private static int GetRange( int x1, int y1, int x2, int y2 ) {
		// Turns odd-shifted offsets into axial columns, then halves the summed differences: from
		// (0, 0) to (0, 1) dq is 0 and dr is 1, so (0 + 1 + 1) / 2 = 1, as for neighbours.
		int q1 = x1 - ( y1 - ( y1 & 1 ) ) / 2;
		int q2 = x2 - ( y2 - ( y2 & 1 ) ) / 2;
		int dq = q2 - q1;
		int dr = y2 - y1;
		return ( Mathf.Abs( dq ) + Mathf.Abs( dr ) + Mathf.Abs( dq + dr ) ) / 2;
	}

	// 改变每行的格子数，保留原有的格子
	private void ResizeX( int newXCount ) {
		// Rebuilds the list row by row, because every row changes length together and growing it
		// in place would shift each later index; kept cells keep their objects, cut ones are
		// dropped, and new cells are appended at each row's right end with their coordinates set.
		List<Lattice> newLattices = new List<Lattice>();
		int oldStart = 0;
		for ( int y = 0; y < m_yCount; y++ ) {
			int oldLength = GetRowLength( m_xCount, y );
			for ( int x = 0; x < GetRowLength( newXCount, y ); x++ ) {
				if ( x < oldLength && oldStart + x < m_lattices.Count ) {
					newLattices.Add( m_lattices[oldStart + x] );
				} else {
					Lattice newLattice = new Lattice();
					newLattice.SetXY( x, y );
					newLattices.Add( newLattice );
				}
			}
			// oldStart walks the old list by old row lengths, which is why m_xCount changes only
			// after the loop.
			oldStart += oldLength;
		}
		m_xCount = newXCount;
		m_lattices = newLattices;
	}
}
