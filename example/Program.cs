// The host's part: builds the menu (0) and level (1) scenes in code, with values that make the game
// playable, and runs frames from commands typed one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Made once in Start and handed to the AudioMgr of every scene, so values set on it outlast a
	/// scene change; Look prints it.
	/// </summary>
	static AudioMixer mixer;

	/// <summary>
	/// Reads one command a line until input ends or a command makes the game quit; quit is checked
	/// before each read, so no line is read after it.
	/// </summary>
	public static void Main() {
		Start();
		for(string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			Command(line);
		}
		if(Engine.quit) {
			Console.WriteLine("the game quits");
		}
	}

	public static void Start() {
		// The mixer must exist before Engine.Start, which builds scene 0 at once, and that scene's
		// Audio call reads this field.
		mixer = new AudioMixer();
		Engine.Start(Menu, Level);
	}

	/// <summary>
	/// An empty line, a bad number or a click without both names falls to the help text. EndCommand
	/// runs after every command, so destroys and scene loads asked for by a clicked method take
	/// effect even when no frame ran.
	/// </summary>
	public static void Command(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(w.FirstOrDefault()) {
		// Stops early if a frame quits the game; a count of zero or less runs no frame.
		case "frames" when w.Length > 1 && int.TryParse(w[1], out int n):
			for(; n > 0 && !Engine.quit; n--) {
				Engine.Frame();
			}
			break;
		case "space": Engine.Frame(KeyCode.Space); break;
		case "click" when w.Length > 2: Click(w); break;
		case "look": Look(); break;
		default: Console.WriteLine("commands: frames N, space, click OBJECT METHOD [ARG], look"); break;
		}
		Engine.EndCommand();
	}

	// What a UI button's On Click entry does.
	static void Click(string[] w) {
		// Find sees only active objects with the exact name, so an object hidden by
		// SetActive(false) or by an inactive parent reads as absent.
		var go = GameObject.Find(w[1]);
		var target = go?.components.OfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(w[2]) != null);
		var parameters = target?.GetType().GetMethod(w[2]).GetParameters();
		// The checks run in this order so that parameters, which is null whenever target is, is
		// read only once target is known.
		if(go == null) {
			Console.WriteLine("there is no object " + w[1] + " on screen");
		} else if(target == null) {
			Console.WriteLine(w[1] + " has no method " + w[2]);
		} else if(parameters.Length != w.Length - 3) {
			Console.WriteLine(w[2] + " takes " + parameters.Length + " argument(s)");
		} else {
			// Each word after the method is converted to its parameter's type: for a method taking
			// one int, the word 2 becomes the int 2.
			Engine.Call(target, w[2], w.Skip(3).Select((a, i) => Convert.ChangeType(a, parameters[i].ParameterType)).ToArray());
		}
	}

	static void Look() {
		Console.WriteLine("scene " + Engine.scene + (Time.timeScale == 0 ? ", time stopped" : ""));
		// Only active objects with a script, a Text or a renderer are listed; disabled ones are
		// marked (off), and the Text's string is quoted after them.
		foreach(var go in Engine.objects.Where(o => o.activeInHierarchy)) {
			var shown = go.components.OfType<Behaviour>().Where(c => c is MonoBehaviour || c is Text || c is Renderer).ToList();
			var text = go.GetComponent<Text>();
			if(shown.Count > 0) {
				Console.WriteLine("  " + go.name + " " + go.transform.position + ": " + string.Join(" ", shown.Select(c => c.GetType().Name + (c.enabled ? "" : "(off)")))
					+ (text != null ? " \"" + text.text + "\"" : ""));
			}
		}
		Console.WriteLine("  mixer: " + mixer);
	}

	/// <summary>
	/// A Text is added only when text is given; an empty string still adds one, as for SCORE in
	/// Level.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string text = null) {
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		if(text != null) {
			go.AddComponent<Text>().text = text;
		}
		return go;
	}

	/// <summary>
	/// Loading a scene kills every object, so each scene builder makes its own AudioMgr.
	/// </summary>
	static void Audio() {
		var audio = Make("AudioMgr").AddComponent<AudioMgr>();
		audio.masterMixer = mixer;
		audio.loadThemeCoolDown = 20;
	}

	static void Menu() {
		var main = Make("main");
		var play = Make("play");
		main.AddComponent<SpriteRenderer>();
		play.AddComponent<SpriteRenderer>();
		var states = Make("GameMgr");
		states.AddComponent<MenuMng>().MenuObjects = new[] { main, play };
		states.AddComponent<GameMgr>();
		var level = Make("LevelManager").AddComponent<LevelManager>();
		level.TitleImage = Make("TitleImage", main.transform, "CROWD SURFING BAND");
		level.playButton = Make("playButton", main.transform, "PLAY");
		level.creditButton = Make("creditButton", main.transform, "CREDITS");
		level.ExitButton = Make("ExitButton", main.transform, "EXIT");
		level.creditText = Make("creditText", main.transform, "A game by the band's developers");
		level.closeCreditButton = Make("closeCreditButton", main.transform, "CLOSE");
		Audio();
	}

	static void Level() {
		var fans = Make("FanWave").AddComponent<FanWave>();
		fans.fanVariations = new[] { Prefab("Fan"), Prefab("Fan2") };
		fans.initalFan = 40;
		fans.fanOffsetX = 1;
		fans.amplitude = 1;
		fans.initOffset = new Vector3(0, -2, 0);
		fans.raisingHands = 4;

		var band = Make("Band");
		var ride = band.AddComponent<RideWave>();
		ride.speed = 1;
		ride.initOffset = new Vector3(0, -1, 0);
		band.AddComponent<Colliders>();
		band.AddComponent<BoxCollider2D>();
		band.AddComponent<RandomSound>().clips = new[] { new AudioClip("scream"), new AudioClip("riff"), new AudioClip("cheer") };
		band.AddComponent<AudioSource>();
		foreach(var member in new[] { "Guitar", "Drum", "Singer" }) {
			var go = Make(member, band.transform);
			go.tag = member;
			go.AddComponent<SpriteRenderer>();
		}

		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>().player = band;
		var background = Make("Background", camera.transform);
		// Set after parenting, so the world point (0, 0, 10), with the camera at the origin, is
		// kept as a local offset and the background moves with the camera.
		background.transform.position = new Vector3(0, 0, 10);
		background.AddComponent<MeshRenderer>();
		var scroll = background.AddComponent<OgettiScorrevoli>();
		scroll.scrollSpeed = 10;
		scroll.textureTiling = 2;
		scroll.Order = -1;

		var gen = Make("RandomGen").AddComponent<RandomGen>();
		// Select passes each tag's index to Thing, which picks Malus or Bonus by it.
		gen.prefab = new[] { "Obstacle", "LessPoints", "SlowMotion", "CameraShake", "AddPoints", "PowerJump", "Multiplier", "Shield" }.Select(Thing).ToArray();
		gen.rangeY = new Vector2(-2, 0);
		gen.offset = 3;
		gen.xOffset = 10;
		gen.force = 4.6f;

		Make("Score", null, "SCORE: 0").AddComponent<ScoreObj>().band = ride;
		var level = Make("LevelManager").AddComponent<LevelManager>();
		Make("Pause", null, "PAUSE");
		level.BacktoMenu = Make("BacktoMenu", null, "MENU");
		level.Continue = Make("Continue", null, "CONTINUE");
		level.Panel = Make("Panel");
		Make("SCORE", level.Panel.transform, "");
		level.GameOverBtn = Make("GameOverBtn", null, "GAME OVER: MENU OR RETRY");
		Audio();
	}

	/// <summary>
	/// Removing the template from the scene's objects keeps it out of Awake, Start, Update, physics
	/// and Find; Instantiate copies it.
	/// </summary>
	static GameObject Prefab(string name) {
		var go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		return Engine.Prefab(go);
	}

	// One prefab for each tag that Colliders handles: the first four are Malus, the others Bonus.
	static GameObject Thing(string tag, int i) {
		var go = Prefab(tag);
		go.tag = tag;
		if(i < 4) {
			var malus = go.AddComponent<Malus>();
			malus.SubstractPoints = 1;
			malus.noJumpSecs = 3;
			malus.shakeDur = 1;
			malus.shakePwr = 0.5f;
		} else {
			var bonus = go.AddComponent<Bonus>();
			bonus.BonusPoints = 3;
			bonus.multiplier = 1;
			bonus.multiplierCoolDown = 10;
			bonus.powerJumpCoolDown = 10;
			bonus.shieldCooldown = 10;
		}
		go.AddComponent<BoxCollider2D>();
		// The clip is named by the lowercased tag, e.g. PowerJump gives powerjump.
		go.AddComponent<AudioSource>().clip = new AudioClip(tag.ToLower());
		// At time scale 1 the falling speed grows by 9.81 × 0.2 / 60 ≈ 0.033 each frame.
		go.AddComponent<Rigidbody2D>().gravityScale = 0.2f;
		return go;
	}
}
