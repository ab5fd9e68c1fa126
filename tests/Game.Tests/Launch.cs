using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A launch of the start as a person makes it: a fresh stand-in, a PlayerPrefs file of its own,
/// then typed commands. Disposing checks that nothing threw inside the game.
/// </summary>
public sealed class Launch : IDisposable
{
	public readonly string prefs = Path.GetTempFileName();
	readonly int seed;

	public Launch(int seed = 1, string prefsText = "")
	{
		this.seed = seed;
		File.WriteAllText(prefs, prefsText);
		Relaunch();
	}

	/// <summary>
	/// Quits and starts again on the same PlayerPrefs file.
	/// </summary>
	public void Relaunch()
	{
		Engine.Reset();
		Program.Start(prefs, seed);
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	public List<string> Show()
	{
		return Engine.Show();
	}

	/// <summary>
	/// The text of the first active Text on an object of that name.
	/// </summary>
	public string Text(string name)
	{
		string head = "Text " + name + ": ";
		string line = Show().Find(l => l.StartsWith(head));
		return line == null ? null : line.Substring(head.Length);
	}

	public void Dispose()
	{
		List<Exception> thrown = new List<Exception>(Engine.exceptions);
		Engine.Reset();
		File.Delete(prefs);
		Assert.Empty(thrown);
	}
}
