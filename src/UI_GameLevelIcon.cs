/*
 * Fills one level-select button from a GameLevel. SetLevel loads the level's saved data, then
 * shows one of two looks. The open look has stars, a move or time icon and a normal button, and
 * the closed look has a grayed button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameLevelIcon : MonoBehaviour
{
	public Image iconBackground;
	public Image iconPan;
	public Text levelLabel;
	public Image[] stars;
	public GameObject openObj;
	public GameObject closeObj;
	public Sprite moveLevelSprite;
	public Sprite timeLevelSprite;
	private GameLevel thisGameLevel;
	private GUI_Button guiButton;

	public GameLevel getGameLevel {
		get {
			return thisGameLevel;
		}
	}

	void Start ()
	{
		guiButton = GetComponent<GUI_Button> ();
	}

	public void SetLevel (GameLevel setLevel)
	{
		thisGameLevel = setLevel;

		// levelID is zero-based, so level 0 is labelled 1.
		levelLabel.text = (setLevel.levelID+1).ToString();

		setLevel.LoadData ();

		if (setLevel.isUnlock) {

			openObj.SetActive (true);
			closeObj.SetActive (false);
			levelLabel.gameObject.SetActive (true);

			// Earned stars are shown in color and the rest grayed, so 2 stars of 3 leaves the
			// third gray. With zero stars, none are shown.
			if (setLevel.starCount > 0) {
				for (int i = 0; i < stars.Length; i++) {
					if (i < setLevel.starCount) {
						stars [i].GetComponent<GUI_Materials> ().CancelGrayShader ();
					} else {
						stars [i].GetComponent<GUI_Materials> ().SetGrayShader ();
					}
				}
			} else {
				for (int i = 0; i < stars.Length; i++) {
					stars [i].gameObject.SetActive (false);
				}
			}

			switch (setLevel.levelLimit) {

			case GameLevelLimitType.Moves:
				iconPan.sprite = moveLevelSprite;
				break;

			case GameLevelLimitType.Time:
				iconPan.sprite = timeLevelSprite;
				break;
			}

			// SetLevel may run before Start has cached the button, so it is fetched here if
			// needed.
			if (guiButton == null) {
				guiButton = GetComponent<GUI_Button> ();
			}
			guiButton.CancelGrayShader ();
		} else {

			openObj.SetActive (false);
			closeObj.SetActive (true);
			if (guiButton == null) {
				guiButton = GetComponent<GUI_Button> ();
			}
			guiButton.SetGrayShader ();
		}
	}
}
