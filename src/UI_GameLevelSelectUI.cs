/*
 * Builds and drives the level-select map. On the first Update it walks levelManager's groups and
 * lays out a background, a path segment and one icon per level for each shown group, recording the
 * last two unlocked icons. It then centres the drag panel and places the player icon. While the
 * static loadNewLevel flag is set and the loading screen is hidden, the player icon is tweened
 * from the previous to the current unlocked icon, and the level's target panel opens once the
 * tween stops. Every frame it hides far-off icons, refreshes the currency and lives text and
 * scrolls the path texture.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_GameLevelSelectUI : MonoBehaviour {

	[System.Serializable]
	public class GameLevelMapData
	{
		public UI_GameLevelLineInfo lineInfo;
		public Sprite background;
		public int groundID;
		public int height = 2000;
	}

	/// <summary>
	/// Read and cleared only by Update here; while true it also blocks levelIcon_OnClick and makes
	/// the player icon start on the previous unlocked icon.
	/// </summary>
	public static bool loadNewLevel = false;

	[Header("GameLevelManager")]
	public GameLevelManager levelManager;

	[Header("UI Setting")]
	public UI_GameLevelIcon levelIcon;
	public Transform gameLevelRoot;
	public Image backgroundObj;
	public GUI_DragPanel levelMapUI_DragPanel;

	[Header("TextBoxs")]
	public GUI_TextBox lifeTextBox;
	public GUI_TextBox coinTextBox;
	public GUI_TextBox diamTextBox;

	[Header("Buttons")]
	public GUI_Button storeButton;
	public GUI_Button spinButton;
	public GUI_Button giftButton;
	public GUI_Button settingButton;

	[Header("LeveMap Setting")]
	public GameLevelMapData[] gameLevelMapData;
	public LineRenderer lineRenderer;

	[Header("Other")]
	public Cyvotor_PositionTween playerIcon;
	public Transform sky;

	/// <summary>
	/// Filled by ShowGroupLevels in layout order and scanned by OnDragMove to cull icons.
	/// </summary>
	private List<UI_GameLevelIcon> levelIconList = new List<UI_GameLevelIcon> ();
	/// <summary>
	/// Vertical spacing in map-local units: group i is laid out at y = i * groupDistance, and each
	/// shown group adds it to mapLenght.
	/// </summary>
	public float groupDistance = 3000;
	/// <summary>
	/// Icons are created in group and level order, so curOpenLevelIcon ends as the last unlocked
	/// level and preOpenLevelIcon as the unlocked one created just before it.
	/// </summary>
	private Transform preOpenLevelIcon;
	private Transform curOpenLevelIcon;
	private bool isShow;

	public GameObject mapRoot;
	/// <summary>
	/// Added to once per shown group, on top of whatever value it starts with.
	/// </summary>
	public float mapLenght;
	/// <summary>
	/// Second phase of the new-level sequence: false means the walk tween has not started, true
	/// means it was started and the level opens once it stops.
	/// </summary>
	private bool playerIconIsMove;
	private UI_GameLevelIcon passGameLevelIcon;

	// Use this for initialization
	void Start() {
		// The text boxes open store pages and the buttons open the store, spin wheel or settings
		// panels; the gift handler does nothing.
		lifeTextBox.AddButtonListener (addEnergyButton_OnClick);
		diamTextBox.AddButtonListener (addDiamondButton_OnClick);
		coinTextBox.AddButtonListener (addCoinButton_OnClick);
			
		storeButton.SetNewListener (storeButton_OnClick);
		spinButton.SetNewListener (spinButton_OnClick);
		giftButton.SetNewListener (giftButton_OnClick);
		settingButton.SetNewListener (settingButton_OnClick);
	}

	// Update is called once per frame
	private void Update() {
		// Layout runs once, on the first Update, and is followed right away by a cull so
		// off-screen icons start hidden.
		if (!isShow) {
			ShowCurGameLevels ();
			isShow = true;

			OnDragMove ();
		} else {
			if (loadNewLevel) {
				// playerIcon.enabled is read as "tween still running"; the sequence waits for the
				// loading screen to hide and for the tween to stop before each step.
				if (UI_LoadingUI.getIsHide && !playerIcon.enabled)
				{
					if (playerIconIsMove) {
						loadNewLevel = false;
						levelIcon_OnClick(curOpenLevelIcon.gameObject);
					} else {
						Cyvotor_PositionTween positionTween = playerIcon.GetComponent<Cyvotor_PositionTween> ();
						positionTween.fromVector = preOpenLevelIcon.localPosition;
						positionTween.toVector = curOpenLevelIcon.localPosition;
						positionTween.Play ();
						playerIconIsMove = true;
					}
				}
			}
		}

		// Re-cull only while the panel is being dragged.
		if (levelMapUI_DragPanel.isMove) {
			OnDragMove ();
		}
			
		coinTextBox.SetText (PlayerDataManager.inter.coin.ToString ());
		diamTextBox.SetText (PlayerDataManager.inter.diamond.ToString ());

		string livesStr = PlayerDataManager.inter.lives.ToString ();
		string livesTimeStr = "FULL";
		// Below maxLives the text is a countdown of getLivesTime minus the time since the last
		// life; at or above it shows FULL.
		if (PlayerDataManager.inter.lives < PlayerDataManager.maxLives) {
			livesTimeStr = Cyvotor_GameTool.TimeString (PlayerDataManager.getLivesTime - TimeManager.inter.getLastLivesTimeSpace, 2);
		}

		lifeTextBox.SetText (livesTimeStr, livesStr);

		// Scrolls the path texture left at 0.1 per second and wraps back by 1 once it passes -1,
		// e.g. -0.995 minus 0.01 gives -1.005, which becomes -0.005.
		float offsetX = lineRenderer.material.mainTextureOffset.x - 0.1f * Time.deltaTime;
		if (offsetX < -1)
			offsetX++;
		lineRenderer.material.mainTextureOffset = new Vector2 (offsetX, 1);
	}

	/// <summary>
	/// An icon stays active only while its y in the drag panel's local space is within 1200 of the
	/// panel's origin; activeSelf is checked first so SetActive is called only when the state
	/// changes.
	/// </summary>
	private void OnDragMove()
	{
		for(int i = 0;i < levelIconList.Count; i++)
		{
			UI_GameLevelIcon icon = levelIconList [i];
			float posY = levelMapUI_DragPanel.transform.InverseTransformPoint(icon.transform.position).y;
			if (Mathf.Abs (posY) < 1200) {
				if (!icon.gameObject.activeSelf)
					icon.gameObject.SetActive (true);
			} else {
				if (icon.gameObject.activeSelf)
					icon.gameObject.SetActive (false);
			}
		}
	}

	private List<Vector3> lineRenderPositions = new List<Vector3> ();
	/// <summary>
	/// Collects every shown group's path points into lineRenderPositions, then resamples the joined
	/// path with iTween into evenly spaced line points.
	/// </summary>
	private void ShowCurGameLevels()
	{
		lineRenderPositions.Clear ();
		for(int i = 0;i < levelManager.groupCount; i++)
		{
			GameLevelGroup group = levelManager.GetGroup (i);
			if (group.useGroup)
				ShowGroupLevels (group, i);
		}

		Vector3[] pathNodes = lineRenderPositions.ToArray ();
		float length = iTween.PathLength (pathNodes);
		// About one point per 0.06 units of path length, e.g. a length of 3 gives 50 points.
		int pointCount = (int)(length / 0.06f);
		float percent = 0;
		lineRenderer.positionCount = pointCount;
		for (int i = 0; i < pointCount; i++) {
			// Point i sits at t = i/(pointCount-1), so the line runs from the path's start to its end.
			percent = pointCount > 1 ? (i * 1f / (pointCount - 1)) : 0;
			Vector3 pos = lineRenderer.transform.InverseTransformPoint (iTween.PointOnPath (pathNodes, percent));
			lineRenderer.SetPosition (i, pos);
		}
		// The texture repeats twice per unit of path length, e.g. 6 times along a path of length
		// 3.
		lineRenderer.material.mainTextureScale = new Vector2 (length * 2, 1);

		// Null only when no unlocked level was laid out; the player icon is then hidden.
		if (curOpenLevelIcon != null) {
			CenterOnLeveIcon (curOpenLevelIcon);
			// During a new-level load the icon starts on the previous unlocked level so that
			// Update can walk it forward.
			if (loadNewLevel) {
				playerIcon.transform.localPosition = preOpenLevelIcon.localPosition;
			} else
				playerIcon.transform.localPosition = curOpenLevelIcon.localPosition;
			// Drag limits from the total map length: with three shown groups 3000 apart, mapLenght
			// is 9000 and the first value is -9000 + 2400 = -6600.
			levelMapUI_DragPanel.SetMaxMin (-mapLenght+groupDistance*0.8f, 130);
			playerIcon.gameObject.SetActive (true);
		} else {
			playerIcon.gameObject.SetActive (false);
		}
	}

	private void ShowGroupLevels(GameLevelGroup levelGroup,int groupID)
	{
		// Group 0 is always laid out, even when not open.
		if (!levelGroup.isOpen && groupID>0) {
			//没有开放，并不是第一组，隐藏后续的组
			if (levelGroup.levelCount > 0) {
				// Each skipped group that has levels extends the path by a point 0.1 above the
				// last one collected, which needs an earlier group to have added points.
				lineRenderPositions.Add (lineRenderPositions [lineRenderPositions.Count - 1] + Vector3.up * 0.1f);
			}
			return;
		}
		mapLenght += groupDistance;

		UI_GameLevelLineInfo lineInfo = null;
		GameLevelMapData data = null;
		// Groups past the end of gameLevelMapData reuse entry 0's art and path.
		if (groupID < gameLevelMapData.Length) {
			data = gameLevelMapData [groupID];
		} else {
			data = gameLevelMapData [0];
		}

		if (data != null) {
			lineInfo = data.lineInfo;
		} else {
			lineInfo = gameLevelMapData [0].lineInfo;
		}
		Image curBackground = null;
		float height = groupID*groupDistance;
		// Group 0 reuses backgroundObj itself; each later group gets a clone at its own height,
		// moved to sibling index 0 so it draws behind the other children of mapRoot.
		if (groupID > 0) {
			GameObject go =  Instantiate (backgroundObj.gameObject, mapRoot.transform);
			go.transform.localPosition = new Vector3(0,height,0);
			go.transform.SetSiblingIndex (0);
			curBackground = go.GetComponent<Image> ();
		} else {
			curBackground = backgroundObj.GetComponent<Image> ();
		}
		curBackground.sprite = data.background;
		// Moved for each shown group, so the sky ends 500 above the last one.
		sky.localPosition = new Vector3 (0, height + 500, 0);
		// Only the y of this transformed point is used, to shift the group's stored path points up
		// to its height before they join the combined path.
		Vector3 pathOffset = lineRenderer.transform.TransformPoint (new Vector3 (0, height, 0));
		for (int i = 0; i < lineInfo.linePoints.Count; i++) {
			Vector3 point = lineInfo.linePoints [i];
			lineRenderPositions.Add(new Vector3 (point.x, point.y + pathOffset.y, point.z));
		}
	
		// Icons are placed on the unshifted path, and the group height is added to their local y
		// afterwards.
		Vector3[] pathNodes = lineInfo.linePoints.ToArray ();

		for (int i = 0; i < levelGroup.levelCount; i++) {
			GameLevel level = levelGroup.GetLevel (i);
			GameObject go = GameObject.Instantiate (levelIcon.gameObject, gameLevelRoot);
			levelIconList.Add (go.GetComponent<UI_GameLevelIcon>());
			UI_GameLevelIcon icon = go.GetComponent<UI_GameLevelIcon>();
			icon.SetLevel (level);
			icon.GetComponent<GUI_Button> ().SetNewListener (levelIcon_OnClick);

			// Levels are spread evenly by path parameter, e.g. 5 levels sit at 0, 0.25, 0.5, 0.75
			// and 1, and a single level sits at the start.
			float percent = levelGroup.levelCount > 1 ? (i * 1f / (levelGroup.levelCount - 1)) : 0;
			go.transform.position = iTween.PointOnPath (pathNodes, percent);
			Vector3 iconPos = go.transform.localPosition;
			go.transform.localPosition = new Vector3 (iconPos.x, iconPos.y + height, iconPos.z);
			if (level.isUnlock) {
				preOpenLevelIcon = curOpenLevelIcon;
				curOpenLevelIcon = go.transform;
			}
		}
	}

	void CenterOnLeveIcon(Transform centerIcon)
	{
		if (centerIcon == null)
			return;
		levelMapUI_DragPanel.CenterOn (centerIcon);
	}

	/// <summary>
	/// Ignored while a new-level walk is pending; Update clears loadNewLevel before calling this.
	/// The editor opens any level, while builds open only unlocked ones.
	/// </summary>
	private void levelIcon_OnClick(GameObject go) {
		if(!loadNewLevel)
		{
			UI_GameLevelIcon icon = go.GetComponent<UI_GameLevelIcon> ();
			if (Application.isEditor) {
				UI_GameLevelTargetUI.Show (go.GetComponent<UI_GameLevelIcon> ().getGameLevel);
			} else if (icon.getGameLevel.isUnlock) {
					UI_GameLevelTargetUI.Show (go.GetComponent<UI_GameLevelIcon> ().getGameLevel);
			}
		}
	}

	/// <summary>
	/// The energy page opens only when lives are not full.
	/// </summary>
	private void addEnergyButton_OnClick(GameObject go) {
		if (!PlayerDataManager.inter.isFullLives) {
			UI_StoreUI.ShowPage (UI_StoreUI.StorePage.EnergyPage);
		}
	}

	private void addCoinButton_OnClick(GameObject go) {
		UI_StoreUI.ShowPage (UI_StoreUI.StorePage.CoinPage);
	}

	private void addDiamondButton_OnClick(GameObject go) {
		UI_StoreUI.ShowPage (UI_StoreUI.StorePage.DiamaondPage);
	}

	private void storeButton_OnClick(GameObject go)
	{
		UI_StoreUI.ShowPage (UI_StoreUI.StorePage.GameBoosterPage);
	}

	private void spinButton_OnClick(GameObject go)
	{
		Cyvotor_ComponentSingletonObject<UI_SpinWheelUI>.instance.Show ();
	}

	private void giftButton_OnClick(GameObject go)
	{
	}

	private void settingButton_OnClick(GameObject go)
	{
		Cyvotor_SingletonObject<UI_GameSettingUI_Main>.instance.Show ();
	}

}
