/*
 * Drives the game through Launch step scripts of waits, clicks, keys, adds, pause and resume, then
 * checks shown text, component state and console output. Printed points Console.Out at a
 * StringWriter while act runs and puts the old writer back in finally, so a failing assertion
 * inside act cannot leave later tests writing into the buffer. Each test holds its Launch in a
 * using block, so the game is disposed even when an assertion throws.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Back key, analytics, the samples shipped with the scripts.
/// </summary>
public class SamplesTests
{
	// What the game printed (the Umeng stand-in and Application.OpenURL print their calls) while act ran.
	static string Printed(Action act)
	{
		TextWriter was = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			act();
		} finally {
			Console.SetOut(was);
		}
		return printed.ToString();
	}

	[Fact]
	public void EscapeOnTheMapCallsAppExitThatDoesNothingHereAndIsIgnoredUnderAPanel()
	{
		using (Launch game = new Launch())
		{
			// Escape on the title and again on the map still leaves the map scene up with full
			// lives.
			game.Do("wait 1", "click startButton", "wait 2", "key escape", "wait 1");
			Assert.Equal("Scene Level", game.Show()[0]);
			Assert.Equal("FULL", game.Text("lifeText"));
			// With the settings panel open, escape changes nothing, so sound stays ON.
			game.Do("click settingButton", "wait 1", "key escape", "wait 1");
			Assert.Equal("ON", game.Text("soundText"));
			game.Do("click settingCloseButton", "wait 1", "click Level1", "wait 1", "key escape", "wait 1");
			Assert.Equal("Clear all Items!", game.Text("targetText"));
		}
	}

	[Fact]
	public void LaunchPauseResumeAndQuitReachUmeng()
	{
		string printed = Printed(() => {
			using (Launch game = new Launch())
			{
				game.Do("wait 1", "pause", "resume", "click startButton", "wait 2", "pause", "resume");
				Engine.Quit();
			}
		});
		Assert.Contains("Umeng: StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY Goole Play\nUmeng: StartLevel Cyvotor Bubble Game\n", printed);
		// UmengManager is kept across the load of the map, so the second pause reaches it too.
		Assert.Equal(2, printed.Split("Umeng: onPause\nUmeng: onResume\n").Length - 1);
		Assert.EndsWith("Umeng: onKillProcess\n", printed);
	}

	[Fact]
	public void ExampleSampleInfoAndParticleButtonsDoWhatTheySay()
	{
		ParticleSystem particle = null;
		string printed = Printed(() => {
			using (Launch game = new Launch())
			{
				game.Do("wait 1", "add Example", "add SampleInfo", "wait 0.1");
				Assert.Contains("GUI Label iTween works with C#, JavaScript and Boo. For full documentation and examples visit:", game.Show());
				game.Do("click StartLevel", "click FinishLevel", "click http://itween.pixelplacement.com");
				// Added only after the level buttons, and its count is read inside the using block
				// while the game still runs.
				particle = Engine.AddComponent("Cyvotor_FllowParticleSystem").GetComponent<ParticleSystem>();
				game.Do("wait 0.1", "click SetParticle!", "wait 0.1");
				Assert.Equal(4, particle.particleCount);
			}
		});
		Assert.Contains("Umeng: StartWithAppKeyAndChannelId app key App Store\nUmeng: SetLogEnabled True\n", printed);
		Assert.Contains("Umeng: StartLevel your level name\nUmeng: FinishLevel your level name\nOpenURL http://itween.pixelplacement.com\n", printed);
	}

	[Fact]
	public void MoveAndRotateSamplesGoAndComeBack()
	{
		using (Launch game = new Launch())
		{
			game.Do("wait 1");
			Transform move = Engine.AddComponent("MoveSample").transform;
			Transform rotate = Engine.AddComponent("RotateSample").transform;
			// The move starts after 0.1 s and the turn after 0.4 s; each takes 1 s each way.
			game.Do("wait 1.1");
			// At 1.1 s the move is 0.1 s in plus 1 s out, so x sits at its far end of 2, checked
			// to one decimal.
			Assert.Equal(2, move.position.x, 1);
			game.Do("wait 0.3");
			// At 1.4 s the turn has finished its outward leg, so up points along z.
			Assert.Equal(1, rotate.up.z, 2);
			game.Do("wait 0.7");
			// At 2.1 s the move has had its 1 s back and x is 0 again.
			Assert.Equal(0, move.position.x, 1);
			game.Do("wait 0.3");
			Assert.Equal(1, rotate.up.y, 2);
		}
	}
}
