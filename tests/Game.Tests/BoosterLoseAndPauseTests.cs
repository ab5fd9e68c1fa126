/*
 * Drives the game through Launch with typed commands and checks what Show lists and what
 * PlayerPrefs holds. The tests cover boosters on the board, the offer after moves or time run out,
 * game over and lives, and the pause and map settings panels. Each test builds its save with Prefs
 * and reaches play through Play, so the seed-1 board and the fixed shot in Shoot give repeatable
 * results. Tests that switch the audio manager's static musiceOff and soundOff flags set them back
 * to false in finally, so later tests start with sound on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Lose, continue or game over, boosters in a level, pause, settings.
/// </summary>
public class BoosterLoseAndPauseTests
{
	/// <summary>
	/// An extra save line that unlocks GroupID0LevelID3, which is the map's Level4, since level IDs
	/// count from zero (Level1 opens levelID 0).
	/// </summary>
	const string Level4Open = "GameLevelManagerLevelUnlock:GroupID0LevelID3\tstring\tTrue\n";

	/// <summary>
	/// Builds the save text as lines of name, tab, type, tab, value. For example, Prefs(5, 9) gives
	/// PlayerLives 5 and PlayerDiamond 9, with two of each booster. The more text is appended as it
	/// stands, so it must bring its own trailing newline.
	/// </summary>
	static string Prefs(int lives, int diamonds, int clearLattice = 2, string more = "")
	{
		return "FirstOpened\tstring\tIsOpened\nPlayerLives\tint\t" + lives + "\nPlayerDiamond\tint\t" + diamonds + "\n"
			+ "GameBoosterOwnCountClearLattice\tint\t" + clearLattice + "\n"
			+ "GameBoosterOwnCountHorizontal\tint\t2\nGameBoosterOwnCountColorPop\tint\t2\n" + more;
	}

	/// <summary>
	/// From the title screen to play on a level (the Line level's tip closed).
	/// </summary>
	static void Play(Launch game, int level = 1)
	{
		// The waits let each scene and panel finish appearing; the long last one lets the level's
		// opening finish before any shot or booster.
		game.Do("wait 1", "click startButton", "wait 2", "click Level" + level, "wait 1", "click playButton", "wait 8");
		// Level 4 opens with a tip panel whose OK button must be pressed before play.
		if (level == 4)
			game.Do("click okButton", "wait 1");
	}

	/// <summary>
	/// A shot up to the left that lands without a match on level 1 (seed 1).
	/// </summary>
	static void Shoot(Launch game, int shots = 1)
	{
		// Each shot drags from the gun area to the left and releases, then waits for the bubble to
		// fly and settle. On level 1 each one costs a move and pops nothing, so 20 shots use up
		// all 20 starting moves.
		for (int i = 0; i < shots; i++)
			game.Do("press 540 600", "move 100 700", "release 100 700", "wait 2.5");
	}

	/// <summary>
	/// The bubbles on the board, by sprite and board position (popped ones sit in the pool).
	/// </summary>
	static List<string> Bubbles(Launch game)
	{
		// Lines look like "Image Image <sprite> (x, y)".
		return game.Show().FindAll(l => l.StartsWith("Image Image ") && !l.EndsWith("(3000, 3000)"));
	}

	static List<string> Counts(Launch game)
	{
		// The text after "Text countLabel: " (17 characters), in Show order; an empty string is a
		// label with no text.
		return game.Show().FindAll(l => l.StartsWith("Text countLabel: ")).ConvertAll(l => l.Substring(17));
	}

	[Fact]
	public void BoosterOnATappedBubblePopsItsRowItsCountDropsAndStaysAfterARelaunch()
	{
		using (Launch game = new Launch(1, Prefs(5, 0)))
		{
			Play(game);
			// Level 1 with seed 1 starts with 23 bubbles.
			Assert.Equal(23, Bubbles(game).Count);
			// Picked, the booster marks a bubble before any tap.
			game.Do("click booster2", "wait 0.5");
			Assert.Contains(game.Show(), l => l.StartsWith("Image selectIcon selectIcon "));
			// A tap moves the marker onto the tapped bubble before anything is spent.
			game.Do("press 539 1700", "release 539 1700", "wait 0.2");
			Assert.Contains("Image selectIcon selectIcon (0, 964)", game.Show());
			game.Do("click yesButton", "wait 3");
			// Row 1 pops, and row 2, left hanging, drops: row 0 stays.
			List<string> left = Bubbles(game);
			// All eight survivors sit at y 1075, the top row.
			Assert.Equal(8, left.Count);
			Assert.All(left, l => Assert.EndsWith(", 1075)", l));
			// Only the second label drops, from 2 to 1, and the move count stays 20, so using a
			// booster costs no move.
			Assert.Equal(new[] { "2", "1", "2", "" }, Counts(game));
			Assert.Equal("20", game.Text("movesLabel"));

			// The count of 1 comes back from the same prefs file, so it was saved when the booster
			// was used.
			game.Relaunch();
			Play(game);
			Assert.Equal(new[] { "2", "1", "2", "" }, Counts(game));
		}
	}

	[Fact]
	public void BoosterWithNoneOwnedOpensItsStorePageNoGoesBackToPlayAndColorPopTakesTheColour()
	{
		// A third argument of 0 leaves no clear-lattice booster owned.
		using (Launch game = new Launch(1, Prefs(5, 0, 0)))
		{
			Play(game);
			game.Do("click booster1", "wait 1");
			Assert.Equal("3 Hammers", game.Text("goodsNameText1"));
			game.Do("click storeCloseButton", "wait 1");
			Assert.Null(game.Text("goodsNameText1"));

			// No: nothing spent, and the next shot plays.
			game.Do("click booster3", "wait 0.5", "click noButton", "wait 0.5");
			Shoot(game);
			Assert.Equal("19", game.Text("movesLabel"));
			// The unowned booster's count is gone from the list, so three entries remain, and the
			// cancelled colour pop kept its 2.
			Assert.Equal(new[] { "2", "2", "" }, Counts(game));

			// The marker follows a tapped bubble; Yes pops its whole colour there.
			game.Do("click booster3", "wait 0.5", "press 589 1786", "release 589 1786", "wait 0.2");
			Assert.Contains("Image selectIcon selectIcon (64, 1075)", game.Show());
			Assert.Contains(Bubbles(game), l => l.Contains("Bubble_Blue"));
			game.Do("click yesButton", "wait 3");
			Assert.DoesNotContain(Bubbles(game), l => l.Contains("Bubble_Blue"));
			Assert.Equal(new[] { "2", "1", "" }, Counts(game));
			// The new count is in PlayerPrefs at once, not only on screen.
			Assert.Equal(1, PlayerPrefs.GetInt("GameBoosterOwnCountColorPop"));
		}
	}

	[Fact]
	public void OutOfMovesOffersFiveMovesForNineDiamondsThenGameOverCostsALifeAndRestartReplays()
	{
		// Nine diamonds is exactly the price of the offer, so buying it leaves 0.
		using (Launch game = new Launch(1, Prefs(5, 9)))
		{
			Play(game);
			Shoot(game, 20);
			Assert.Equal("X5 Moves", game.Text("getCountText"));
			game.Do("click get3MovesButton", "wait 2");
			Assert.Equal("5", game.Text("movesLabel"));
			Assert.Equal(0, PlayerPrefs.GetInt("PlayerDiamond"));
			Shoot(game);
			Assert.Equal("4", game.Text("movesLabel"));

			// Once bought, the next loss goes straight to game over.
			Shoot(game, 4);
			Assert.Null(game.Text("getCountText"));
			Assert.Equal("4", game.Text("energyCountLabel"));
			Assert.Equal(4, PlayerPrefs.GetInt("PlayerLives"));
			game.Do("click restartButton", "wait 8");
			// Show()[0] reads "Scene Game"; Substring(6) leaves the scene name, so restart reloads
			// the level with a full 20 moves.
			Assert.Equal("Game", game.Show()[0].Substring(6));
			Assert.Equal("20", game.Text("movesLabel"));
			Assert.Null(game.Text("energyCountLabel"));
		}
	}

	[Fact]
	public void ContinueRulesTooFewDiamondsTimeLevelAndNoLivesLeft()
	{
		// The Line level: out of time, the offer gives 15 s; 8 diamonds open the diamond page first,
		// where a video gives the ninth.
		using (Launch game = new Launch(1, Prefs(5, 8, 2, Level4Open)))
		{
			Play(game, 4);
			// Waiting past the level's clock runs its time to 0, and the next shot brings up the
			// offer.
			game.Do("wait 62");
			Assert.Equal("0", game.Text("movesLabel"));
			Shoot(game);
			Assert.Equal("Time +15", game.Text("getCountText"));
			// With 8 diamonds, buying opens the diamond page instead.
			game.Do("click get3MovesButton", "wait 1");
			Assert.Equal("50 Diamonds", game.Text("goodsNameText1"));
			game.Do("click watchVideoGetDiamondUI_WatchButton", "wait 1", "click storeCloseButton", "wait 1");
			Assert.Equal(9, PlayerPrefs.GetInt("PlayerDiamond"));
			game.Do("click get3MovesButton", "wait 1");
			// A range, because the clock keeps running during the waits after the 15 s are added.
			Assert.InRange(int.Parse(game.Text("movesLabel")), 12, 15);
			Assert.Equal(0, PlayerPrefs.GetInt("PlayerDiamond"));
			Assert.Null(game.Text("getCountText"));
		}

		// The last life: closing the offer ends it, Restart opens the lives page, Home the map.
		using (Launch game = new Launch(1, Prefs(1, 0)))
		{
			Play(game);
			Shoot(game, 20);
			// Closing the offer on the last life ends the game and takes that life.
			game.Do("click closeButton", "wait 2");
			Assert.Equal("0", game.Text("energyCountLabel"));
			game.Do("click restartButton", "wait 2");
			// With no lives, restart opens the lives page instead of replaying.
			Assert.Equal("10", game.Text("livesPriceText"));
			game.Do("click storeCloseButton", "wait 1", "click homeButton", "wait 4");
			Assert.Equal("Level", game.Show()[0].Substring(6));
			Assert.Equal("0", game.Text("lifeIconText"));
		}
	}

	[Fact]
	public void PauseStopsTheClockResumeRestartHomeCostsALifeAndTogglesGrey()
	{
		using (Launch game = new Launch(1, Prefs(5, 0, 2, Level4Open)))
		{
			try
			{
				Play(game, 4);
				string left = game.Text("movesLabel");
				// Five seconds in pause leave the clock where it was.
				game.Do("click pauseButton", "wait 5");
				Assert.Equal("4", game.Text("levelLabel"));
				Assert.Equal(left, game.Text("movesLabel"));
				game.Do("click musicButton", "click soundButton", "wait 0.1");
				Assert.Contains("Image musicButton musicButton (540, 960) [Gray]", game.Show());
				Assert.Contains("Image soundButton soundButton (540, 960) [Gray]", game.Show());
				Assert.True(Cyvotor_AudioManager.musiceOff && Cyvotor_AudioManager.soundOff);
				game.Do("click musicButton", "click soundButton", "wait 0.1");
				Assert.Contains("Image musicButton musicButton (540, 960)", game.Show());
				Assert.False(Cyvotor_AudioManager.musiceOff || Cyvotor_AudioManager.soundOff);

				game.Do("click playButton", "wait 3");
				Assert.Null(game.Text("levelLabel"));
				int resumed = int.Parse(game.Text("movesLabel"));
				// The 3 s wait after resuming takes off 2 to 4 seconds, allowing for rounding at
				// the edges.
				Assert.InRange(resumed, int.Parse(left) - 4, int.Parse(left) - 2);

				game.Do("key escape", "wait 1", "click restartButton", "wait 8", "click okButton", "wait 0.5");
				// Restarting from pause resets the clock and leaves lives at 5, so it costs no
				// life.
				Assert.InRange(int.Parse(game.Text("movesLabel")), resumed + 1, 60);
				Assert.Equal(5, PlayerPrefs.GetInt("PlayerLives"));

				game.Do("key escape", "wait 1", "click homeButton", "wait 4");
				Assert.Equal("Level", game.Show()[0].Substring(6));
				// Going home from pause takes one life, 5 to 4.
				Assert.Equal("4", game.Text("lifeIconText"));
			}
			finally
			{
				Cyvotor_AudioManager.musiceOff = Cyvotor_AudioManager.soundOff = false;
			}
		}
	}

	[Fact]
	public void MapSettingsSwitchMusicAndSoundAndShowOnOff()
	{
		using (Launch game = new Launch(1, Prefs(5, 0)))
		{
			try
			{
				game.Do("wait 1", "click startButton", "wait 2", "click settingButton", "wait 2");
				Assert.Equal("ON", game.Text("musicText"));
				Assert.Equal("ON", game.Text("soundText"));
				game.Do("click musicButton", "wait 0.1");
				Assert.Equal("OFF", game.Text("musicText"));
				Assert.Contains("Image musicButton offButtonSprite (540, 960)", game.Show());
				Assert.Equal("ON", game.Text("soundText"));
				// Closing and reopening the panel shows the saved OFF for sound.
				game.Do("click soundButton", "click settingCloseButton", "wait 2", "click settingButton", "wait 2");
				Assert.Equal("OFF", game.Text("soundText"));
				Assert.True(Cyvotor_AudioManager.musiceOff && Cyvotor_AudioManager.soundOff);
				game.Do("click musicButton", "click soundButton", "wait 0.1");
				Assert.Equal("ON", game.Text("musicText"));
				Assert.Equal("ON", game.Text("soundText"));
			}
			finally
			{
				Cyvotor_AudioManager.musiceOff = Cyvotor_AudioManager.soundOff = false;
			}
		}
	}
}
