// Stand-in for the Unity engine (not the engine): the frame loop, scenes, plain physics, and the
// components that would draw or sound, which here only keep their values or print what they do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

// What a host calls: its scene builders (by build index), one frame, the end of a command.
public static class Engine {
	public static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<GameObject> doomed = new List<GameObject>();
	internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
	static Action[] scenes;
	static bool loading;
	internal static int pending = -1;
	internal static KeyCode pressed;
	public static int scene { get; private set; }
	public static bool quit;

	public static void Start(params Action[] builders) {
		scenes = builders;
		quit = false;
		Time.time = 0;
		Time.timeScale = 1;
		pending = 0;
		EndCommand();
	}

	// A template that Instantiate copies: not part of the running scene.
	public static GameObject Prefab(GameObject go) {
		objects.Remove(go);
		return go;
	}

	public static void Frame(KeyCode key = KeyCode.None) {
		pressed = key;
		// deltaTime here is a fixed sixtieth of a second times timeScale, unlike Unity, which
		// measures each frame's real duration.
		Time.deltaTime = Time.timeScale / 60f;
		Time.time += Time.deltaTime;
		StartAll();
		foreach(var b in Behaviours().Where(b => b.started && Runs(b))) {
			Call(b, "Update");
		}
		foreach(var c in coroutines.ToList()) {
			if(c.owner.destroyed || !c.routine.MoveNext()) {
				coroutines.Remove(c);
			}
		}
		Physics();
		pressed = KeyCode.None;
		EndCommand();
	}

	public static void EndCommand() {
		doomed.ToList().ForEach(Kill);
		doomed.Clear();
		if(pending < 0) {
			return;
		}
		objects.ToList().ForEach(Kill);
		coroutines.Clear();
		touching.Clear();
		scene = pending;
		pending = -1;
		loading = true;
		scenes[scene]();
		loading = false;
		Wake();
		StartAll();
	}

	static List<MonoBehaviour> Behaviours() { return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

	// Start, once, before a behaviour's first Update.
	static void StartAll() {
		foreach(var b in Behaviours().Where(b => !b.started && Runs(b))) {
			b.started = true;
			Call(b, "Start");
		}
	}

	static bool Runs(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

	static void Kill(GameObject go) {
		go.destroyed = true;
		go.components.ForEach(c => c.destroyed = true);
		go.transform.children.ToList().ForEach(c => Kill(c.gameObject));
		go.transform.parent?.children.Remove(go.transform);
		objects.Remove(go);
	}

	// Awake, once, for each behaviour on an active object.
	internal static void Wake() {
		for(int i = 0; !loading && i < objects.Count; i++) {
			if(objects[i].activeInHierarchy) {
				foreach(var b in objects[i].components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}
	}

	// Calls a method by name, public or private, as the engine does; an exception is printed and the game goes on.
	public static void Call(Component target, string method, params object[] args) {
		var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try {
			m?.Invoke(target, args);
		} catch(TargetInvocationException e) {
			Console.WriteLine("error: " + e.InnerException);
		}
	}

	static void Physics() {
		var live = objects.Where(o => o.activeInHierarchy).ToList();
		foreach(var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null)) {
			body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
			body.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
		}
		var boxes = live.Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToList();
		var now = new HashSet<(Collider2D, Collider2D)>();
		for(int i = 0; i < boxes.Count; i++) {
			for(int j = i + 1; j < boxes.Count; j++) {
				Vector3 a = boxes[i].transform.position, b = boxes[j].transform.position;
				// Any two enabled boxes whose centres are less than 1 apart on both x and y
				// trigger here, whatever their size or trigger setting, unlike Unity, which uses
				// the collider's size and sends OnTriggerEnter2D only when a trigger is involved.
				if(Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1 && now.Add((boxes[i], boxes[j])) && !touching.Contains((boxes[i], boxes[j]))) {
					Trigger(boxes[i], boxes[j]);
					Trigger(boxes[j], boxes[i]);
				}
			}
		}
		touching = now;
	}

	static void Trigger(Collider2D self, Collider2D other) {
		self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnTriggerEnter2D", other));
	}
}

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float timeScale = 1;
}

public enum KeyCode { None, Space }

public static class Input {
	public static bool GetKeyDown(KeyCode key) { return key == Engine.pressed; }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
}

public static class Application {
	public static void Quit() { Engine.quit = true; }
}

public class Camera : Behaviour {
	public static Camera main {
		get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
	}
}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	/// <summary>
	/// Only prints the clip's name, where Unity plays the clip.
	/// </summary>
	public void Play() { Console.WriteLine("sound: " + clip?.name + " at " + gameObject.name); }
}

public class Collider2D : Behaviour { }
public class BoxCollider2D : Collider2D { }

public class Renderer : Behaviour {
	public int sortingOrder;
}
public class SpriteRenderer : Renderer { }
public class MeshRenderer : Renderer {
	public Material material = new Material();
}
public class Material {
	public Vector2 mainTextureOffset, mainTextureScale;
}

public enum ForceMode2D { Impulse }

// Mass 1: an impulse adds to the velocity.
public class Rigidbody2D : Component {
	public float gravityScale = 1;
	internal Vector2 velocity;
	public void AddForce(Vector2 force, ForceMode2D mode) {
		velocity.x += force.x;
		velocity.y += force.y;
	}
}
}

namespace UnityEngine.Audio {
public class AudioMixer : Object {
	readonly SortedDictionary<string, float> values = new SortedDictionary<string, float>();
	/// <summary>
	/// Accepts any name and returns true, unlike Unity, which returns false for a name the mixer
	/// does not expose.
	/// </summary>
	public bool SetFloat(string name, float value) { values[name] = value; return true; }
	public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	public override string ToString() { return string.Join(" ", values.Select(v => v.Key + "=" + v.Value)); }
}
}

namespace UnityEngine.UI {
public class Text : Behaviour {
	public string text;
}
}

namespace UnityEngine.SceneManagement {
public static class SceneManager {
	public static void LoadScene(int index) { Engine.pending = index; }
	public static void UnloadScene(int index) {
		if(index == Engine.scene) {
			Engine.doomed.AddRange(Engine.objects);
		}
	}
}
}
