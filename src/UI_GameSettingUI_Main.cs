/*
 * The settings panel, registered as its singleton in Start and then deactivated. The sound and
 * music buttons flip static audio flags on Cyvotor_AudioManager and redraw their sprite and ON/OFF
 * text. Show snaps the panel off-screen and slides it down; Hide slides it back up; Update
 * deactivates the object once hidden and the tween has stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameSettingUI_Main : Cyvotor_SingletonObject<UI_GameSettingUI_Main> {

	public Cyvotor_PositionTween tweenPosition;
	public GUI_Button closeButton;
	public GUI_Button soundButton;
	public GUI_Button musicButton;
	public Sprite onButtonSprite;
	public Sprite offButtonSprite;

	private Vector3 showPosition = new Vector3 (0, 0, 0);
	/// <summary>
	/// 1540 units above the shown position, so the panel drops in from above.
	/// </summary>
	private Vector3 hidePosition = new Vector3 (0, 1540, 0);
	private bool isShow=false;

	// Use this for initialization
	void Start () {
		// The instance is set in Start rather than Awake, so Show through the instance needs Start
		// to have run.
		SetInstance (this);
		gameObject.SetActive (false);
		closeButton.SetNewListener (closeButton_OnClick);
		musicButton.SetNewListener (musicButton_OnClick);
		soundButton.SetNewListener (soundButton_OnClick);
		showMusicButton ();
		ShowSoundButton ();
	}

	void Update()
	{
		if (!isShow) {

			if (!tweenPosition.enabled) {
				gameObject.SetActive (false);
			}
		}
	}

	private void closeButton_OnClick(GameObject go)
	{
		Hide ();
	}

	private void musicButton_OnClick(GameObject go) {
		Cyvotor_AudioManager.musiceOff = !Cyvotor_AudioManager.musiceOff;
		showMusicButton ();
	}

	private void soundButton_OnClick(GameObject go) {
		Cyvotor_AudioManager.soundOff = !Cyvotor_AudioManager.soundOff;
		ShowSoundButton ();
	}

	private void showMusicButton()
	{
		// The button's target graphic is used as an Image so that its sprite can show the on or
		// off state.
		Image icon = musicButton.targetGraphic as Image;
		if (Cyvotor_AudioManager.musiceOff) {
			icon.sprite = offButtonSprite;
			musicButton.SetText ("OFF");
		} else {
			icon.sprite = onButtonSprite;
			musicButton.SetText ("ON");
		}
	}

	private void ShowSoundButton()
	{
		Image icon = soundButton.targetGraphic as Image;
		if (Cyvotor_AudioManager.soundOff) {
			icon.sprite = offButtonSprite;
			soundButton.SetText ("OFF");
		} else {
			icon.sprite = onButtonSprite;
			soundButton.SetText ("ON");
		}
	}

	public void Show()
	{
		gameObject.SetActive (true);
		// Snapping to the hidden position first makes each Show slide in from off-screen, even
		// when called while a hide tween is running.
		tweenPosition.transform.localPosition = hidePosition;
		tweenPosition.fromVector = hidePosition;
		tweenPosition.toVector = showPosition;
		tweenPosition.Play ();
		isShow = true;
		// The close button is visible only while the panel is open.
		closeButton.gameObject.SetActive (true);
	}

	public void Hide()
	{
		tweenPosition.fromVector = showPosition;
		tweenPosition.toVector = hidePosition;
		tweenPosition.Play ();
		isShow = false;
		closeButton.gameObject.SetActive (false);
	}
}
