/*
 * Checks the rules for the store, lives, rewarded videos, the spin wheel and the daily reset. Each
 * test launches the game on a saved-preferences text from Prefs, walks to the map with ToMap and
 * clicks through pages. It then reads the shown text, PlayerPrefs and PlayerDataManager.inter.
 * Prefs writes tab-separated key, type and value lines. Its two time keys are DateTime.Now minus a
 * number of seconds, so the game sees lives gained, or an app opened, that long ago. Several tests
 * set counters on PlayerDataManager.inter right after launch to sit one below a daily cap or at
 * it.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Daily reset, lives refill, store, full lives, rewarded videos, spin wheel.
/// </summary>
public class StoreTests
{
	// A saved player who has opened the game before; times as TimeManager writes them (current culture).
	const string FreshDay = "Player_SpinWheelCount\tint\t2\nBuyDailyDiamondGoods\tint\t1\n";

	/// <summary>
	/// livesAgo and openedAgo are seconds in the past. day supplies the daily-counter lines and
	/// defaults to FreshDay.
	/// </summary>
	static string Prefs(int lives, int diamonds, int livesAgo = 0, int openedAgo = 0, string day = FreshDay)
	{
		return "FirstOpened\tstring\tIsOpened\n"
			+ "LastGetLivesTime\tstring\t" + DateTime.Now.AddSeconds(-livesAgo).ToString() + "\n"
			+ "LastOpenAppTime\tstring\t" + DateTime.Now.AddSeconds(-openedAgo).ToString() + "\n"
			+ "PlayerLives\tint\t" + lives + "\nPlayerDiamond\tint\t" + diamonds + "\n"
			+ "GameBoosterOwnCountClearLattice\tint\t2\n" + day;
	}

	static void ToMap(Launch game)
	{
		// One second for the title, then two seconds for the map scene to load after startButton.
		game.Do("wait 1", "click startButton", "wait 2");
	}

	[Fact]
	public void DiamondGoodsGiveTheirBonusAndTooFewDiamondsOpenTheDiamondPage()
	{
		// 12 diamonds: the 3-hammer goods cost 9 (12 to 3), and the saved hammer count of 2 rises
		// to 5.
		using (Launch game = new Launch(1, Prefs(5, 12)))
		{
			ToMap(game);
			game.Do("click storeButton", "wait 1");
			Assert.Equal("3 Hammers", game.Text("goodsNameText1"));
			game.Do("click payButton1", "wait 0.5");
			Assert.Equal("Purchase successful", game.Text("successfulUI"));
			Assert.Equal("3", game.Text("getCount"));
			Assert.Equal("3", game.Text("diamText"));
			Assert.Equal(5, PlayerPrefs.GetInt("GameBoosterOwnCountClearLattice"));
			// The 3 s wait clears the success popup. The second buy at 3 diamonds charges nothing
			// and opens the diamond page instead of a popup.
			game.Do("wait 3", "click payButton1", "wait 0.5");
			Assert.Equal("3", game.Text("diamText"));
			Assert.Equal("50 Diamonds", game.Text("goodsNameText1"));
			Assert.Null(game.Text("successfulUI"));
		}
	}

	[Fact]
	public void MoneyGoodsEndUnpaidWithTheFailurePopupAndAUsableStoreAndPaidGiveTheBonus()
	{
		using (Launch game = new Launch(1, Prefs(5, 0)))
		{
			ToMap(game);
			// With payForTests off, the money goods fail: no reward count is shown, diamonds stay
			// 0 and no pay icon turns grey.
			game.Do("click diamButton", "wait 1", "click payButton1", "wait 0.5");
			Assert.Equal("Purchase failed", game.Text("failedUI"));
			Assert.Null(game.Text("getCount"));
			Assert.Equal("0", game.Text("diamText"));
			Assert.DoesNotContain(game.Show(), l => l.EndsWith("[Gray]") && l.Contains("payIcon"));
			// payForTests is static, so it is cleared in finally to keep later tests on the
			// failing path.
			try {
				Billing.BillingStore.payForTests = true;
				game.Do("wait 3", "click payButton2", "wait 0.5");
			} finally {
				Billing.BillingStore.payForTests = false;
			}
			Assert.Equal("Purchase successful", game.Text("successfulUI"));
			Assert.Equal("120", game.Text("diamText"));
		}
	}

	[Fact]
	public void DailyDealIsBoughtOnceThenGreys()
	{
		// 30 diamonds: the daily deal costs 5, gives 2000 coins and then greys its icon.
		using (Launch game = new Launch(1, Prefs(5, 30)))
		{
			ToMap(game);
			game.Do("click diamButton", "wait 1");
			Assert.DoesNotContain(game.Show(), l => l.StartsWith("Image payIconDaily") && l.EndsWith("[Gray]"));
			game.Do("click payButtonDaily", "wait 0.5");
			Assert.Equal("2000", game.Text("coinText"));
			Assert.Equal("25", game.Text("diamText"));
			Assert.Contains(game.Show(), l => l.StartsWith("Image payIconDaily") && l.EndsWith("[Gray]"));
			// A second click changes neither coins nor diamonds, and the saved daily flag has gone
			// from 1 to 0.
			game.Do("wait 3", "click payButtonDaily", "wait 0.5");
			Assert.Equal("2000", game.Text("coinText"));
			Assert.Equal("25", game.Text("diamText"));
			Assert.Equal(0, PlayerPrefs.GetInt("BuyDailyDiamondGoods"));
		}
	}

	[Fact]
	public void LivesPageBuysFullLivesForDiamondsOrOpensTheDiamondPage()
	{
		// 3 lives, the last gained 600 s ago, and 15 diamonds. Full lives cost 10, and live4 is
		// grey because only three lives are held.
		using (Launch game = new Launch(1, Prefs(3, 15, 600)))
		{
			ToMap(game);
			game.Do("click lifeButton", "wait 1");
			Assert.Equal("10", game.Text("livesPriceText"));
			Assert.Contains(game.Show(), l => l.StartsWith("Image live4") && l.EndsWith("[Gray]"));
			game.Do("click buyLiveButton", "wait 0.5");
			Assert.True(PlayerDataManager.inter.isFullLives);
			Assert.Equal("FULL", game.Text("nextLiveTime"));
			Assert.Equal("5", game.Text("diamText"));
			// At 5 diamonds the second buy opens the diamond page and charges nothing.
			game.Do("click buyLiveButton", "wait 0.5");
			Assert.Equal("5", game.Text("diamText"));
			Assert.Null(game.Text("livesPriceText"));
			Assert.Equal("50 Diamonds", game.Text("goodsNameText1"));
		}
	}

	[Fact]
	public void StoreAndLivesVideosRewardUntilTheirDailyCaps()
	{
		using (Launch game = new Launch(1, Prefs(3, 0, 600)))
		{
			ToMap(game);
			// Each counter sits one below its cap, so the first video pays and the second is
			// refused. That gives 1 diamond with 0 watches left, and lives go from 3 to 4 only
			// once.
			PlayerDataManager.inter.playerNewDayData.videoGetDiamond = PlayerDataManager.maxVideoGetDiamondCount - 1;
			PlayerDataManager.inter.playerNewDayData.videoGetLives = PlayerDataManager.maxVideoGetLivesCount - 1;
			game.Do("click diamButton", "wait 1", "click watchVideoGetDiamondUI_WatchButton", "wait 0.5",
				"click watchVideoGetDiamondUI_WatchButton", "wait 0.5");
			Assert.Equal("1", game.Text("diamText"));
			Assert.Equal("0", game.Text("countText"));
			game.Do("click storeCloseButton", "wait 1", "click lifeButton", "wait 1",
				"click watchVideoButton", "wait 0.5", "click watchVideoButton", "wait 0.5");
			Assert.Equal("4", game.Text("lifeIconText"));
			Assert.Equal(PlayerDataManager.maxVideoGetLivesCount, PlayerPrefs.GetInt("Player_VideoGetLives"));
		}
	}

	// Out of moves in level 1 (shots straight up), then the continue offer's video.
	static void PlayOutOfMovesAndWatch(Launch game)
	{
		ToMap(game);
		game.Do("click Level1", "wait 1", "click playButton", "wait 6");
		// Twenty shots 3 s apart use up level 1's moves, and then the continue offer shows X5
		// Moves.
		for (int i = 0; i < 20; i++)
			game.Do("press 540 1700", "release 540 1700", "wait 3");
		Assert.Equal("X5 Moves", game.Text("getCountText"));
		game.Do("click watchVideoButton", "wait 2");
	}

	[Fact]
	public void ContinueOfferVideoGivesFiveMovesWithinItsDailyCap()
	{
		using (Launch game = new Launch(1, Prefs(5, 0)))
		{
			PlayOutOfMovesAndWatch(game);
			Assert.Equal("5", game.Text("movesLabel"));
			Assert.Null(game.Text("getCountText"));
			Assert.Equal(1, PlayerPrefs.GetInt("Player_VideoGetMoves"));
			// One shot spends one of the five granted moves.
			game.Do("press 540 1700", "release 540 1700", "wait 3");
			Assert.Equal("4", game.Text("movesLabel"));

			game.Relaunch();
			game.Do("wait 1");
			// With the counter forced to its cap, the video grants nothing: moves stay 0 and the
			// offer stays up.
			PlayerDataManager.inter.playerNewDayData.videoGetMoves = PlayerDataManager.maxVideoGetMovesCount;
			PlayOutOfMovesAndWatch(game);
			Assert.Equal("0", game.Text("movesLabel"));
			Assert.Equal("X5 Moves", game.Text("getCountText"));
		}
	}

	// The slot the wheel came to rest under: each of the 8 spans 45 degrees, the jitter is within 18.
	static GameBonusData RestingSlot()
	{
		UI_SpinWheelUI wheel = UI_SpinWheelUI.instance;
		// For example, 100 degrees gives 100/45 = 2.22, which rounds to slot 2. 350 degrees gives
		// 7.78, which rounds to 8, and % 8 wraps it to slot 0.
		int slot = Mathf.RoundToInt(wheel.wheel.localEulerAngles.z / 45f) % 8;
		return UI_SpinWheelUI.curBonusData[slot];
	}

	[Fact]
	public void WheelGrantsWhereItStopsThenVideoSpinThenPaidSpinThenDiamondPage()
	{
		using (Launch game = new Launch(1, Prefs(5, 10)))
		{
			ToMap(game);
			// One free spin is left, so the loop meets the free face, then the video face, then
			// the paid face.
			PlayerDataManager.inter.playerNewDayData.spinWheelCount = 1;
			game.Do("click spinButton", "wait 1");
			Assert.Equal("Spin", game.Text("spinButton_SpinUI"));
			string[] spins = { "spinButton_SpinUI", "spinButton_VideoUI", "spinButton_BuySpinUI" };
			foreach (string face in spins)
			{
				Assert.NotNull(game.Text(face));
				int coins = PlayerDataManager.inter.coin, diamonds = PlayerDataManager.inter.diamond;
				// 12 s covers the whole spin and the stop.
				game.Do("click wheelSpinButton", "wait 12");
				GameBonusData prize = RestingSlot();
				Assert.Equal("X" + prize.count, game.Text("bonusText"));
				Assert.Equal(coins + (prize.type == BonusType.Coin ? prize.count : 0), PlayerDataManager.inter.coin);
				// The paid face takes 10 diamonds on top of whatever the prize adds, while coins
				// only ever gain.
				diamonds += (prize.type == BonusType.Diamond ? prize.count : 0) - (face == "spinButton_BuySpinUI" ? 10 : 0);
				Assert.Equal(diamonds, PlayerDataManager.inter.diamond);
				game.Do("click bonusUI", "wait 1");
			}
			Assert.Equal(1, PlayerPrefs.GetInt("Player_VideoGetSpinWheel"));
			Assert.Equal("Buy a spin", game.Text("spinButton_BuySpinUI"));
			// 9 is one short of the 10 a paid spin costs, so the click opens the diamond page and
			// leaves diamonds at 9.
			PlayerDataManager.inter.diamond = 9;
			game.Do("click wheelSpinButton", "wait 1");
			Assert.Equal("9", game.Text("diamText"));
			Assert.Equal("50 Diamonds", game.Text("goodsNameText1"));
		}
	}

	[Fact]
	public void LivesComeBackEvery1800SecondsAndTheTimerRestarts()
	{
		// 2 lives, last gained 3700 s ago. Two full 1800 s periods give 4 lives, and the leftover
		// 100 s are dropped because the timer restarts at 30:00.
		using (Launch game = new Launch(1, Prefs(2, 0, 3700)))
		{
			ToMap(game);
			Assert.Equal("4", game.Text("lifeIconText"));
			Assert.Matches("^(30:00|29:5[0-9])$", game.Text("lifeText"));
		}
		// 3 lives gained 600 s ago: no life is due yet, and 1800 − 600 = 1200 s shows as 20:00.
		using (Launch game = new Launch(1, Prefs(3, 0, 600)))
		{
			ToMap(game);
			Assert.Equal("3", game.Text("lifeIconText"));
			Assert.Matches("^(20:00|19:5[0-9])$", game.Text("lifeText"));
		}
	}

	[Fact]
	public void ALaunchADayAfterTheLastOpenResetsTheDailyCounters()
	{
		string used = "Player_VideoGetDiamond\tint\t10\nPlayer_VideoGetLives\tint\t10\nPlayer_VideoGetMoves\tint\t10\n"
			+ "Player_VideoGetSpinWheel\tint\t1\nPlayer_SpinWheelCount\tint\t0\nBuyDailyDiamondGoods\tint\t0\n";
		// The last open was 25 h ago, more than a day, and every counter was used up. The launch
		// brings back 2 spins, 1 daily deal and zero videos, and writes the spin count back to
		// prefs.
		using (Launch game = new Launch(1, Prefs(5, 0, 0, 25 * 3600, used)))
		{
			ToMap(game);
			PlayerDataManager.PlayerNewDayData day = PlayerDataManager.inter.playerNewDayData;
			Assert.Equal(2, day.spinWheelCount);
			Assert.Equal(1, day.buyDailyDiamondGoods);
			Assert.Equal(0, day.videoGetDiamond + day.videoGetLives + day.videoGetMoves + day.videoGetSpinWheel);
			Assert.Equal(2, PlayerPrefs.GetInt("Player_SpinWheelCount"));
		}
	}
}
