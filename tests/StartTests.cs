using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests {
	// Starts the game afresh and types the commands into it.
	public static void Play(params string[] commands) {
		// Each test begins from a fresh menu, so state never carries over between tests.
		Host.Start();
		foreach(var command in commands) {
			Host.Command(command);
		}
	}

	[Fact]
	public void NewGameLoadsTheLevelWhereTheBandRidesAndScores() {
		Play("click LevelManager NewGameButton 1");
		Assert.Equal(1, Engine.scene);
		Host.Command("frames 600");
		Assert.True(GameObject.Find("Band").transform.position.x > 10);
		// The prefix is stripped so the number can be parsed.
		Assert.True(int.Parse(GameObject.Find("Score").GetComponent<Text>().text.Replace("SCORE: ", "")) > 0);
	}
}
