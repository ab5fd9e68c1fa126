/*
 * The out-of-moves offer. Show slides it in, unless extra moves were already granted on this
 * instance, in which case it goes straight to UI_GameOverUI. Watching a video, within a daily cap,
 * or paying 9 diamonds both lead to Add5Moves. Add5Moves adds 5 moves or lowers getGameTime by 15,
 * returns the game to play, hides the panel and sets isGetAddStep. Closing hides the panel and
 * shows the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameOver_AddStepUI : MonoBehaviour {
	private static bool isShow = false;
	private static UI_GameOver_AddStepUI _inter = null;
	public static UI_GameOver_AddStepUI inter {
		get {
			return _inter;
		}
	}

	public GameObject background;
	public Cyvotor_PositionTween tweenPosition;
	public Text levelLabel;
	public Text getCountText;
	public Image getIconImage;

	public GUI_Button watchVideoButton;
	public GUI_Button get3MovesButton;
	public GUI_Button closeButton;

	private Vector3 hidePosition = new Vector3 (0, 2000, 0);
	private Vector3 showPosition = Vector3.zero;
	/// <summary>
	/// Set once moves are granted; nothing here clears it, so later Show calls skip the offer for
	/// this instance.
	/// </summary>
	private bool isGetAddStep;

	// Use this for initialization
	void Awake () {
		// The instance is set in Awake, while the buttons are wired and the panel hidden in Start.
		_inter = this;
	}

	// Use this for initialization
	void Start () {
		watchVideoButton.SetNewListener (watchVideoButton_OnClick);
		get3MovesButton.SetNewListener (get3MovesButton_OnClick);

		closeButton.SetNewListener (closeButton_OnClick);
		Hide ();
	}

	// Update is called once per frame
	void Update () {
		if (!isShow) {
			if (!tweenPosition.enabled) {
				gameObject.SetActive (false);
			}
		}
	}

	private void watchVideoButton_OnClick(GameObject go)
	{
		// Once the daily video count reaches maxVideoGetMovesCount, the button does nothing.
		if (PlayerDataManager.inter.playerNewDayData.videoGetMoves >= PlayerDataManager.maxVideoGetMovesCount) {
			return;
		}
		ADManager.ShowVideo ();
		PlayerDataManager.inter.playerNewDayData.videoGetMoves++;
		PlayerDataManager.inter.Save ();
		Add5Moves ();
	}

	private void get3MovesButton_OnClick(GameObject go)
	{
		// Costs 9 diamonds, e.g. 10 leaves 1; with fewer the diamond store page opens and nothing
		// is granted.
		if (PlayerDataManager.inter.diamond >= 9) {
			PlayerDataManager.inter.diamond -= 9;
			PlayerDataManager.inter.Save ();
			Add5Moves ();
		} else {
			UI_StoreUI.ShowPage (UI_StoreUI.StorePage.DiamaondPage);
		}
	}

	private void closeButton_OnClick(GameObject go)
	{
		Hide ();
		UI_GameOverUI.Show ();
	}

	private void Add5Moves()
	{
		// Move-limited levels gain 5 steps, and time-limited levels have getGameTime lowered by
		// 15; any other limit type only resumes the game.
		switch (GameController.inter.gameLevel.levelLimit) {
		case GameLevelLimitType.Moves:
			GameController.inter.onGameStepChange (5);
			break;
		case GameLevelLimitType.Time:
			GameController.gamingData.getGameTime -= 15;
			break;
		default:
			break;
		}
		// Sets the game status and then the gaming status, putting the game back into play after
		// the grant.
		GameController.inter.SetGameStatus (GameStatus.InGaming);
		GameController.inter.SetGamingStatus (GamingStatus.RoundOver);
		Hide ();
		Cyvotor_AudioManager.inter.Play ("PUZZLE_Success_Guitar_1_Fast_Three_Note_Climb_Dry_stereo");
		isGetAddStep = true;
	}

	public static void Show()
	{
		if (!inter.isGetAddStep) {
			inter.tweenPosition.fromVector = inter.hidePosition;
			inter.tweenPosition.toVector = inter.showPosition;
			inter.tweenPosition.Play ();

			inter.gameObject.SetActive (true);
			inter.levelLabel.text = (GameController.getGameLevel.levelID + 1).ToString ();
			isShow = true;
			inter.background.SetActive (true);

			// The label matches what Add5Moves grants for this level's limit type.
			switch (GameController.inter.gameLevel.levelLimit) {
			case GameLevelLimitType.Moves:
				inter.getCountText.text = "X5 Moves";
				break;
			case GameLevelLimitType.Time:
				inter.getCountText.text = "Time +15";
				break;
			default:
				break;
			}
		}else {
			UI_GameOverUI.Show ();
		}
	}

	public static void Hide()
	{
		inter.tweenPosition.fromVector = inter.showPosition;
		inter.tweenPosition.toVector = inter.hidePosition;
		inter.tweenPosition.Play ();
		isShow = false;
		inter.background.SetActive (false);
	}

	public void OnUIFishing()
	{
		if (!isShow) {
		}
	}
}
