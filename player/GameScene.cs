using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Game" scene: the board on the item canvas (seen whole by the item camera), the gun, and
/// the play panels and the store on the screen canvas, built from the real classes with the
/// references the scene file held.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The item canvas's height: GameItemPanel sets its reference to 1080×2500 on a 9:16 screen
	/// (and GameController hangs row 0 from half of it), so the camera shows 2500 units high.
	/// </summary>
	const float BoardHeight = 2500;

	public static void Build()
	{
		// GameItemPanel first: GameController's Awake uses it.
		GameItemPanel panel = SceneKit.Node("GameItemPanel").AddComponent<GameItemPanel>();
		GameController game = SceneKit.Node("GameController").AddComponent<GameController>();

		// The item canvas: world space at the origin, one world unit a canvas unit (canvasScale 1).
		GameObject board = SceneKit.Node("ItemCanvas");
		board.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
		game.itemCanvas = board.AddComponent<CanvasScaler>();
		game.itemCanvas.referenceResolution = new Vector2(1080, BoardHeight);
		panel.itemCanvasScaler = panel.moveItemCanvasScaler = game.itemCanvas;

		// The item camera, in the canvas: orthographic over the canvas height, at the origin once
		// its opening scroll ends, so a screen pixel is BoardHeight/1920 canvas units.
		game.itemCamera = SceneKit.Node("ItemCamera", board.transform).AddComponent<Camera>();
		game.itemCamera.orthographic = true;
		game.itemCamera.orthographicSize = BoardHeight / 2;
		game.itemCamera.transform.localPosition = new Vector3(0, 0, -100);
		game.itemCamera.gameObject.AddComponent<Cyvotor_TweenRuntime>();
		game.itemCamera.gameObject.AddComponent<GameItemCamera>();

		// The item root holds the bubbles (row 0 at its origin) and, above row 0, the ceiling a
		// shot sticks to; GameItemPanel's item panel is the same object.
		GameObject root = SceneKit.Node("ItemRoot", board.transform);
		root.tag = "ItemRoot";
		game.itemRoot = root.AddComponent<RectTransform>();
		root.AddComponent<Cyvotor_TweenRuntime>();
		BoxCollider2D ceiling = root.AddComponent<BoxCollider2D>();
		ceiling.size = new Vector2(8000, 100);
		ceiling.offset = new Vector2(0, 90);
		panel.itemPlanel = game.itemRoot;
		panel.moveItemPlanel = SceneKit.Node("MoveItemPanel", board.transform).AddComponent<RectTransform>();
		SceneKit.Fill(root.AddComponent<GameItemRoot>());
		game.openTopRoot = SceneKit.Node("openTopRoot", root.transform);
		game.openTopIcon = SceneKit.Node("openTopIcon", game.openTopRoot.transform).AddComponent<GameOpenTopIcon>();
		game.hitPosImage = SceneKit.Node("hitPosImage", root.transform).AddComponent<Image>();
		game.bombHitPosImage = SceneKit.Node("bombHitPosImage", game.hitPosImage.transform);
		SceneKit.Node("GroundShadow", root.transform).AddComponent<Image>().gameObject.AddComponent<GroundShadow>();

		// The gun at the canvas origin, its ring of waiting bubbles 750 below (the front one at
		// y -600, where the shot path starts), with the potion meter beside it.
		GameShootingGun gun = SceneKit.Node("ShootingGun", board.transform).AddComponent<GameShootingGun>();
		gun.itemRoot = SceneKit.Node("itemRoot", gun.transform).transform;
		gun.itemRoot.localPosition = new Vector3(0, -750, 0);
		gun.itemIcon = SceneKit.Node("itemIcon", gun.itemRoot).AddComponent<Image>();
		gun.movesLabel = SceneKit.Node("movesLabel", gun.transform).AddComponent<Text>();
		gun.movesLabel.gameObject.AddComponent<Cyvotor_TweenRuntime>();
		SceneKit.Fill(gun);
		game.shootingGun = gun;
		SceneKit.Add<GameMagicPotion>("GameMagicPotion", gun.transform);
		game.shootingLine = SceneKit.Add<GameShootingLine>("GameShootingLine", board.transform);
		game.characterAnimator = SceneKit.Node("Character", board.transform).AddComponent<GameCharacterAnimator>();
		game.characterAnimator.gameObject.AddComponent<Animator>();
		SceneKit.Fill(game.characterAnimator);
		game.characterAnimator.readyAudio = new[] { game.characterAnimator.shootingAudio };
		SceneKit.Add<GameBackground>("GameBackground", board.transform);
		SceneKit.Add<Effect_LineEffect>("Effect_LineEffect", board.transform);
		FllowParticles particles = SceneKit.Add<FllowParticles>("FllowParticles", board.transform);
		particles.particleNote.gameObject.AddComponent<TrailRenderer>();
		ScoreHUDRoot hud = SceneKit.Add<ScoreHUDRoot>("ScoreHUDRoot", board.transform);
		hud.scoreLabel.gameObject.AddComponent<Cyvotor_ScaleTween>();

		game.gameSoundSetting = SceneKit.Node("GameSoundSetting").AddComponent<GameSoundSetting>();
		game.gameItem = Resources.Load<GameItem>("GameItem");
		game.magicPotionItem = Resources.Load<ItemManager>("ItemManger").transform.Find("MagicPotion").GetComponent<Item>();

		Panels(Scenes.Canvas());
	}

	/// <summary>
	/// The screen canvas: HUD, goal, guide, boosters, end screens, pause, loading and the store.
	/// </summary>
	static void Panels(Transform canvas)
	{
		SceneKit.Node("UI_GameUIManager").AddComponent<UI_GameUIManager>();

		UI_GameUI ui = SceneKit.Add<UI_GameUI>("UI_GameUI", canvas);
		ui.scoreStar = Images("scoreStar", ui.transform, 3);

		// The goal panel slides in over 2 s, and its tween's end starts the level (wired in the scene).
		UI_GamingUI_GameLevelTargetUI goal = SceneKit.Node("UI_GamingUI_GameLevelTargetUI", canvas).AddComponent<UI_GamingUI_GameLevelTargetUI>();
		goal.tweenPosition = goal.gameObject.AddComponent<Cyvotor_TweenRuntime>();
		goal.tweenPosition.SetFirstTweenValue(new Vector3(0, 1800, 0), Vector3.zero);
		goal.tweenPosition.animationTime = 2;
		goal.tweenPosition.AddOnFinished(goal.Showed);
		SceneKit.Fill(goal);
		// Each goal face carries its words, as the map's goal popup words them.
		goal.clearAllItemUI.AddComponent<Text>().text = "Clear all Items!";
		goal.itemObj.AddComponent<Text>().text = "Save Birds!";
		goal.openTopUI.AddComponent<Text>().text = "Open the path!";

		SceneKit.Node("UI_GameGuideUI", canvas).AddComponent<UI_GameGuideUI>();

		// The booster bar, and the confirm panel (yes/no) shown once one is picked; the booster
		// buttons are clones of a prefab, named booster1..4.
		UI_GameBoosterUI boosters = SceneKit.Node("UI_GameBoosterUI", canvas).AddComponent<UI_GameBoosterUI>();
		boosters.propsObjectUIRoot = SceneKit.Node("propsObjectUIRoot", boosters.transform);
		boosters.propsUIGrid = SceneKit.Node("propsUIGrid", boosters.propsObjectUIRoot.transform).transform;
		boosters.selectUI = SceneKit.Node("selectUI", boosters.transform);
		boosters.yesButton = SceneKit.Add<GUI_Button>("yesButton", boosters.selectUI.transform);
		boosters.noButton = SceneKit.Add<GUI_Button>("noButton", boosters.selectUI.transform);
		GameObject prefabs = SceneKit.Node("Prefabs");
		prefabs.SetActive(false);
		boosters.propObjectUI = SceneKit.Add<UI_ShowPropsInfoUI>("booster", prefabs.transform);
		boosters.propObjectUI.gameObject.AddComponent<GUI_Button>();
		SceneKit.Fill(boosters);
		boosters.selectIcon.AddComponent<Image>().sprite = Resources.Load<Sprite>("selectIcon");
		boosters.gameObject.AddComponent<Names>().grid = boosters.propsUIGrid;

		UI_ItemUI_ReplacedItemUI replaced = SceneKit.Node("UI_ItemUI_ReplacedItemUI", canvas).AddComponent<UI_ItemUI_ReplacedItemUI>();
		replaced.itemsRoot = SceneKit.Node("itemsRoot", replaced.transform).AddComponent<Cyvotor_PositionTween>();
		replaced.itemNote = SceneKit.Node("itemNote", replaced.itemsRoot.transform).AddComponent<Cyvotor_PositionTween>();
		replaced.itemNote.gameObject.AddComponent<Cyvotor_ScaleTween>();
		replaced.itemNote.gameObject.AddComponent<Image>();
		SceneKit.Fill(replaced);

		// The Line level's tip, closed by its OK button.
		UI_DiamondLevelTipUI tip = SceneKit.Add<UI_DiamondLevelTipUI>("UI_DiamondLevelTipUI", canvas);
		tip.gameObject.AddComponent<Cyvotor_PositionTween>();
		tip.okButton.gameObject.AddComponent<Text>().text = "OK";
		tip.gameObject.AddComponent<Text>().text = "Clear the bubbles before the time runs out!";

		// The win screen; its tween's end shows the stars or switches it off (wired in the scene).
		UI_LevelCompletedUI won = SceneKit.Node("UI_LevelCompletedUI", canvas).AddComponent<UI_LevelCompletedUI>();
		won.tweenPosition = won.gameObject.AddComponent<Cyvotor_PositionTween>();
		won.stars = Images("star", won.transform, 3);
		foreach (Image star in won.stars)
		{
			star.sprite = Resources.Load<Sprite>("star");
			star.gameObject.AddComponent<Cyvotor_ScaleTween>();
		}
		won.tweenPosition.AddOnFinished(won.OnUIFishing);
		SceneKit.Fill(won);

		SceneKit.Node("UI_LevelCompletedTipUI", canvas).AddComponent<UI_LevelCompletedTipUI>().gameObject.AddComponent<Cyvotor_TweenRuntime>();
		SceneKit.Add<UI_GameOver_AddStepUI>("UI_GameOver_AddStepUI", canvas);
		SceneKit.Add<UI_GameOverUI>("UI_GameOverUI", canvas);

		UI_PauseUI pause = SceneKit.Add<UI_PauseUI>("UI_PauseUI", canvas);
		pause.musicButton.gameObject.AddComponent<GUI_Materials>();
		pause.soundButton.gameObject.AddComponent<GUI_Materials>();
		pause.musicButton.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("musicButton");
		pause.soundButton.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("soundButton");

		LevelScene.Store(canvas);

		LevelScene.Loading(canvas);
	}

	static Image[] Images(string name, Transform parent, int count)
	{
		Image[] images = new Image[count];
		for (int i = 0; i < count; i++)
			images[i] = SceneKit.Node(name + (i + 1), parent).AddComponent<Image>();
		return images;
	}

	/// <summary>
	/// Names the booster buttons that UI_GameBoosterUI clones, so a typed click can tell them
	/// apart: booster1..booster4 in bar order.
	/// </summary>
	public class Names : MonoBehaviour
	{
		public Transform grid;

		void Update()
		{
			for (int i = 0; i < grid.childCount; i++)
				grid.GetChild(i).name = "booster" + (i + 1);
		}
	}
}
