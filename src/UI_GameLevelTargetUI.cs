/*
 * A single panel that previews a level before play. Awake stores the instance that the static Show
 * and Hide use, and Start hides it. Show fills in the label, stars and goal, passes the level to
 * GameController.SetGameLevel and slides the panel in. Hide slides it out, and Update deactivates
 * the object once that tween has stopped. Play loads the "Game" scene through the loading UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameLevelTargetUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so Show and Hide need Awake to have run on this object first.
	/// </summary>
	private static UI_GameLevelTargetUI _inter;
	private bool isShow;
	public GameObject background;
	public Text levelLabel;
	public Image[] levelStars;
	public Image targetIcon;
	public Text targetText;

	public Sprite clearAllItemIcon;
	public Sprite saveItemIcon;
	public Sprite openTopIcon;

	public GUI_Button playButton;
	public GUI_Button closeButton;
	/// <summary>
	/// 2000 units above the shown position, so the panel slides in from above.
	/// </summary>
	private Vector3 hidePosition = new Vector3 (0, 2000, 0);
	private Vector3 showPosition = Vector3.zero;

	public Cyvotor_PositionTween tweenPosition;

	public static UI_GameLevelTargetUI inter {
		get {
			return _inter;
		}
	}

	private GameLevel showLevel;
	public GameLevel curShowLevel {
		get {
			return showLevel;
		}
	}

	void Awake()
	{
		_inter = this;
		playButton.SetNewListener (PlayButton_OnClick);
		closeButton.SetNewListener (closeButton_OnClick);
	}

	// Use this for initialization
	void Start () {
		Hide ();
	}

	/// <summary>
	/// Deactivation waits for the hide tween to finish so that the slide-out stays visible.
	/// </summary>
	void Update () {
		if (!isShow) {
			if (!tweenPosition.enabled) {
				gameObject.SetActive (false);
			}
		}
	}

	private void PlayButton_OnClick(GameObject go)
	{
		UI_LoadingUI.LoadLevel ("Game");
	}

	private void closeButton_OnClick(GameObject go)
	{
		Hide ();
	}

	public static void Show(GameLevel level)
	{
		// Activated first so that Update runs again and the tween can play.
		inter.gameObject.SetActive (true);

		inter.tweenPosition.fromVector = inter.hidePosition;
		inter.tweenPosition.toVector = inter.showPosition;
		inter.tweenPosition.Play ();

		inter.background.SetActive (true);

		inter.showLevel = level;

		// levelID counts from zero, so level 0 is shown as "1".
		inter.levelLabel.text = (level.levelID + 1).ToString ();

		GameController.SetGameLevel (level);

		Cyvotor_AudioManager.inter.Play ("PUZZLE_Success_Harp_Three_Note_Fast_Wet_stereo");
		// The first starCount star images are shown normally and the rest grayed, e.g. 3 images
		// and 2 stars give two normal and one gray; with no stars all of them are hidden.
		if (level.starCount > 0) {
			for (int i = 0; i < inter.levelStars.Length; i++) {
				if (i < level.starCount) {
					inter.levelStars [i].GetComponent<GUI_Materials>().CancelGrayShader ();
				} else {
					inter.levelStars [i].GetComponent<GUI_Materials>().SetGrayShader ();
				}
				inter.levelStars [i].gameObject.SetActive (true);
			}
		} else {
			for (int i = 0; i < inter.levelStars.Length; i++) {
				inter.levelStars [i].gameObject.SetActive (false);
			}
		}

		switch (level.completeType) {
		case GameLevelCompleteType.ClearAllItem:
			inter.targetText.text = "Clear all Items!";
			inter.targetIcon.sprite = inter.clearAllItemIcon;
			break;
		case GameLevelCompleteType.SaveItem:
			inter.targetText.text = "Save Birds!";
			inter.targetIcon.sprite = inter.saveItemIcon;
			break;
		case GameLevelCompleteType.OpenTop:
			inter.targetText.text = "Open the path!";
			inter.targetIcon.sprite = inter.openTopIcon;
			break;
		// Any other goal type keeps the text and icon from the previous Show.
		default:
			break;
		}

		inter.isShow = true;

	}

	public static void Hide()
	{
		inter.tweenPosition.fromVector = inter.showPosition;
		inter.tweenPosition.toVector = inter.hidePosition;
		inter.tweenPosition.Play ();
		inter.background.SetActive (false);

		Cyvotor_AudioManager.inter.Play ("PUZZLE_Success_Guitar_1_Fast_Three_Note_Climb_Dry_stereo");
		inter.isShow = false;
	}
}
