/*
 * Drives booster use during play. Four booster buttons are built from the level's boosters.
 * Picking one the player owns switches the game to booster choice, hides the booster bar and shows
 * a Yes/No panel with a marker on a target lattice. Update steps a small state machine once per
 * frame, and lattice clicks move the marker. Yes spends one booster on the marked lattice, and No
 * returns to player input.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameBoosterUI : MonoBehaviour
{

	public enum UI_GameBoosterUIType
	{
		ShowBooster,	//顯示道具層
		HideBooster,	//隱藏道具層
		ShowSelect,		//顯示錨點
		HideSelect		//隱藏錨點
	}

	private UI_GameBoosterUIType type;
	public GameObject propsObjectUIRoot;
	public GameObject selectUI;
	public GameObject selectIcon;

	//道具介面
	public Transform propsUIGrid;
	public GUI_Button yesButton;
	public GUI_Button noButton;
	public UI_ShowPropsInfoUI propObjectUI;
	private UI_ShowPropsInfoUI curSelectUI;
	private Lattice curSelectLattice;
	// Use this for initialization
	void Start ()
	{
		selectUI.gameObject.SetActive (false);
		yesButton.SetNewListener (yesButton_OnClick);
		noButton.SetNewListener (noButton_OnClick);

		GameController.inter.onMouseClickLattice += OnLatticeClick;
		selectIcon.SetActive (false);

		// There are always four slots, and each index takes its booster from the current level.
		for (int i = 0; i < 4; i++) {

			GameBooster newGameBooster = GameController.inter.gameLevel.GetGameBooster (i);

			UI_ShowPropsInfoUI newUIProps = null;

			GameObject newUIPropsObj = Instantiate (this.propObjectUI.gameObject, propsUIGrid);
			newUIProps = newUIPropsObj.GetComponent<UI_ShowPropsInfoUI> ();
			newUIProps.SetPropsData (newGameBooster);
			newUIProps.GetComponent<GUI_Button> ().SetNewListener (OnPropUI_OnClick);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		switch (type) {
		// HideBooster is set when a booster is picked, and the next frame shows the select panel
		// and moves to ShowSelect.
		case UI_GameBoosterUIType.HideBooster:
			selectUI.gameObject.SetActive (true);
			type = UI_GameBoosterUIType.ShowSelect;
			break;
            
		case UI_GameBoosterUIType.HideSelect:
			propsObjectUIRoot.gameObject.SetActive (true);
			break;
            
		case UI_GameBoosterUIType.ShowSelect:
			// The marker is turned on once per selection and starts on a random standard lattice,
			// and the player can then tap another.
			if (!selectIcon.activeSelf) {
				selectIcon.SetActive (true);
				OnLatticeClick (GameController.inter.GetRandomStandardLattice ());
			}
			break;
		}
	}

	void yesButton_OnClick (GameObject go)
	{
		// With no standard bubble to mark, Yes waits for a tapped one.
		if (curSelectLattice == null)
			return;
		// The count is lowered and saved before the booster is applied.
		curSelectUI.getGameBooster.playerOwnCount--;
		curSelectUI.getGameBooster.Save ();
		
		GameController.inter.UseGameBooster (curSelectUI.getGameBooster, curSelectLattice);
        HideSelectUI ();
	}

	void noButton_OnClick (GameObject go)
	{
		HideSelectUI ();
		GameController.inter.SetGamingStatus (GamingStatus.PlayerInput);

	}

	void HideSelectUI ()
	{
		selectUI.gameObject.SetActive (false);
		type = UI_GameBoosterUIType.HideSelect;
		selectIcon.SetActive (false);
	}

	void OnPropUI_OnClick (GameObject go)
	{
		if (GameController.inter.getGamingStatus == GamingStatus.PlayerInput) {
			UI_ShowPropsInfoUI propUI = go.GetComponent<UI_ShowPropsInfoUI> ();

			if (propUI.getGameBooster == null) { 
				return;
			}

			// With none owned, the button's own click handler runs instead of the selection.
			if (propUI.getGameBooster.playerOwnCount > 0) {

				GameController.inter.SetGamingStatus (GamingStatus.ChooseGameBooster);
				curSelectUI = propUI;
            
				propsObjectUIRoot.gameObject.SetActive (false);
				type = UI_GameBoosterUIType.HideBooster;

			} else {
				propUI.OnClick ();
			}
		}
	}

	void OnLatticeClick (Lattice thisLattice)
	{
		curSelectLattice = thisLattice;
		// The selection is stored even while the marker is hidden, but the marker moves only when
		// it is visible and the lattice is not null.
		if (selectIcon.activeSelf && thisLattice != null) {
			selectIcon.transform.position = GameController.inter.GetLatticeWorldPosition (thisLattice);
		}
	}
}
