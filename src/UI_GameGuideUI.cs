/*
 * Hosts the level's guide if it has one. Start clones the guide under this object, subscribes to
 * step and status changes, then hides itself until the game starts. The current tip shows while
 * the status is InGaming and hides when leaving it. Step -1 ends the guide unless it was already
 * shown.
 */
using UnityEngine;

public class UI_GameGuideUI : MonoBehaviour
{

	public GameGuide gameTipsInfo;
	private GameStatus curGameStatus;

	// Use this for initialization
	void Start () {

		if (GameController.getGameLevel.gameGuide != null) {

			GameController.inter.onGameStepChange += OnGameStepChange;
			GameController.inter.onGameStatusChange += OnGameStatusChange;

			GameObject newGameTips = Instantiate (GameController.getGameLevel.gameGuide.gameObject, transform);
			gameTipsInfo = newGameTips.GetComponent<GameGuide> ();
		} else {
			// Without a guide, the component never subscribes, so neither handler ever runs.
			this.enabled = false;
		}
		this.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGameStepChange (int changeStep)
	{
		if (gameTipsInfo.isShowed) {
			return;
		}

		//步驟為-1時顯示需結束的介面吧
		if (changeStep == -1) {
			gameTipsInfo.HideCurGameTip ();
			gameTipsInfo.OnFinsingStep ();
		}
	}

	void OnGameStatusChange (GameStatus changeGameStatus)
	{

		if (changeGameStatus == GameStatus.StartGame) {
			this.gameObject.SetActive (true);
		}

		if (changeGameStatus == GameStatus.InGaming) {
			gameTipsInfo.ShowCurGameTip ();
		} else if (curGameStatus == GameStatus.InGaming) {
			gameTipsInfo.HideCurGameTip ();
		}

		curGameStatus = changeGameStatus;
	}
}
