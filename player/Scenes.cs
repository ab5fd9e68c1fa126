using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes, built from the real classes with the references the scene files held.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Init", Init);
		Engine.RegisterScene("Start", Start);
		Engine.RegisterScene("Level", LevelScene.Build);
		Engine.RegisterScene("Game", GameScene.Build);
	}

	static void Init()
	{
		InitScript init = SceneKit.Node("InitScript").AddComponent<InitScript>();
		init.gameBoosterManager = Resources.Load<GameBoosterManager>("GameBoosterManager");
		SceneKit.Node("UmengManager").AddComponent<UmengManager>();
	}

	static void Start()
	{
		SceneKit.Add<UI_StartUI>("UI_StartUI", Canvas());
	}

	/// <summary>
	/// A 1080×1920 screen-space canvas, as each scene's UI root.
	/// </summary>
	public static Transform Canvas()
	{
		GameObject canvas = SceneKit.Node("Canvas");
		canvas.AddComponent<Canvas>();
		CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
		scaler.referenceResolution = new Vector2(1080, 1920);
		return canvas.transform;
	}
}
