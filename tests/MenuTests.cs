/*
 * Clicks menu and pause buttons by object and method name, then checks which objects are shown,
 * the mixer's lowPassFreq, Time.timeScale and the loaded scene. Each test begins with Play, so it
 * starts from a fresh game. The pause panel sets the low-pass to 600, and continuing or leaving
 * sets it back to 22000. GameOver kills the band three times and checks the game-over screen. The
 * last tests go from game over to a new game and check that the singletons follow the objects of
 * the reloaded scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StartTests;

public class MenuTests {
	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden object counts the same as one that
	/// is missing.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static float LowPass() {
		AudioMgr.instance.masterMixer.GetFloat("lowPassFreq", out float freq);
		return freq;
	}

	[Fact]
	public void CreditsOpenAndCloseAndExitQuits() {
		Play("click LevelManager CreditsButton");
		Assert.False(Shown("playButton") || Shown("creditButton") || Shown("ExitButton") || Shown("TitleImage"));
		Assert.True(Shown("creditText") && Shown("closeCreditButton"));
		Host.Command("click LevelManager CloseCredits");
		Assert.True(Shown("playButton") && Shown("creditButton") && Shown("ExitButton") && Shown("TitleImage"));
		Assert.False(Shown("creditText") || Shown("closeCreditButton"));
		Host.Command("click LevelManager ExitGameButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PauseStopsTheBandAndContinueOrMenuGoOn() {
		Play("click LevelManager NewGameButton 1", "frames 10", "click LevelManager PauseButton");
		float x = GameObject.Find("Band").transform.position.x;
		Host.Command("frames 30");
		// While paused the band doesn't move over 30 frames.
		Assert.Equal(x, GameObject.Find("Band").transform.position.x);
		Assert.True(Shown("Panel") && Shown("BacktoMenu") && Shown("Continue"));
		Assert.Equal(600, LowPass());
		Host.Command("click LevelManager ContinueButton");
		Host.Command("frames 30");
		Assert.True(GameObject.Find("Band").transform.position.x > x);
		Assert.False(Shown("Panel") || Shown("BacktoMenu") || Shown("Continue"));
		Assert.Equal(22000, LowPass());
		Host.Command("click LevelManager PauseButton");
		Host.Command("click LevelManager BackToMenuButton");
		// Going back to the menu loads scene 0 and also undoes the pause's time scale and
		// low-pass.
		Assert.Equal(0, Engine.scene);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(22000, LowPass());
	}

	/// <summary>
	/// Three kills end the game. The screen stops time, swaps the pause button for the game-over
	/// panel, and shows one more than the score.
	/// </summary>
	static void GameOver() {
		for(int i = 0; i < 3; i++) {
			RideWave.instance.killComponent();
		}
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Panel") && Shown("GameOverBtn"));
		Assert.False(Shown("Pause"));
		Assert.Equal((RideWave.instance.score + 1).ToString(), GameObject.Find("SCORE").GetComponent<Text>().text);
	}

	[Fact]
	public void GameOverLeadsToTheMenuOrANewGameThatItsOwnGameOverShows() {
		Play("click LevelManager NewGameButton 1", "frames 10");
		GameOver();
		Host.Command("click LevelManager GameOverButton");
		Assert.Equal(0, Engine.scene);
		Assert.Equal(22000, LowPass());
		// The new game starts from the menu without Play, so it follows on from the first run.
		Host.Command("click LevelManager NewGameButton 1");
		GameOver();
		Host.Command("click LevelManager ContinueButton2");
		Assert.Equal(1, Time.timeScale);
		Host.Command("frames 10");
		var band = GameObject.Find("Band").GetComponent<RideWave>();
		// A negative malus adds to the score, so the next game over must show at least 40.
		band.scoreMalus = -40;
		Host.Command("frames 1");
		// After the reload, each singleton must point to the current scene's object.
		Assert.Same(band, RideWave.instance);
		Assert.Same(GameObject.Find("LevelManager").GetComponent<LevelManager>(), LevelManager.instance);
		Assert.Same(GameObject.Find("AudioMgr").GetComponent<AudioMgr>(), AudioMgr.instance);
		GameOver();
		Assert.True(RideWave.instance.score >= 40);
	}

	[Fact]
	public void GameStatesShowTheirMenus() {
		Play();
		Assert.True(Shown("main") && Shown("playButton") && !Shown("play"));
		Host.Command("click GameMgr toState play");
		Assert.True(Shown("play") && !Shown("main") && !Shown("playButton"));
		var output = new StringWriter();
		Console.SetOut(output);
		// An unknown state name only prints an error and leaves the play menu showing.
		Host.Command("click GameMgr toState nowhere");
		Assert.Contains("State name not valid", output.ToString());
		Assert.True(Shown("play") && !Shown("main"));
		Host.Command("click GameMgr toState main");
		Assert.True(Shown("main") && Shown("playButton") && !Shown("play"));
	}
}
