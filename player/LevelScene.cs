using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Level" scene (the level map and its panels), and the store panel set that the Game scene
/// shares, built from the real classes with the references the scene file held.
/// </summary>
public static class LevelScene
{
	public static void Build()
	{
		Transform canvas = Scenes.Canvas();
		Transform map = Map(canvas);
		Transform target = Target(canvas);
		Store(canvas);
		Wheel(canvas);
		UI_GameSettingUI_Main setting = SceneKit.Node("UI_GameSettingUI_Main", canvas).AddComponent<UI_GameSettingUI_Main>();
		setting.closeButton = Button("settingCloseButton", setting.transform);
		SceneKit.Fill(setting);
		foreach (GUI_Button button in new[] { setting.soundButton, setting.musicButton })
		{
			Image(button.gameObject, null);
			SceneKit.Node(button.name.Replace("Button", "Text"), button.transform).AddComponent<Text>();
		}
		Transform loading = Loading(canvas);

		returnKey back = SceneKit.Node("returnKey").AddComponent<returnKey>();
		back.objLevelMain = map;
		back.objLevelLoading = loading;
		back.objLevelTarget = target;
		back.objLevelSettings = setting.transform;
	}

	/// <summary>
	/// The map: the drag panel over the map root (background, path line, level icons, player
	/// marker, sky), the header's text boxes and buttons, and the line the icons are laid along.
	/// </summary>
	static Transform Map(Transform canvas)
	{
		UI_GameLevelSelectUI select = SceneKit.Node("UI_GameLevelSelectUI", canvas).AddComponent<UI_GameLevelSelectUI>();
		select.levelManager = Resources.Load<GameLevelManager>("GameLevelManager");
		select.levelMapUI_DragPanel = SceneKit.Add<GUI_DragPanel>("levelMapUI_DragPanel", select.transform);
		select.mapRoot = SceneKit.Node("mapRoot", select.levelMapUI_DragPanel.transform);
		Transform root = select.mapRoot.transform;
		select.backgroundObj = Image(SceneKit.Node("backgroundObj", root), "levelMapBackground");
		select.lineRenderer = SceneKit.Node("lineRenderer", root).AddComponent<LineRenderer>();
		select.gameLevelRoot = SceneKit.Node("gameLevelRoot", root).transform;
		select.playerIcon = SceneKit.Add<Cyvotor_PositionTween>("playerIcon", root);
		Image(select.playerIcon.gameObject, "playerIcon");
		select.sky = SceneKit.Node("sky", root).transform;

		// The icon is a prefab: kept under an inactive holder, so only its clones wake.
		GameObject prefabs = SceneKit.Node("Prefabs");
		prefabs.SetActive(false);
		UI_GameLevelIcon icon = SceneKit.Node("levelIcon", prefabs.transform).AddComponent<UI_GameLevelIcon>();
		icon.gameObject.AddComponent<GUI_Button>();
		Image(icon.openObj = SceneKit.Node("openObj", icon.transform), "levelOpen");
		Image(icon.closeObj = SceneKit.Node("closeObj", icon.transform), "levelLock");
		icon.stars = Stars(icon.openObj.transform);
		select.levelIcon = SceneKit.Fill(icon);

		// The path of group 0 in world points (the canvas is laid out at the screen's centre, scale
		// 1), about 1100 high, so that every level stays within the 1200 the map keeps active.
		UI_GameLevelLineInfo line = SceneKit.Node("lineInfo", root).AddComponent<UI_GameLevelLineInfo>();
		foreach (Vector3 p in new[] { new Vector3(-250, -600), new Vector3(250, -250), new Vector3(-250, 150), new Vector3(250, 500) })
			line.linePoints.Add(p + new Vector3(Screen.width / 2f, Screen.height / 2f));
		select.gameLevelMapData = new[] { new UI_GameLevelSelectUI.GameLevelMapData { lineInfo = line, background = new Sprite { name = "levelMapBackground" } } };
		SceneKit.Fill(select);
		// Only the lives box has a number on its icon.
		Object.DestroyImmediate(select.coinTextBox.transform.Find("m_iconText").gameObject);
		Object.DestroyImmediate(select.diamTextBox.transform.Find("m_iconText").gameObject);
		foreach (GUI_TextBox box in new[] { select.lifeTextBox, select.coinTextBox, select.diamTextBox })
			Rename(box.transform, box.name.Replace("TextBox", ""));
		select.gameObject.AddComponent<Names>().levelRoot = select.gameLevelRoot;
		return select.transform;
	}

	/// <summary>
	/// The goal popup that a level icon opens; its Play button loads the Game scene.
	/// </summary>
	static Transform Target(Transform canvas)
	{
		UI_GameLevelTargetUI target = SceneKit.Node("UI_GameLevelTargetUI", canvas).AddComponent<UI_GameLevelTargetUI>();
		target.closeButton = Button("targetCloseButton", target.transform);
		target.levelStars = Stars(target.transform);
		SceneKit.Fill(target);
		return target.transform;
	}

