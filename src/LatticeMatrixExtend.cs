/*
 * Extension methods on LatticeMatrix for a staggered grid, where odd rows end one column earlier
 * than even rows and neighbour columns depend on row parity. They cover cell tests, a flood fill
 * that gathers connected cells of the same match kind, and a best-first path search. The flood
 * fill and the path search both use a growing list as their work queue. The path search records
 * each cell's predecessor in the shared Lattice.parentLattice field and follows those links
 * backward to build the route.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LatticeMatrixExtend {

	/// <summary>
	/// 判断晶格是否是最右边的那个
	/// </summary>
	public static bool IsLastHorizontalLattice( this LatticeMatrix latticeMatrix, Lattice thisLattice ) {
		if ( Lattice.IsNull( thisLattice ) ) {
			return false;
		}

		// Even rows end at xCount - 1 and odd rows at xCount - 2; with xCount 8, the last cell is
		// x 7 on even rows and x 6 on odd rows.
		if ( thisLattice.y % 2 == 0 ) {
			if ( thisLattice.x == latticeMatrix.xCount - 1 ) {
				return true;
			}
		} else {
			if ( thisLattice.x == latticeMatrix.xCount - 2 ) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 判断是不是有“叮牢”道具的格子
	/// </summary>
	public static bool IsFixedLattice( this LatticeMatrix latticeMatrix, Lattice thisLattice ) {
		if ( Lattice.IsNull( thisLattice ) ) {
			return false;
		}

		if ( thisLattice.layerCount <= 0 ) {
			return false;
		}

		// Null and empty cells are rejected first, so only a row-0 cell with at least one layer
		// counts as fixed by its row; cells in other rows depend on Lattice.IsFixedLattice.
		if ( thisLattice.y == 0 ) {
			return true;
		}

		if ( thisLattice.IsFixedLattice() ) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 获得周边的可行走格子
	/// </summary>
	public static List<Lattice> GetAroundWalkalbeLattices( this LatticeMatrix latticeMatrix, Lattice thisLattice ) {
		List<Lattice> result = new List<Lattice>();
		// Neighbours keep the order GetAroundLattices returns; only those passing
		// IsWalkalbeLattice are kept.
		List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices( thisLattice );
		for ( int i = 0; i < aroundLattices.Count; i++ ) {
			Lattice aroundLattic = aroundLattices[i];
			if ( aroundLattic.IsWalkalbeLattice() ) {
				result.Add( aroundLattic );
			}
		}
		return result;
	}

	/// <summary>
	/// 获取周边同类的格子
	/// </summary>
	public static List<Lattice> GetAroundSameLattices( this LatticeMatrix latticeMatrix, Lattice thisLattice ) {
		// A start cell that is not a match cell gives an empty list, not a list holding just
		// itself.
		if ( !thisLattice.IsMatchLattice() ) {
			return new List<Lattice>();
		}

		List<Lattice> result = new List<Lattice>();
		// 选中自己
		result.Add( thisLattice );

		// The result list is also the queue: Count is read on every pass, so cells added during
		// the loop get expanded too. Each neighbour must match the cell it was reached from, so
		// the group spreads from cell to cell. Contains stops revisits, which guarantees the loop
		// ends.
		for ( int i = 0; i < result.Count; i++ ) {
			List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices( result[i].x, result[i].y );
			for ( int iLattice = 0; iLattice < aroundLattices.Count; iLattice++ ) {
				Lattice aroundLattic = aroundLattices[iLattice];
				if ( LatticeExtend.IsSameMatchLattice( result[i], aroundLattic ) && aroundLattic.IsMatchLattice() && !result.Contains( aroundLattic ) ) {
					result.Add( aroundLattic );
				}
			}
		}

		return result;
	}

	/// <summary>
	/// 获得边缘格子（右下角一排的格子）
	/// </summary>
	public static List<Lattice> GetEdgeLattices( this LatticeMatrix latticeMatrix ) {
		List<Lattice> result = new List<Lattice>( );
		// Starting at the highest row index, this takes the leftmost cell that has any layer and
		// stops at the first row where one is found; that cell seeds the neighbour expansion
		// below.
		for ( int i = latticeMatrix.yCount - 1; i >= 0; i-- ) {
			for ( int j = 0; j < latticeMatrix.xCount; j++ ) {
				Lattice hitLattice = latticeMatrix.GetLattice( j, i );
				if ( !Lattice.IsNull( hitLattice ) && hitLattice.layerCount > 0 ) {
					result.Add( hitLattice );
					break;
				}
			}
			if ( result.Count > 0 ) {
				break;
			}
		}

		for ( int i = 0; i < result.Count; i++ ) {
			List<Lattice> aroundLattices = latticeMatrix.GetAroundLattices( result[i] );
			for ( int iLattice = 0; iLattice < aroundLattices.Count; iLattice++ ) {
				Lattice aroundLattice = aroundLattices[iLattice];
				if ( !result.Contains( aroundLattice ) && IsEdgeLattice( latticeMatrix, aroundLattice ) ) {
					result.Add( aroundLattice );
				}
			}
		}

		return result;
	}

	/// <summary>
	/// 判断是不是“老鼠爬”的边缘格子
	/// </summary>
	public static bool IsEdgeLattice( this LatticeMatrix latticeMatrix, Lattice thisLattice ) {
		return false;
	}

	/// <summary>
	/// 获取从当前格子到目标格子的A*路径
	/// </summary>
	public static List<Lattice> GetAStarPath( this LatticeMatrix latticeMatrix, Lattice thisLattice, Lattice targetLattice ) {
		// An empty path comes back when either end is null, when the start has no walkable
		// neighbour, or when the target is never reached.
		List<Lattice> path = new List<Lattice>();
		if ( Lattice.IsNull( thisLattice ) || Lattice.IsNull( targetLattice ) ) {
			return path;
		}

		List<Lattice> closeList = new List<Lattice>();
		List<Lattice> openLists = new List<Lattice>();

		// The start goes into the closed list first so it is never reopened, and its walkable
		// neighbours take it as their parent.
		closeList.Add( thisLattice );
		List<Lattice> aroundWalkLattices = GetAroundWalkalbeLattices( latticeMatrix, thisLattice );
		bool haveTarget = false;
		if ( aroundWalkLattices.Count > 0 ) {
			openLists.AddRange( aroundWalkLattices );
			SetLatticeParent( aroundWalkLattices, thisLattice );

			int circle = 0;
			while ( true ) {
				// Each step closes the open cell with the lowest distance score. An empty open
				// list gives null and ends the search, and a cap of 1000 steps logs a message and
				// stops.
				Lattice bestLattice = GetAStarBestLattice( latticeMatrix, openLists, thisLattice, targetLattice );
				if ( bestLattice != null ) {
					openLists.Remove( bestLattice );
					closeList.Add( bestLattice );

					if ( bestLattice == targetLattice ) {
						haveTarget = true;
						break;
					} else {
						List<Lattice> ls = GetAroundWalkalbeLattices( latticeMatrix, bestLattice );
						for ( int i = 0; i < ls.Count; i++ ) {
							Lattice lattic = ls[i];
							// A parent is set only when a cell is first discovered; it is never
							// changed later, even if a shorter route to the cell turns up.
							if ( !openLists.Contains( lattic ) && !closeList.Contains( lattic ) ) {
								openLists.Add( lattic );
								lattic.parentLattice = bestLattice;
							}
						}
					}
				} else {
					break;
				}

				circle++;
				if ( circle > 1000 ) {
					UnityEngine.Debug.Log( "WhileA:" );
					break;
				}
			}
		} else {
			return path;
		}

		if ( haveTarget ) {
			// The target is the last cell closed, because the loop breaks right after adding it.
			// Parents are prepended until the start is inserted, so the path runs from thisLattice
			// to targetLattice, both included; a cap of 100 steps guards against parent cycles.
			path.Add( closeList[closeList.Count - 1] );

			int subCircle = 0;
			while ( true ) {
				Lattice parentLattice = path[0].parentLattice;
				if ( !Lattice.IsNull(parentLattice) && !path.Contains( parentLattice ) ) {
					path.Insert( 0, parentLattice );
				}

				if ( parentLattice == thisLattice || parentLattice == null ) {
					break;
				}

				subCircle++;
				if ( subCircle > 100 ) {
					UnityEngine.Debug.Log( "WhileB:" );
					break;
				}
			}
		}

		return path;
	}

	/// <summary>
	/// A*的行走距离计算公式
	/// </summary>
	public static Lattice GetAStarBestLattice( this LatticeMatrix latticeMatrix, List<Lattice> openList, Lattice startLattice, Lattice targetLattice ) {
		// Score is the distance from the start plus the distance to the target plus one. For
		// example, 2 + 3 + 1 gives 6. The constant does not change the ranking, and because the
		// comparison is strict, ties go to the cell earliest in the list.
		int minValue = 10000000;
		Lattice bestLattice = null;
		for ( int i = 0; i < openList.Count; i++ ) {
			Lattice lattice = openList[i];
			if ( !Lattice.IsNull( lattice ) ) {
				int distance_1 = latticeMatrix.GetLatticeRange( startLattice, lattice );
				int distance_2 = latticeMatrix.GetLatticeRange( lattice, targetLattice );

				int distance = distance_1 + distance_2 + 1;
				if ( distance < minValue ) {
					bestLattice = lattice;
					minValue = distance;
				}
			}
		}

		return bestLattice;
	}

	/// <summary>
	/// 设置父级格子
	/// </summary>
	public static void SetLatticeParent( List<Lattice> lattices, Lattice parentLattice ) {
		// Replaces any parent already on each listed cell.
		for ( int i = 0; i < lattices.Count; i++ ) {
			lattices[i].parentLattice = parentLattice;
		}
	}

	/// <summary>
	/// 以自己为基准，左边偏移y够晶格的左边那个晶格
	/// </summary>
	public static Lattice GetLeftLattice( this LatticeMatrix latticeMatrix, Lattice hitLattice, int yOffset ) {
		if ( hitLattice == null ) {
			return null;
		}

		// When the target row has the same parity, x stays the same; for example, (3,2) with
		// offset 2 gives (3,4). When the parity differs, an even row steps to x - 1 and an odd row
		// keeps x, so (3,2) with offset 1 gives (2,3) and (3,3) with offset 1 gives (3,4).
		int newY = hitLattice.y + yOffset;
		if ( newY % 2 == hitLattice.y % 2 ) {
			return latticeMatrix.GetLattice( hitLattice.x, newY );
		}

		if ( hitLattice.y % 2 == 0 ) {
			return latticeMatrix.GetLattice( hitLattice.x - 1, newY );
		}

		return latticeMatrix.GetLattice( hitLattice.x, newY );
	}

	/// <summary>
	/// 以自己为基准，右边偏移y够晶格的右边那个晶格
	/// </summary>
	public static Lattice GetRightLattice( this LatticeMatrix latticeMatrix, Lattice hitLattice, int yOffset ) {
		if ( hitLattice == null ) {
			return null;
		}

		// This mirrors GetLeftLattice. On a change of parity, an even row keeps x and an odd row
		// moves to x + 1, so (3,2) with offset 1 gives (3,3) and (3,3) with offset 1 gives (4,4).
		int newY = hitLattice.y + yOffset;
		if ( newY % 2 == hitLattice.y % 2 ) {
			return latticeMatrix.GetLattice( hitLattice.x, newY );
		}

		if ( hitLattice.y % 2 == 0 ) {
			return latticeMatrix.GetLattice( hitLattice.x, newY );
		}

		return latticeMatrix.GetLattice( hitLattice.x + 1, newY );
	}

}
