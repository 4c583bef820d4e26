// Stand-in of the Unity engine so that the scripts in src/ run here: frames, timers, contacts, input,
// saved settings and levels.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

/// <summary>
/// What the engine does for its host: holds the scene, runs frames and loads levels.
/// </summary>
public static class Engine {
	/// <summary>
	/// Seconds of scaled time in one frame.
	/// </summary>
	public const float FrameTime = 1f / 60;
	/// <summary>
	/// Builds a level by name as its scene file would; set by the host.
	/// </summary>
	public static Action<string> build;
	internal static List<GameObject> all = new List<GameObject>();
	internal static List<GameObject> pending = new List<GameObject>();
	internal static string next;
	static List<Timer> timers = new List<Timer>();
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

	class Timer {
		public Object owner;
		public float due, repeat;
		public Action act;
	}

	internal static IEnumerable<GameObject> Scene() {
		return all.Where(g => g.activeInHierarchy && !g.root.prefab);
	}

	internal static void Later(Object owner, float seconds, float repeat, Action act) {
		timers.Add(new Timer { owner = owner, due = Time.time + seconds, repeat = repeat, act = act });
	}

	/// <summary>
	/// Keeps the object and its children out of the scene, as a prefab that Instantiate copies.
	/// </summary>
	public static GameObject Prefab(GameObject g) {
		g.prefab = true;
		return g;
	}

	/// <summary>
	/// Removes every object and timer, then builds the level.
	/// </summary>
	public static void Load(string level) {
		all.ForEach(Kill);
		all.Clear();
		pending.Clear();
		timers.Clear();
		touching.Clear();
		next = null;
		Application.loadedLevelName = level;
		build(level);
	}

	/// <summary>
	/// One frame: due timers, Start and Update of the scripts, first contacts, then what was
	/// destroyed goes and a requested level loads.
	/// </summary>
	public static void Frame() {
		Time.time += FrameTime * Time.timeScale;
		foreach (Timer t in timers.ToArray()) {
			if (t.owner == null)
				timers.Remove(t);
			else if (t.due <= Time.time) {
				if (t.repeat > 0)
					t.due += t.repeat;
				else
					timers.Remove(t);
				t.act();
			}
		}
		List<MonoBehaviour> scripts = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		foreach (MonoBehaviour s in scripts.Where(s => !s.started).ToList()) {
			s.started = true;
			s.Send("Start", null);
		}
		foreach (MonoBehaviour s in scripts)
			if (s.gameObject.activeInHierarchy)
				s.Send("Update", null);
		Contacts();
		Input.last = new HashSet<KeyCode>(Input.held);
		pending.ForEach(Kill);
		pending.Clear();
		all.RemoveAll(g => g.destroyed);
		if (next != null)
			Load(next);
	}

	/// <summary>
	/// A plain box check: two colliders that overlap now and did not last frame get
	/// OnTriggerEnter2D where either is a trigger, else OnCollisionEnter2D.
	/// </summary>
	static void Contacts() {
		Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
		var now = new HashSet<(Collider2D, Collider2D)>();
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++) {
				Collider2D a = colliders[i], b = colliders[j];
				Vector3 d = a.transform.position - b.transform.position;
				if (Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y || !now.Add((a, b)) || touching.Contains((a, b)))
					continue;
				if (a.isTrigger || b.isTrigger) {
					Send(a, "OnTriggerEnter2D", b);
					Send(b, "OnTriggerEnter2D", a);
				} else {
					Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		touching = now;
	}

	static void Send(Collider2D to, string method, object argument) {
		foreach (MonoBehaviour s in to.gameObject.components.OfType<MonoBehaviour>().ToList())
			s.Send(method, argument);
	}

	static void Kill(GameObject g) {
		g.destroyed = true;
		g.components.ForEach(c => c.destroyed = true);
		g.transform.children.ForEach(t => Kill(t.gameObject));
	}
}

public static class Time {
	public static float time;
	public static float timeScale = 1;
}

public enum KeyCode { Space, A, D, S, W }

public static class Input {
	/// <summary>
	/// The keys held in this frame; the host sets them.
	/// </summary>
	public static HashSet<KeyCode> held = new HashSet<KeyCode>();
	internal static HashSet<KeyCode> last = new HashSet<KeyCode>();

	public static bool GetKey(KeyCode key) {
		return held.Contains(key);
	}

	public static bool GetKeyDown(KeyCode key) {
		return held.Contains(key) && !last.Contains(key);
	}
}

/// <summary>
/// Saved settings, kept in memory.
/// </summary>
public static class PlayerPrefs {
	static Dictionary<string, object> values = new Dictionary<string, object>();

	public static int GetInt(string key) {
		return values.TryGetValue(key, out object v) && v is int i ? i : 0;
	}

	public static string GetString(string key) {
		return values.TryGetValue(key, out object v) && v is string s ? s : "";
	}

	public static void SetInt(string key, int value) {
		values[key] = value;
	}

	public static void SetString(string key, string value) {
		values[key] = value;
	}

	public static void DeleteAll() {
		values.Clear();
	}
}

public static class Application {
	public static string loadedLevelName;
	/// <summary>
	/// Set by Quit; the host ends the run.
	/// </summary>
	public static bool quit;

	/// <summary>
	/// At the end of the frame every object goes and the host builds the level.
	/// </summary>
	public static void LoadLevel(string name) {
		Engine.next = name;
	}

	public static void Quit() {
		quit = true;
	}
}

public static class Random {
	static System.Random random = new System.Random();

	public static void InitState(int seed) {
		random = new System.Random(seed);
	}

	/// <summary>
	/// From min up to max, without max.
	/// </summary>
	public static int Range(int min, int max) {
		return random.Next(min, max);
	}
}
}
