using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Play a level, swap and discard, win a level, tutorial; then the rules they rest
/// on: the match threshold, magic items and each level's win condition.
/// </summary>
public class PlayTests
{
	const string AllOpen = "GameLevelManagerLevelUnlock:GroupID0LevelID1\tstring\tTrue\n"
		+ "GameLevelManagerLevelUnlock:GroupID0LevelID2\tstring\tTrue\n"
		+ "GameLevelManagerLevelUnlock:GroupID0LevelID3\tstring\tTrue\n";

	/// <summary>
	/// From the title screen to a level, stopped while its goal panel is up.
	/// </summary>
	static void Open(Launch game, int level)
	{
		game.Do("wait 2", "click startButton", "wait 3", "click Level" + level, "wait 1", "click playButton", "wait 3.5");
	}

	/// <summary>
	/// A shot released at a screen point (level 1: row 2 at y 1615, x = 196 + 98·column).
	/// </summary>
	static void Shoot(Launch game, int x, int y, float wait = 3)
	{
		game.Do("press " + x + " " + y, "move " + x + " " + y, "release " + x + " " + y, "wait " + wait);
	}

	/// <summary>
	/// The item on top of a board cell, or null when it is empty.
	/// </summary>
	static string At(int x, int y)
	{
		Lattice l = GameController.gamingData.latticeMatrix.GetLattice(x, y);
		return l == null || l.layerCount == 0 ? null : l.GetLayer(l.layerCount - 1).layerObject.GetComponent<GameItem>().item.name;
	}

	/// <summary>
	/// The sprite of the bubble in front of the gun, as `show` lists it.
	/// </summary>
	static string Front(Launch game)
	{
		string line = game.Show().Find(l => l.StartsWith("Image itemIcon") && l.EndsWith(" (0, -600)"));
		return line == null ? null : line.Split(' ')[2];
	}

	/// <summary>
	/// Plays levels 1 and 2 (row 2: red, red, green, green, blue, blue, yellow, purple): each
	/// bubble into its colour's band, until the complete screen shows.
	/// </summary>
	static void PlayBands(Launch game)
	{
		string bands = "___RG__BYP";
		for (int i = 0; i < 40 && game.Text("levelLabel") == null; i++)
		{
			string front = Front(game);
			if (front == null)
				game.Do("wait 1");
			else
				Shoot(game, 98 * bands.IndexOf(front[7]), 1615);
		}
	}

	[Fact]
	public void ShotsLandBesideAndThreeOfAColourPopScoringTenTimesTheGroupEachAndLooseBubblesDrop()
	{
		using (Launch game = new Launch(1))
		{
			Open(game, 1);
			Assert.Equal("Clear all Items!", game.Text("clearAllItemUI"));
			game.Do("wait 6.5");
			Assert.Null(game.Text("clearAllItemUI"));
			Assert.Equal("23", game.Text("targetLabel"));
			Assert.Equal("Bubble_Blue", Front(game));

			// Blue at the bottom-left red lands in the cell below it, next to no blue: nothing pops.
			Shoot(game, 196, 1615);
			Assert.Equal("Blue", At(0, 3));
			Assert.Equal("0", game.Text("scoreLabel"));
			Assert.Equal("19", game.Text("movesLabel"));
			Assert.Equal("24", game.Text("targetLabel"));
			Assert.Equal("Bubble_Red", Front(game));

			// Red into the reds: six pop for 6 × 60, and the blue under them is left hanging and drops.
			Shoot(game, 294, 1615);
			Assert.Equal("360", game.Text("scoreLabel"));
			Assert.Null(At(0, 0));
			Assert.Null(At(0, 3));
			Assert.Equal("Green", At(2, 2));
			Assert.Equal("18", game.Text("movesLabel"));
			Assert.Equal("18", game.Text("targetLabel"));
			Assert.NotNull(Front(game));
		}
	}

	[Fact]
	public void SwapPutsTheNextFirstAndFourDiscardsFillThePotionWhichComesNextWithAMoveBack()
	{
		using (Launch game = new Launch(1))
		{
			Open(game, 1);
			game.Do("wait 6.5", "click swapButton", "wait 1");
			Assert.Equal("Bubble_Red", Front(game));
			for (int i = 1; i <= 3; i++)
			{
				game.Do("click clearItemButton", "wait 1");
				Assert.Equal((20 - i).ToString(), game.Text("movesLabel"));
				Assert.Equal(0.25f * i, GameController.gamingData.magicPotion, 3);
			}
			game.Do("click clearItemButton", "wait 2");
			Assert.Equal("Magic_MagicPotion", Front(game));
			Assert.Equal("17", game.Text("movesLabel"));
			// With the potion waiting, a discard is refused.
			game.Do("click clearItemButton", "wait 1");
			Assert.Equal("17", game.Text("movesLabel"));

			// The potion is a bomb: it pops the cells round where it lands.
			Shoot(game, 589, 1615);
			Assert.Null(At(4, 2));
			Assert.Equal("16", game.Text("movesLabel"));
			Assert.True(GameController.gamingData.magicPotion < 0.25f);
			Assert.NotEqual("Magic_MagicPotion", Front(game));
		}
	}

