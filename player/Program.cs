using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. Registers the scenes, loads "Init" and runs frames on typed
/// commands, one a line: wait S, click NAME, press/move/release X Y, key escape, pause, resume,
/// add TYPE, show, quit. Options: --prefs FILE (the PlayerPrefs file), --seed N.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs";
		int seed = Environment.TickCount;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		Start(prefs, seed);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Command(line))
				break;
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>
	/// What a launch does before the first command: screen, prefs, seed, scenes, then "Init".
	/// </summary>
	public static void Start(string prefs, int seed)
	{
		Screen.SetResolution(1080, 1920, true);
		PlayerPrefs.Open(prefs);
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		Engine.LoadScene("Init");
		Engine.Frame();
	}

	/// <summary>
	/// Runs one typed command; false for quit.
	/// </summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait": Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
			case "click": if (!Engine.Click(rest)) Console.WriteLine("no button " + rest); break;
			case "press": Mouse(rest, Input.PressMouse); break;
			case "move": Mouse(rest, Input.MoveMouse); break;
			case "release": Mouse(rest, Input.ReleaseMouse); break;
			case "key": if (rest == "escape") Input.PressKey(KeyCode.Escape); break;
			case "pause": Engine.ApplicationPause(true); break;
			case "resume": Engine.ApplicationPause(false); break;
			case "add": Engine.AddComponent(rest); break;
			case "show": foreach (string shown in Engine.Show()) Console.WriteLine(shown); return true;
			case "quit": return false;
			default: Console.WriteLine("unknown command " + words[0]); return true;
		}
		Engine.Frame();
		return true;
	}

	static void Mouse(string xy, Action<float, float> act)
	{
		string[] p = xy.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		act(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
	}
}