	/// <summary>
	/// The loading cover: its clip is played backwards to uncover the scene, forwards to leave it.
	/// </summary>
	public static Transform Loading(Transform canvas)
	{
		UI_LoadingUI loading = SceneKit.Add<UI_LoadingUI>("UI_LoadingUI", canvas);
		Animation animation = loading.gameObject.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = "LoadingAnimation02", length = 1 };
		animation.AddClip(animation.clip, animation.clip.name);
		return loading.transform;
	}

	/// <summary>
	/// The store window (goods page with the daily deal row and the pooled goods row, lives page,
	/// free-diamond video), its purchase popup and the three goods lists from the data resources.
	/// </summary>
	public static void Store(Transform canvas)
	{
		UI_StoreUI store = SceneKit.Node("UI_StoreUI", canvas).AddComponent<UI_StoreUI>();
		store.gameObject.AddComponent<Cyvotor_ScaleTween>();
		store.closeButton = Button("storeCloseButton", store.transform);
		store.storeUI = SceneKit.Node("storeUI", store.transform);
		store.scrollRect = SceneKit.Node("scrollRect", store.storeUI.transform).AddComponent<ScrollRect>();
		store.goodsUIGrid = SceneKit.Node("goodsUIGrid", store.scrollRect.transform).transform;
		store.dailyGoodsObjectUI = Goods("dailyGoodsObjectUI", store.goodsUIGrid);
		store.goodsObjectUI = Goods("goodsObjectUI", store.goodsUIGrid);
		store.freeBonusUI = SceneKit.Node("freeBonusUI", store.storeUI.transform);
		store.freeBonusUI.AddComponent<GUI_Materials>();
		store.watchVideoGetDiamondUI_WatchButton = Button("watchVideoGetDiamondUI_WatchButton", store.freeBonusUI.transform);
		SceneKit.Add<UI_ShowGetDiamondInfo>("videoDiamondInfo", store.freeBonusUI.transform).showType = UI_ShowGetDiamondInfo.ShowType.Diamond;
		store.diamondStoreSetting = Resources.Load<GoodsListSetting>("StoreGoods_Diamond");
		store.coinStoreSetting = Resources.Load<GoodsListSetting>("StoreGoods_Coin");
		store.puzzlePopPropsSetting = Resources.Load<GoodsListSetting>("StoreGoods_Booster");

		// The lives page is the store's buyEnegyUI page.
		UI_StoreUI_LivesPageUI lives = SceneKit.Add<UI_StoreUI_LivesPageUI>("buyEnegyUI", store.transform);
		UI_StoreUI_LivesPageUI data = Resources.Load<UI_StoreUI_LivesPageUI>("LivesPageBonus");
		lives.buyLivesBonus = data.buyLivesBonus;
		lives.freeLivesBonus = data.freeLivesBonus;
		lives.fullLivesPrice = data.fullLivesPrice;
		lives.livesIcons = new GUI_Materials[PlayerDataManager.maxLives];
		for (int i = 0; i < lives.livesIcons.Length; i++)
			lives.livesIcons[i] = Image(SceneKit.Node("live" + (i + 1), lives.transform), "live").gameObject.AddComponent<GUI_Materials>();
		SceneKit.Add<UI_ShowGetDiamondInfo>("videoLivesInfo", lives.transform).showType = UI_ShowGetDiamondInfo.ShowType.Energy;
		store.buyEnegyUI = lives.gameObject;
		SceneKit.Fill(store);
		store.gameObject.AddComponent<Names>().goodsGrid = store.goodsUIGrid;

		// The popup's two faces carry their labels; the count belongs to the successful one.
		UI_StoreUI_SuccessfulPurchaseUI popup = SceneKit.Node("UI_StoreUI_SuccessfulPurchaseUI", canvas).AddComponent<UI_StoreUI_SuccessfulPurchaseUI>();
		popup.successfulUI = Label("successfulUI", popup.transform, "Purchase successful");
		popup.failedUI = Label("failedUI", popup.transform, "Purchase failed");
		popup.getCount = SceneKit.Node("getCount", popup.successfulUI.transform).AddComponent<Text>();
		SceneKit.Fill(popup);
	}

	/// <summary>
	/// The spin wheel: eight slots on the wheel, the prizes from the data resource, and the prize
	/// popup, which a tap on it closes (Other_ShowObject.Hide wired to its button, as in a scene).
	/// </summary>
	static void Wheel(Transform canvas)
	{
		UI_SpinWheelUI wheel = SceneKit.Node("UI_SpinWheelUI", canvas).AddComponent<UI_SpinWheelUI>();
		wheel.closeButton = Button("wheelCloseButton", wheel.transform);
		wheel.spinButton = Button("wheelSpinButton", wheel.transform);
		wheel.wheel = SceneKit.Node("wheel", wheel.transform).transform;
		for (int i = 0; i < 8; i++)
			SceneKit.Add<UI_SpinWheelUI_ItemUI>("item" + (i + 1), wheel.wheel);
		wheel.spinButton_SpinUI = Label("spinButton_SpinUI", wheel.spinButton.transform, "Spin");
		wheel.spinButton_VideoUI = Label("spinButton_VideoUI", wheel.spinButton.transform, "Watch a video to spin");
		wheel.spinButton_BuySpinUI = Label("spinButton_BuySpinUI", wheel.spinButton.transform, "Buy a spin");
		wheel.spinPriceText = SceneKit.Node("spinPriceText", wheel.spinButton_BuySpinUI.transform).AddComponent<Text>();
		GameObject bonus = SceneKit.Node("bonusUI", wheel.transform);
		bonus.AddComponent<Cyvotor_ScaleTween>();
		bonus.AddComponent<Button>().onClick.AddListener(bonus.AddComponent<Other_ShowObject>().Hide);
		wheel.bonusUI = bonus.transform;
		wheel.bonusImage = SceneKit.Node("bonusImage", bonus.transform).AddComponent<Image>();
		wheel.bonusText = SceneKit.Node("bonusText", bonus.transform).AddComponent<Text>();
		UI_SpinWheelUI data = Resources.Load<UI_SpinWheelUI>("SpinWheelBonus");
		wheel.bonusData = data.bonusData;
		wheel.spinPrice = data.spinPrice;
		SceneKit.Fill(wheel);
	}

	/// <summary>
	/// A goods row: its icon, texts and pay button, greyed through GUI_Materials.
	/// </summary>
	static UI_StoreUI_GoodsObjectUI Goods(string name, Transform grid)
	{
		UI_StoreUI_GoodsObjectUI goods = SceneKit.Add<UI_StoreUI_GoodsObjectUI>(name, grid);
		goods.gameObject.AddComponent<GUI_Materials>();
		return goods;
	}

	static GUI_Button Button(string name, Transform parent)
	{
		return SceneKit.Add<GUI_Button>(name, parent);
	}

	/// <summary>
	/// Names the text box's parts after the box ("m_button" of coinTextBox is "coinButton"), since
	/// the three boxes' parts share their field names.
	/// </summary>
	static void Rename(Transform box, string prefix)
	{
		for (int i = 0; i < box.childCount; i++)
		{
			Transform part = box.GetChild(i);
			part.name = prefix + char.ToUpper(part.name[2]) + part.name.Substring(3);
		}
	}

	static GameObject Label(string name, Transform parent, string text)
	{
		Text label = SceneKit.Node(name, parent).AddComponent<Text>();
		label.text = text;
		return label.gameObject;
	}

	static Image[] Stars(Transform parent)
	{
		Image[] stars = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			stars[i] = Image(SceneKit.Node("star" + (i + 1), parent), "star");
			stars[i].gameObject.AddComponent<GUI_Materials>();
		}
		return stars;
	}

	/// <summary>
	/// An image with a named blank sprite (none for null).
	/// </summary>
	static Image Image(GameObject go, string sprite)
	{
		Image image = go.AddComponent<Image>();
		if (sprite != null)
			image.sprite = new Sprite { name = sprite };
		return image;
	}

	/// <summary>
	/// Names what the scripts clone or pool and leave unnamed, so a typed click can tell them
	/// apart: the level icons "Level1", "Level2"... and the parts of the store's rows numbered in
	/// page order ("goodsNameText2", "payButton2"; "payButtonDaily" for the daily deal).
	/// </summary>
	public class Names : MonoBehaviour
	{
		public Transform levelRoot;
		public Transform goodsGrid;

		void Update()
		{
			if (levelRoot != null)
			{
				foreach (UI_GameLevelIcon icon in levelRoot.GetComponentsInChildren<UI_GameLevelIcon>(true))
				{
					if (icon.getGameLevel != null)
						icon.name = "Level" + (icon.getGameLevel.levelID + 1);
				}
			}
			if (goodsGrid != null)
			{
				int n = 0;
				for (int i = 0; i < goodsGrid.childCount; i++)
				{
					UI_StoreUI_GoodsObjectUI row = goodsGrid.GetChild(i).GetComponent<UI_StoreUI_GoodsObjectUI>();
					if (row == null || !row.gameObject.activeSelf)
						continue;
					string suffix = row.name == "dailyGoodsObjectUI" ? "Daily" : (++n).ToString();
					foreach (Component part in new Component[] { row.goodsIcon, row.getCountLabel, row.goodsNameText, row.payCountLabel, row.payIcon, row.payButton })
						part.name = Regex.Replace(part.name, "(Daily|[0-9]+)$", "") + suffix;
				}
			}
		}
	}
}
