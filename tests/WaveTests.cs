/*
 * Checks the game's motion against formulas of time and position: the band rides x = 1.9t, y =
 * sin(t) - 1, and the fans sit on a sine of 30° per unit of x, 2 below. Each test starts a new
 * game and steps frames, sometimes turning off the band's collider so nothing it meets changes the
 * score. Other tests cover replacing and scoring passed fans, the camera following and shaking,
 * the scrolling background, and where RandomGen puts or throws things relative to the band.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StartTests;

public class WaveTests {
	static Transform Find(string name) { return GameObject.Find(name).transform; }
	/// <summary>
	/// At x = 3 the angle is 90°, so the fan rests at 1 - 2 = -1.
	/// </summary>
	static float WaveY(Transform fan) { return Mathf.Sin(Mathf.Deg2Rad * (fan.position.x * 30 % 360)) - 2; }

	[Fact]
	public void BandRidesTheSineAndJumpsOnceUntilItLands() {
		Play("click LevelManager NewGameButton 1", "frames 30");
		var band = Find("Band");
		var sound = band.GetComponent<AudioSource>();
		// At t = 0.5 the band is at x = 0.95.
		Assert.Equal(Time.time * 1.9f, band.position.x, 3);
		Assert.Equal(Mathf.Sin(Time.time) - 1, band.position.y, 3);
		Host.Command("space");
		Assert.Contains(sound.clip, band.GetComponent<RandomSound>().clips);
		// Clearing the clip shows whether the second space, pressed mid-air, starts another jump.
		sound.clip = null;
		Host.Command("frames 10");
		Host.Command("space");
		Assert.Null(sound.clip);
		Assert.True(band.position.y > Mathf.Sin(Time.time) - 1 + 1);
		// At least one fan within 2 units of the band is lifted more than 1 above its place on the
		// wave.
		Assert.Contains(Find("FanWave").Cast<Transform>(), f => f.position.y > WaveY(f) + 1 && Mathf.Abs(f.position.x - band.position.x) < 2);
		Host.Command("frames 120");
		Assert.Equal(Mathf.Sin(Time.time) - 1, band.position.y, 3);
		// With malusJump set, space does nothing even on the ground.
		band.GetComponent<RideWave>().malusJump = true;
		Host.Command("space");
		Assert.Null(sound.clip);
	}

	[Fact]
	public void PassedFansAreReplacedAndScoreTheirMultiplierLessMalus() {
		Play("click LevelManager NewGameButton 1");
		var fans = Find("FanWave");
		var wave = fans.GetComponent<FanWave>();
		var band = Find("Band").GetComponent<RideWave>();
		band.GetComponent<BoxCollider2D>().enabled = false;
		// Forty fans remain after 600 frames, so each fan removed is replaced.
		Assert.Equal(40, fans.Cast<Transform>().Count());
		wave.deletedMult = 3;
		Host.Command("frames 600");
		Assert.Equal(40, fans.Cast<Transform>().Count());
		float first = fans.Cast<Transform>().Min(f => f.position.x);
		Assert.True(first > 0 && first >= Camera.main.transform.position.x - 16);
		// A leftmost fan at 25.7 gives 3 × 25 = 75 fans counted.
		Assert.Equal(3 * (int)first, wave.fanDeleted);
		band.scoreMalus = 2;
		Host.Command("frames 1");
		Assert.Equal(wave.fanDeleted - 2, band.score);
		Assert.Equal("SCORE: " + band.score, Find("Score").GetComponent<Text>().text);
		band.scoreMalus = 1000;
		Host.Command("frames 1");
		// A malus bigger than the count shows 0 rather than a negative score.
		Assert.Equal("SCORE: 0", Find("Score").GetComponent<Text>().text);
	}

	[Fact]
	public void CameraFollowsTheBandAndShakesForItsDurationOnly() {
		Play("click LevelManager NewGameButton 1", "frames 60");
		var camera = Camera.main.transform;
		Assert.Equal(Find("Band").position.x + 5, camera.position.x, 1);
		Assert.Equal(0, camera.position.y);
		camera.GetComponent<CameraControl>().shakeCamera(2, 0.5f);
		Host.Command("frames 5");
		Assert.NotEqual(0, camera.position.y);
		Host.Command("frames 60");
		Assert.Equal(0, camera.position.y, 2);
	}

	[Fact]
	public void BackgroundScrollsItsTextureWithTheCamera() {
		Play("click LevelManager NewGameButton 1", "frames 60");
		var background = Find("Background");
		var material = background.GetComponent<MeshRenderer>().material;
		Assert.Equal(-1, background.GetComponent<Renderer>().sortingOrder);
		Assert.Equal(2, material.mainTextureScale.x);
		Assert.True(background.position.x > 5);
		// The texture offset is x × 10 / 100, so x = 20 gives 2.
		Assert.Equal(background.position.x * 10 / 100, material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void RandomGenThrowsOrPlacesAThingAheadAtEachMultipleOfOffset() {
		Play("click LevelManager NewGameButton 1");
		var band = Find("Band");
		band.GetComponent<BoxCollider2D>().enabled = false;
		var seen = new Dictionary<Transform, (float bandX, List<Vector3> path)>();
		for(int i = 0; i < 1500; i++) {
			Host.Command("frames 1");
			foreach(Transform thing in Find("RandomGen")) {
				if(!seen.ContainsKey(thing)) {
					// A new thing appears only when the whole part of band x + 10 is a multiple of
					// 3.
					Assert.Equal(0, (int)(band.position.x + 10) % 3);
					seen[thing] = (band.position.x, new List<Vector3>());
				}
				seen[thing].path.Add(thing.position);
			}
		}
		// At the start band x is about 0, and 10 / 3 gives 3. The count is the number of multiples
		// of 3 crossed since then: band x 44 gives 54 / 3 - 3 = 15.
		Assert.Equal((int)(band.position.x + 10) / 3 - 3, seen.Count);
		var thrown = seen.Values.Where(s => s.path[0].x - s.bandX < 11).ToList();
		foreach(var (bandX, path) in thrown) {
			Assert.Equal(bandX + 10, path[0].x, 3);
			// A thrown thing starts at band x + 10 and rises first. If it is seen for 400 frames
			// or more, it ends below its start.
			Assert.True(path[1].y > path[0].y && (path.Count < 400 || path.Last().y < path[0].y));
		}
		foreach(var (bandX, path) in seen.Values.Except(thrown)) {
			// A placed thing starts 15 to 20 beyond band x + 10 and never moves.
			Assert.InRange(path[0].x - bandX - 10, 15, 20);
			Assert.All(path, p => Assert.Equal(path[0], p));
		}
		Assert.NotEmpty(thrown);
		Assert.NotEqual(seen.Count, thrown.Count);
	}
}
