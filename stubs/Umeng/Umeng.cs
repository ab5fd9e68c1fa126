// Stand-in for the Umeng analytics SDK: prints each call; no data is sent.
using System;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Console.WriteLine("Umeng: StartWithAppKeyAndChannelId " + appKey + " " + channelId); }
		public static void onPause() { Console.WriteLine("Umeng: onPause"); }
		public static void onResume() { Console.WriteLine("Umeng: onResume"); }
		public static void onKillProcess() { Console.WriteLine("Umeng: onKillProcess"); }
	}

	// The game-analytics part; GA also takes Analytics' calls (Example.cs starts the session through GA).
	public class GA : Analytics
	{
		public static void StartLevel(string level) { Console.WriteLine("Umeng: StartLevel " + level); }
		public static void FinishLevel(string level) { Console.WriteLine("Umeng: FinishLevel " + level); }
		public static void SetLogEnabled(bool value) { Console.WriteLine("Umeng: SetLogEnabled " + value); }
	}
}
