/*
 * Runs startup once: it keeps the screen awake, raises the frame-rate target, initialises time and
 * player data, and loads boosters. On a first launch it grants full lives and two of each booster
 * and saves them. It then loads the Start scene and starts ads, analytics and cross-promotion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InitScript : MonoBehaviour {
	public GameBoosterManager gameBoosterManager;


	void Start () {
		Screen.sleepTimeout = -1;
		Application.targetFrameRate = 300;
		TimeManager.inter.Init ();
		PlayerDataManager.inter.Init ();
		if (gameBoosterManager != null) {
			gameBoosterManager.Load ();
		}
        
		// An empty FirstOpened key marks a first launch, and setting it at the end keeps this
		// block from running again.
		if (string.IsNullOrEmpty (PlayerPrefs.GetString ("FirstOpened"))) {
			PlayerDataManager.inter.lives = PlayerDataManager.maxLives;
			PlayerDataManager.inter.playerNewDayData.Reset ();

			if (gameBoosterManager != null) {
				for (int i = 0; i < gameBoosterManager.boosterCount; i++) {
					gameBoosterManager.GetBooster (i).playerOwnCount = 2;
				}
				gameBoosterManager.Save ();
			}
			PlayerDataManager.inter.Save ();
			PlayerPrefs.SetString("FirstOpened","IsOpened");
		}

		SceneManager.LoadScene ("Start");
		ADManager.inter.Init ();
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Goole Play");
		ZyManager.InitZYCrossPromotion ();

		Umeng.GA.StartLevel ("Cyvotor Bubble Game");
	}
}
