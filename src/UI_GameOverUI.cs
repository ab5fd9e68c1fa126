/*
 * The game-over panel. Show runs at most once until Hide: it shows an interstitial ad, takes one
 * life and saves, slides the panel in, sets the level label, stops the music and plays a jingle.
 * Update refreshes the lives display every frame and deactivates the object once it is hidden and
 * its tween has stopped. Home loads the "Level" scene, while restart loads "Game" or opens the
 * energy store when no lives are left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_GameOverUI : MonoBehaviour {
	/// <summary>
	/// Static guard, so a repeated Show while open neither deducts another life nor replays the ad.
	/// </summary>
	private static bool isShow=false;
	private static UI_GameOverUI _inter = null;
	public static UI_GameOverUI inter {
		get {
			return _inter;
		}
	}

	public Text levelLabel;
	public Text targetScoreLabel;
	public Text energyLabel;
	public Text energyCountLabel;

	public Cyvotor_PositionTween tweenPosition;

	public GameObject background;

	public UI_GameUI_TargetItemUI targetIcon;
	public GameObject targetIconRoot;
	private List<Cyvotor_ScaleTween> targetIconTweenScales=new List<Cyvotor_ScaleTween>();

	public GUI_Button homeButton;
	public GUI_Button restartButton;

	private Vector3 hidePosition = new Vector3 (0, 2000, 0);
	private Vector3 showPosition = Vector3.zero;

	void Awake()
	{
		_inter = this;
		isShow = false;
		homeButton.SetNewListener (homeButton_OnClick);
		restartButton.SetNewListener (restartButton_OnClick);
		// Called in Awake, so the panel starts by tweening toward its hidden position.
		Hide ();
	}

	void Update()
	{
		energyCountLabel.text = PlayerDataManager.inter.lives.ToString();
		// Shows "Full" only at exactly maxLives; otherwise it shows the countdown to the next
		// life.
		if (PlayerDataManager.inter.lives == PlayerDataManager.maxLives) {
			energyLabel.text = "Full";
		} else {
			energyLabel.text = Cyvotor_GameTool.TimeString (PlayerDataManager.getLivesTime - TimeManager.inter.getLastLivesTimeSpace, 2);
		}
		if (!isShow) {
			if (!tweenPosition.enabled) {
				gameObject.SetActive (false);
			}
		}
	}

	private void homeButton_OnClick(GameObject go)
	{
		UI_LoadingUI.LoadLevel ("Level");
	}

	private void restartButton_OnClick(GameObject go)
	{
		// With no lives left, restart opens the energy store instead of reloading.
		if (PlayerDataManager.inter.lives <= 0) {
			UI_StoreUI.ShowPage (UI_StoreUI.StorePage.EnergyPage);
		} else {
			UI_LoadingUI.LoadLevel ("Game");
		}
	}

	public static void Show()
	{
		if (isShow) {
			return;
		}
		ADManager.ShowInterstitial ();
		// A life is taken and saved each time the panel actually opens.
		PlayerDataManager.inter.lives-=1;
		PlayerDataManager.inter.Save ();
		inter.gameObject.SetActive (true);
		inter.tweenPosition.fromVector = inter.hidePosition;
		inter.tweenPosition.toVector = inter.showPosition;
		inter.tweenPosition.Play ();

		inter.background.SetActive (true);

		inter.levelLabel.text = (GameController.getGameLevel.levelID + 1).ToString ();

		Cyvotor_AudioManager.inter.StopMusice ();

		Cyvotor_AudioManager.inter.Play ("WinLoseJingles_Honkey Tonk_002");
		isShow = true;
	}

	private static void PlayShowTargetIconAudio()
	{
	}

	public static void Hide()
	{
		inter.tweenPosition.fromVector = inter.showPosition;
		inter.tweenPosition.toVector = inter.hidePosition;
		inter.tweenPosition.Play ();

		inter.background.SetActive (false);
		// Hides every scale-tween entry in the list so that none remain visible on the next Show.
		for (int i = 0; i < inter.targetIconTweenScales.Count; i++) {
			inter.targetIconTweenScales [i].gameObject.SetActive (false);
		}
		isShow = false;
		
	}

	public void OnUIFishing()
	{
		if (!isShow) {
			gameObject.SetActive (false);
		}
	}
}
