/*
 * Checks start-up and the map through Launch. A first launch writes starting lives, spin count and
 * boosters to PlayerPrefs, and values set on PlayerDataManager come back after Relaunch on the
 * same prefs file. A save with no booster counts still gives the starting 2. The map test walks
 * from the title to the map, then to a level panel and into the game; a locked level shows no
 * target.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Launch and relaunch, daily reset, title screen, level map and opening a level.
/// </summary>
public class LaunchAndMapTests
{
	[Fact]
	public void FirstLaunchGivesLivesAndBoostersAndRelaunchKeepsThem()
	{
		using (Launch game = new Launch())
		{
			game.Do("wait 1");
			Assert.Equal("Scene Start", game.Show()[0]);
			Assert.Equal(5, PlayerPrefs.GetInt("PlayerLives"));
			Assert.Equal(2, PlayerPrefs.GetInt("Player_SpinWheelCount"));
			Assert.Equal(2, PlayerPrefs.GetInt("GameBoosterOwnCountClearLattice"));
			// Set through the live data manager; reading them back after Relaunch shows they
			// reached the prefs file.
			PlayerDataManager.inter.lives = 3;
			PlayerDataManager.inter.diamond = 40;
			game.Relaunch();
			game.Do("wait 1");
			Assert.Equal(3, PlayerDataManager.inter.lives);
			Assert.Equal(40, PlayerDataManager.inter.diamond);
		}
		// A save with no booster count kept: each booster keeps its starting 2.
		using (Launch game = new Launch(1, "FirstOpened\tstring\tIsOpened\n"))
		{
			game.Do("wait 1");
			Assert.Equal(2, Resources.Load<GameBoosterManager>("GameBoosterManager").GetBooster(1).playerOwnCount);
		}
	}

	[Fact]
	public void StartButtonShowsTheMapWithLevelsLocksAndHeader()
	{
		using (Launch game = new Launch())
		{
			game.Do("wait 1", "click startButton", "wait 2");
			Assert.Equal("Scene Level", game.Show()[0]);
			Assert.Equal("5", game.Text("lifeIconText"));
			Assert.Equal("FULL", game.Text("lifeText"));
			Assert.Contains(game.Show(), l => l.StartsWith("Image closeObj levelLock") && l.EndsWith("[Gray]"));
			game.Do("click Level2", "wait 1");
			// Level2 is locked, so clicking it opens no panel.
			Assert.Null(game.Text("targetText"));
			game.Do("click Level1", "wait 1");
			Assert.Equal("Clear all Items!", game.Text("targetText"));
			game.Do("click playButton", "wait 3");
			Assert.Equal("Scene Game", game.Show()[0]);
			// Level1 is levelID 0.
			Assert.Equal(0, GameController.getGameLevel.levelID);
		}
	}
}
