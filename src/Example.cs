/*
 * Starts the analytics SDK with an app key and channel, turns on its debug log, and draws two
 * buttons that report one level's start and finish.
 */
using Umeng;
using UnityEngine;

public class Example : MonoBehaviour
{
	private void Start()
	{
		GA.StartWithAppKeyAndChannelId("app key", "App Store");
		//打开统计SDK调试模式
		GA.SetLogEnabled(true);
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
		{
			GA.StartLevel("your level name");
		}


		if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
		{
			//调用该接口前，务必先通过startLevel接口来表示该关卡开始
			GA.FinishLevel("your level name");
		}
	}

}
