/*
 * Tests LatticeMatrix directly, with no launch. Grids are built with CreateLattices, where even
 * rows hold xCount cells and odd rows one fewer. The first tests check shape, neighbours, ranges,
 * straight lines, and adding and removing rows and columns. The last test places items as inactive
 * GameObjects set up by reflection, so LatticeMatrixExtend's matching, anchoring, walkable
 * neighbours and A* path can run on a hand-made board.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The hex grid rules the board rests on: neighbours on even and odd rows (edges included), hex
/// ranges, rows added and dropped, and matching and anchoring through LatticeMatrixExtend.
/// </summary>
public class LatticeMatrixTests
{
	static LatticeMatrix Grid(int x, int y)
	{
		LatticeMatrix matrix = new LatticeMatrix();
		matrix.CreateLattices(x, y);
		return matrix;
	}

	/// <summary>
	/// Keeps enumeration order, so assertions on its result check order as well as content.
	/// </summary>
	static (int, int)[] XY(IEnumerable<Lattice> lattices)
	{
		return lattices.Select(l => (l.x, l.y)).ToArray();
	}

	/// <summary>
	/// The default branch returns UpLeft for DownRight, the one direction not listed.
	/// </summary>
	static LatticeMatrixDirection Opposite(LatticeMatrixDirection d)
	{
		switch (d)
		{
			case LatticeMatrixDirection.Left: return LatticeMatrixDirection.Right;
			case LatticeMatrixDirection.Right: return LatticeMatrixDirection.Left;
			case LatticeMatrixDirection.UpLeft: return LatticeMatrixDirection.DownRight;
			case LatticeMatrixDirection.UpRight: return LatticeMatrixDirection.DownLeft;
			case LatticeMatrixDirection.DownLeft: return LatticeMatrixDirection.UpRight;
			default: return LatticeMatrixDirection.UpLeft;
		}
	}

	[Fact]
	public void OddRowsAreShorterAndCellsKeepTheirPlace()
	{
		LatticeMatrix m = Grid(8, 6);
		// Three even rows of 8 and three odd rows of 7 make 45. An odd row ends at x 6, so (7, 1)
		// is null.
		Assert.Equal(8 * 3 + 7 * 3, m.latticeCount);
		Assert.NotNull(m.GetLattice(7, 0));
		Assert.Null(m.GetLattice(7, 1));
		Assert.Null(m.GetLattice(-1, 0));
		Assert.Null(m.GetLattice(0, 6));
		// Lookups return the stored instance, not a new Lattice.
		Assert.Same(m.GetLattice(3, 4), m.GetLattice(3, 4));
		for (int y = 0; y < m.yCount; y++)
			for (int x = 0; x < m.xCount; x++)
			{
				Lattice l = m.GetLattice(x, y);
				if (l != null)
					Assert.Equal((x, y), (l.x, l.y));
			}
	}

	[Fact]
	public void NeighboursOnEvenAndOddRowsIncludingEdges()
	{
		LatticeMatrix m = Grid(8, 6);
		// Order: left, right, up-left, up-right, down-left, down-right; odd rows sit half a cell right.
		Assert.Equal(new[] { (2, 2), (4, 2), (2, 1), (3, 1), (2, 3), (3, 3) }, XY(m.GetAroundLattices(3, 2)));
		Assert.Equal(new[] { (2, 3), (4, 3), (3, 2), (4, 2), (3, 4), (4, 4) }, XY(m.GetAroundLattices(m.GetLattice(3, 3))));
		// Off-grid neighbours are left out, not listed as null, so the corner (0, 0) has only two.
		Assert.Equal(new[] { (1, 0), (0, 1) }, XY(m.GetAroundLattices(0, 0)));
		// (7, 2) ends an even row, so it has no right neighbour, and no up-right or down-right,
		// because odd rows stop at 6.
		Assert.Equal(new[] { (6, 2), (6, 1), (6, 3) }, XY(m.GetAroundLattices(7, 2)));
		Assert.Equal(new[] { (5, 1), (6, 0), (7, 0), (6, 2), (7, 2) }, XY(m.GetAroundLattices(6, 1)));
		Assert.Equal(new[] { (1, 1), (0, 0), (1, 0), (0, 2), (1, 2) }, XY(m.GetAroundLattices(0, 1)));

		// Every step has its way back, the neighbour lists are symmetric, and the extension's
		// left/right lookups one row down agree with the down-left/down-right steps.
		for (int y = 0; y < m.yCount; y++)
			for (int x = 0; x < m.xCount; x++)
			{
				Lattice c = m.GetLattice(x, y);
				if (c == null)
					continue;
				List<Lattice> around = m.GetAroundLattices(c);
				Assert.DoesNotContain(c, around);
				Assert.DoesNotContain(null, around);
				foreach (Lattice n in around)
				{
					Assert.Contains(c, m.GetAroundLattices(n));
					// Every neighbour is at range 1, tying GetAroundLattices to GetLatticeRange.
					Assert.Equal(1, m.GetLatticeRange(c, n));
				}
				foreach (LatticeMatrixDirection d in System.Enum.GetValues(typeof(LatticeMatrixDirection)))
				{
					// A step off the grid gives null, which is skipped.
					Lattice step = m.GetLattice(c, d);
					if (step != null)
						Assert.Same(c, m.GetLattice(step, Opposite(d)));
				}
				Assert.Same(m.GetLattice(c, LatticeMatrixDirection.DownLeft), LatticeMatrixExtend.GetLeftLattice(m, c, 1));
				Assert.Same(m.GetLattice(c, LatticeMatrixDirection.DownRight), LatticeMatrixExtend.GetRightLattice(m, c, 1));
			}
	}

	[Fact]
	public void RangesAndLines()
	{
		LatticeMatrix m = Grid(8, 8);
		// Two rows straight down zig-zag through (0, 1) or similar, so the range is 2 and not
		// more.
		Assert.Equal(2, m.GetLatticeRange(m.GetLattice(0, 0), m.GetLattice(0, 2)));
		Assert.Equal(3, m.GetLatticeRange(m.GetLattice(0, 0), m.GetLattice(3, 0)));
		Assert.Equal(2, m.GetLatticeRange(m.GetLattice(3, 3), m.GetLattice(4, 5)));
		Assert.Equal(4, m.GetLatticeRange(m.GetLattice(4, 4), m.GetLattice(0, 4)));

		Lattice centre = m.GetLattice(3, 3);
		List<Lattice> ring2 = m.GetAroundLattices(centre, 2);
		// Rings of 6 and 12 give 18 cells around (3, 3). The overload with true gives 19, one
		// more, which counts the centre itself.
		Assert.Equal(18, ring2.Count);
		Assert.Equal(19, m.GetAroundLattices(3, 3, 2, true).Count);
		// Both are sorted before comparing, because the radius-1 overload may list them in another
		// order; y·10+x is unique while x stays below 10.
		Assert.Equal(m.GetAroundLattices(centre).OrderBy(l => l.y * 10 + l.x), m.GetAroundLattices(centre, 1).OrderBy(l => l.y * 10 + l.x));
		// Exactly the cells within range, cut at the edges.
		Lattice corner = m.GetLattice(0, 0);
		List<Lattice> near = m.GetAroundLattices(corner, 2);
		// The expected count comes from a brute-force scan of every cell within range 2, leaving
		// out the corner itself, since the result excludes it.
		int expected = 0;
		for (int y = 0; y < m.yCount; y++)
			for (int x = 0; x < m.xCount; x++)
			{
				Lattice l = m.GetLattice(x, y);
				if (l != null && l != corner && m.GetLatticeRange(corner, l) <= 2)
				{
					expected++;
					Assert.Contains(l, near);
				}
			}
		Assert.Equal(expected, near.Count);

		// A line starts one step from its start cell and runs to the edge. Going down-right, x
		// stays the same into an odd row and grows by one into an even row: (0,1), (1,2), (1,3)…
		Assert.Equal(new[] { (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0), (7, 0) }, XY(m.GetDirctionLattices(0, 0, LatticeMatrixDirection.Right)));
		Assert.Equal(new[] { (0, 1), (1, 2), (1, 3), (2, 4), (2, 5), (3, 6), (3, 7) }, XY(m.GetDirctionLattices(0, 0, LatticeMatrixDirection.DownRight)));
		Assert.Equal(new[] { (6, 1), (6, 2) }, XY(m.GetDirctionLattices(7, 0, LatticeMatrixDirection.DownLeft).Take(2)));
		// The first up-right step from (7, 2) is already off the grid, so the list is empty.
		Assert.Empty(m.GetDirctionLattices(7, 2, LatticeMatrixDirection.UpRight));
	}

	[Fact]
	public void RowsAreAddedAndDroppedAtTheBottomDownToNone()
	{
		LatticeMatrix m = Grid(8, 2);
		Lattice kept = m.GetLattice(3, 1);
		// A row is appended at the bottom; the cells already there are the same instances.
		m.AddYLattices();
		Assert.Equal(3, m.yCount);
		Assert.Same(kept, m.GetLattice(3, 1));
		Assert.Equal(new[] { (0, 2), (1, 2), (2, 2), (3, 2), (4, 2), (5, 2), (6, 2), (7, 2) }, XY(Enumerable.Range(0, 8).Select(x => m.GetLattice(x, 2))));
		m.AddYLattices();
		Assert.Null(m.GetLattice(7, 3));
		// Rows alternate 8 and 7 long, so four rows give 30.
		Assert.Equal(8 + 7 + 8 + 7, m.latticeCount);

		// Widening adds a cell to every row: even rows reach x 8 and odd rows x 7, keeping odd
		// rows one shorter.
		m.AddXLattices();
		Assert.Equal(9, m.xCount);
		Assert.Same(kept, m.GetLattice(3, 1));
		Assert.Equal((8, 0), (m.GetLattice(8, 0).x, m.GetLattice(8, 0).y));
		Assert.Equal((7, 3), (m.GetLattice(7, 3).x, m.GetLattice(7, 3).y));
		Assert.Null(m.GetLattice(8, 1));
		m.RemoveXLattices();
		Assert.Null(m.GetLattice(8, 0));
		Assert.Null(m.GetLattice(7, 1));
		Assert.Same(kept, m.GetLattice(3, 1));

		// Two rows were added to the first two, so four removals empty the grid. One more removal
		// leaves yCount at 0 without throwing.
		for (int i = 0; i < 4; i++)
			m.RemoveYLattices();
		Assert.Equal(0, m.yCount);
		Assert.Equal(0, m.latticeCount);
		Assert.Null(m.GetLattice(0, 0));
		Assert.Empty(m.GetAroundLattices(0, 0));
		m.RemoveYLattices();
		Assert.Equal(0, m.yCount);
		// A row added to an empty grid is an even row of the kept width, 8.
		m.AddYLattices();
		Assert.Equal(1, m.yCount);
		Assert.Equal(8, m.latticeCount);
		Assert.Equal((0, 0), (m.GetLattice(0, 0).x, m.GetLattice(0, 0).y));
	}

	// A board item of a colour: an inactive object (no Awake) with a GameItem holding the data Item.
	static Item Colour(string name)
	{
		// The object is inactive so Awake does not run. Reflection sets the private item type to
		// Standard and the private value behind itemBoolean.isMatch to true, which the matching
		// checks below depend on.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Item item = go.AddComponent<Item>();
		typeof(Item).GetField("m_itemType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, ItemType.Standard);
		ItemBoolean match = item.itemBoolean.isMatch;
		typeof(BooleanBase).GetField("m_booleanValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(match, true);
		return item;
	}

	static void Put(LatticeMatrix m, int x, int y, Item item)
	{
		// Every cell gets its own inactive GameItem, but cells given the same Item count as one
		// colour below.
		GameObject go = new GameObject(item.name + x + "_" + y);
		go.SetActive(false);
		GameItem gameItem = go.AddComponent<GameItem>();
		gameItem.item = item;
		Lattice.LatticeLayer layer = new Lattice.LatticeLayer();
		layer.layerObject = go;
		m.GetLattice(x, y).AddLayer(layer);
	}

	[Fact]
	public void MatchingFollowsTheHexNeighboursAndTheTopRowAnchors()
	{
		Item red = Colour("red"), blue = Colour("blue");
		LatticeMatrix m = Grid(6, 5);
		// Red chain zig-zags down through odd and even rows: (2,0) (2,1) (2,2) (1,3); (3,0) is red too.
		// (4,3) is red too but its only occupied neighbour is blue (3,3).
		Put(m, 2, 0, red); Put(m, 3, 0, red); Put(m, 2, 1, red); Put(m, 2, 2, red); Put(m, 1, 3, red);
		Put(m, 3, 2, blue); Put(m, 3, 3, blue); Put(m, 4, 3, red);

		// (3, 0) joins through (2, 0) even though the shot-like start is at (1, 3), so matching
		// spreads over the whole touching group.
		List<Lattice> group = LatticeMatrixExtend.GetAroundSameLattices(m, m.GetLattice(1, 3));
		Assert.Same(m.GetLattice(1, 3), group[0]);
		Assert.Equal(new[] { (1, 3), (2, 0), (2, 1), (2, 2), (3, 0) }, XY(group).OrderBy(p => p).ToArray());
		Assert.Equal(2, LatticeMatrixExtend.GetAroundSameLattices(m, m.GetLattice(3, 3)).Count);
		// (4, 3) touches only blue, so its group is itself alone.
		Assert.Single(LatticeMatrixExtend.GetAroundSameLattices(m, m.GetLattice(4, 3)));
		// An empty cell gives an empty group.
		Assert.Empty(LatticeMatrixExtend.GetAroundSameLattices(m, m.GetLattice(0, 4)));

		// Occupied top-row cells anchor; lower cells and empty top cells do not.
		Assert.True(LatticeMatrixExtend.IsFixedLattice(m, m.GetLattice(2, 0)));
		Assert.False(LatticeMatrixExtend.IsFixedLattice(m, m.GetLattice(0, 0)));
		Assert.False(LatticeMatrixExtend.IsFixedLattice(m, m.GetLattice(2, 1)));
		// The last cell of a row is x 5 on even rows and x 4 on odd rows of a 6-wide grid.
		Assert.True(LatticeMatrixExtend.IsLastHorizontalLattice(m, m.GetLattice(5, 0)));
		Assert.True(LatticeMatrixExtend.IsLastHorizontalLattice(m, m.GetLattice(4, 1)));

		// Empty neighbours are walkable, and a path through empty cells steps one neighbour at a time.
		Assert.Equal(new[] { (1, 0), (1, 1) }, XY(LatticeMatrixExtend.GetAroundWalkalbeLattices(m, m.GetLattice(2, 0))).OrderBy(p => p).ToArray());
		List<Lattice> path = LatticeMatrixExtend.GetAStarPath(m, m.GetLattice(0, 0), m.GetLattice(0, 4));
		Assert.Same(m.GetLattice(0, 0), path[0]);
		Assert.Same(m.GetLattice(0, 4), path[path.Count - 1]);
		// Five cells for a range of 4 is the shortest possible path.
		Assert.Equal(5, path.Count);
		for (int i = 1; i < path.Count; i++)
		{
			Assert.Equal(1, m.GetLatticeRange(path[i - 1], path[i]));
			Assert.Equal(0, path[i].layerCount);
		}
	}
}
