/*
 * Starts a new game for each test, then drops RandomGen's own prefabs onto the band and checks
 * what they do. The constructor turns the generator off, so only the things a test places can
 * change band members, mixer volumes, score, jump height or camera shake. Hit steps one frame and
 * asserts the thing has been used up. Band members are counted by whether they are active, and
 * tracks are checked in each of the four mixer themes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartTests;

public class HitTests {
	static readonly string[] themes = { "b01", "b02", "b03", "b04" };
	RideWave band;
	RandomGen gen;

	public HitTests() {
		Play("click LevelManager NewGameButton 1", "frames 1");
		band = RideWave.instance;
		gen = GameObject.Find("RandomGen").GetComponent<RandomGen>();
		// With the generator off, random spawns can't kill members or change the score during a
		// test.
		gen.enabled = false;
	}

	// One of RandomGen's own prefabs, put in the band's way.
	GameObject Hit(string tag) {
		var thing = UnityEngine.Object.Instantiate(gen.prefab.First(p => p.tag == tag), band.transform.position, Quaternion.identity);
		Host.Command("frames 1");
		// After one frame of contact the thing has both its sprite and its collider off.
		Assert.False(thing.GetComponent<SpriteRenderer>().enabled || thing.GetComponent<BoxCollider2D>().enabled);
		return thing;
	}

	/// <summary>
	/// Killed members are only deactivated and stay children of the band, so this counts the ones
	/// still playing.
	/// </summary>
	int Alive() { return band.transform.Cast<Transform>().Count(m => m.gameObject.activeSelf); }

	static float Mixer(string name) {
		AudioMgr.instance.masterMixer.GetFloat(name, out float value);
		return value;
	}

	// The highest the band gets above the wave in a jump.
	float Jump() {
		Host.Command("space");
		float top = 0;
		for(int i = 0; i < 90; i++) {
			Host.Command("frames 1");
			// The wave under the band is at sin(t) - 1, so this is the height above it, kept as a
			// maximum over 90 frames.
			top = Math.Max(top, band.transform.position.y - (Mathf.Sin(Time.time) - 1));
		}
		return top;
	}

	[Fact]
	public void ObstacleKillsAMemberAndMutesItsTrackUnlessShielded() {
		var output = new StringWriter();
		Console.SetOut(output);
		Hit("Obstacle");
		Assert.Contains("sound: obstacle at Obstacle(Clone)", output.ToString());
		// Exactly one member must be down after one obstacle, and its tag picks the track that has
		// to be muted.
		string dead = band.transform.Cast<Transform>().Single(m => !m.gameObject.activeSelf).tag;
		string track = dead == "Guitar" ? "bass" : dead == "Drum" ? "drum" : "fisa";
		Assert.All(themes, t => Assert.Equal(-80, Mixer(t + "_" + track + "V")));
		Hit("Shield");
		Hit("Obstacle");
		// The shield absorbs this obstacle, so two members remain.
		Assert.Equal(2, Alive());
		// After 600 frames the shield is gone, so the next obstacle kills a second member.
		Host.Command("frames 600");
		Hit("Obstacle");
		Assert.Equal(1, Alive());
	}

	[Fact]
	public void PointsBonusesAndMalusChangeTheScore() {
		var wave = band.fanWave;
		Hit("LessPoints");
		Hit("AddPoints");
		Host.Command("frames 1");
		// After the malus and the bonus, the score is 2 more than the fans counted.
		Assert.Equal(wave.fanDeleted + 2, band.score);
		Hit("Multiplier");
		Host.Command("frames 590");
		Assert.Equal(2, wave.deletedMult);
		// The leftmost fan's whole x, times the multiplier, gives the count: a leftmost fan at
		// 37.4 gives 2 × 37 = 74.
		Assert.Equal(2 * (int)wave.transform.Cast<Transform>().Min(f => f.position.x), wave.fanDeleted);
		Host.Command("frames 20");
		// The multiplier lasts more than 591 frames but less than 611.
		Assert.Equal(1, wave.deletedMult);
	}

	[Fact]
	public void SlowMotionPowerJumpAndShakeLastTheirTime() {
		float normal = Jump();
		Hit("SlowMotion");
		// Under slow motion the band doesn't rise at all within three decimals.
		Assert.Equal(0, Jump(), 3);
		Host.Command("frames 90");
		Assert.Equal(normal, Jump(), 1);
		Hit("PowerJump");
		Assert.True(Jump() > normal + 1);
		Host.Command("frames 600");
		Assert.Equal(normal, Jump(), 1);
		Hit("CameraShake");
		var camera = Camera.main.GetComponent<CameraControl>();
		Assert.Equal(0.5f, camera.shakeAmount);
		Assert.True(camera.shakeTimer > 0.9f);
	}

	[Fact]
	public void MusicStartsRotatesAndMutesTracks() {
		// At the start the three track volumes of each theme add up to 0 dB.
		Assert.All(themes, t => Assert.Equal(0, Mixer(t + "_bassV") + Mixer(t + "_drumV") + Mixer(t + "_fisaV")));
		foreach(var (member, track) in new[] { ("Guitar", "bass"), ("Drum", "drum"), ("Singer", "fisa") }) {
			Host.Command("click AudioMgr muteTrack " + member);
			Assert.All(themes, t => Assert.Equal(-80, Mixer(t + "_" + track + "V")));
		}
		Host.Command("click AudioMgr setCroudVolume -20");
		Assert.All(themes, t => Assert.Equal(-20, Mixer(t + "_croudV")));
		Play("frames 1190");
		Assert.Equal("b01", themes.Single(t => Mixer(t + "_master") == 0));
		// Select is lazy, so each 1200-frame step runs only as Assert.Contains enumerates, and it
		// stops at the first theme other than b01.
		var played = Enumerable.Range(0, 8).Select(i => {
			Host.Command("frames 1200");
			return themes.Single(t => Mixer(t + "_master") == 0);
		});
		Assert.Contains(played, t => t != "b01");
	}
}