	[Fact]
	public void ClearingLevel1ShowsStarsScoreAndCoinsSavesThemUnlocksLevel2AndNextPlaysIt()
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		try
		{
			using (Launch game = new Launch(1))
			{
				Open(game, 1);
				game.Do("wait 6.5");
				Console.SetOut(printed);
				PlayBands(game);
				Console.SetOut(console);
				Assert.Contains("GoogleMobileAd: ShowInterstitialAd", printed.ToString());
				Assert.Equal("1", game.Text("levelLabel"));
				Assert.Equal("1660", game.Show().FindLast(l => l.StartsWith("Text scoreLabel: ")).Substring(17));
				Assert.Equal("X30", game.Text("awardLabel"));
				Assert.Equal(3, game.Show().FindAll(l => l.StartsWith("Image star") && l.Contains(" star (")).Count);
				Assert.Equal(30, PlayerPrefs.GetInt("PlayerCoin"));
				Assert.Equal(3, PlayerPrefs.GetInt("GameLevelManagerStarCount:GroupID0LevelID0"));
				Assert.Equal("True", PlayerPrefs.GetString("GameLevelManagerLevelUnlock:GroupID0LevelID1"));

				game.Do("click nextButton", "wait 5");
				Assert.Equal("Scene Level", game.Show()[0]);
				Assert.Equal("Save Birds!", game.Text("targetText"));
				Assert.Contains("Image openObj levelOpen (790, 840)", game.Show());
				game.Do("click playButton", "wait 3");
				Assert.Equal("Scene Game", game.Show()[0]);
				Assert.Equal(1, GameController.getGameLevel.levelID);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void Level1TutorialStepShowsInPlayAndAShotMovesItOn()
	{
		using (Launch game = new Launch(1))
		{
			Open(game, 1);
			Assert.Null(game.Text("Step1"));
			game.Do("wait 6.5");
			Assert.StartsWith("Aim at bubbles", game.Text("Step1"));
			Shoot(game, 196, 1615);
			Assert.Null(game.Text("Step1"));
		}
	}

	[Fact]
	public void TwoOfAColourStayAndTheThirdPopsThemForThirtyEach()
	{
		using (Launch game = new Launch(1))
		{
			Open(game, 1);
			game.Do("wait 6.5");
			Shoot(game, 196, 1615);
			// Blue again (swap and discard as needed), into the lone blue: two stay, then three pop.
			for (int shot = 2; shot <= 3; shot++)
			{
				for (int i = 0; Front(game) != "Bubble_Blue"; i++)
					game.Do(i % 2 == 0 ? "click swapButton" : "click clearItemButton", "wait 1");
				Shoot(game, 245, 1530);
			}
			Assert.Equal("90", game.Text("scoreLabel"));
			Assert.Null(At(0, 3));
		}
	}

	[Fact]
	public void MagicItemsPopTheirRowAndEachLevelIsWonByItsOwnTarget()
	{
		using (Launch game = new Launch(1, AllOpen + "GameLevelManagerStarCount:GroupID0LevelID2\tint\t3\n"))
		{
			// The open-top level: a shot beside the row item clears row 3 whatever its colours, and
			// the cleared left side opens the top; the better stars saved before stay, with no coins.
			Open(game, 3);
			Assert.Equal("Open the path!", game.Text("openTopUI"));
			game.Do("wait 6.5");
			Shoot(game, 245, 1530, 1.5f);
			for (int x = 0; x < 7; x++)
				Assert.Null(At(x, 3));
			game.Do("wait 12");
			Assert.Equal("3", game.Text("levelLabel"));
			Assert.Equal("X0", game.Text("awardLabel"));
			Assert.Equal(3, PlayerPrefs.GetInt("GameLevelManagerStarCount:GroupID0LevelID2"));
			game.Do("click restartButton", "wait 2.5");
			Assert.Equal("Open the path!", game.Text("openTopUI"));
			Assert.Equal(2, GameController.getGameLevel.levelID);

			// The save-items level: both birds freed wins with bubbles left; Home goes to the map.
			game.Relaunch();
			Open(game, 2);
			Assert.Equal("Save Birds!", game.Text("itemObj"));
			game.Do("wait 6.5");
			int left = 0;
			GameController.inter.onGameStatusChange += status => { if (status == GameStatus.LevelCompose) left = GameController.gamingData.itemTotalInMap; };
			PlayBands(game);
			Assert.True(left > 0);
			Assert.Equal("2", game.Text("levelLabel"));
			game.Do("click homeButton", "wait 5");
			Assert.Equal("Scene Level", game.Show()[0]);

			// The Line level: its tip, and its time counting down.
			Open(game, 4);
			Assert.Equal("OK", game.Text("okButton"));
			game.Do("wait 6.5", "click okButton");
			int time = int.Parse(game.Text("movesLabel"));
			game.Do("wait 5");
			Assert.Null(game.Text("okButton"));
			Assert.Equal(time - 5, int.Parse(game.Text("movesLabel")));
		}
	}
}
