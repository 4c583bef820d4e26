// The host's part: builds in code the scenes that the scripts load, as the scene files would hold
// them, and feeds them input from standard input, a line a step.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game {
	/// <summary>
	/// Each one of these words is clicked by calling the first scene script that has a public
	/// method of that name.
	/// </summary>
	static readonly string[] buttons = { "startgame", "exit", "getstage1", "getstage2", "getstage3" };
	const string forms = "accepted: a button (startgame, exit, getstage1, getstage2, getstage3), keys to hold and a number of frames (W D 30; keys W A S D Space), or quit";

	public static void Main() {
		// Invariant culture keeps decimal points in reported positions.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		Console.WriteLine(Report());
		string line;
		// quit is tested before ReadLine, so no line is read after a step that quits.
		while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Step(line));
	}

	/// <summary>
	/// A fresh run: nothing saved, time running, the menu open.
	/// </summary>
	public static void Start() {
		// Settings, clock scale and quit flag are static and outlive a run; a timeScale of 0 would
		// stop the clock and every timer.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.quit = false;
		// Load calls build, so it is set first.
		Engine.build = Build;
		Engine.Load("menu");
		Engine.Frame();
	}

	/// <summary>
	/// Clicks a button and runs a frame, or holds the keys for the frames; then tells what the scene shows.
	/// </summary>
	public static string Step(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 1 && buttons.Contains(words[0])) {
			// GetMethod by name sees public methods only; the first script with one takes the
			// click, and with none the pair is all null.
			var button = Object.FindObjectsOfType<MonoBehaviour>().Select(s => (s, m: s.GetType().GetMethod(words[0]))).FirstOrDefault(b => b.m != null);
			if (button.m == null)
				return "no button " + words[0] + " here; " + forms;
			button.m.Invoke(button.s, null);
			// LoadLevel only takes effect at a frame's end, hence the frame.
			Engine.Frame();
		} else if (words.Length > 0 && int.TryParse(words[^1], out int frames) && frames >= 0 && words[..^1].All(Enum.GetNames<KeyCode>().Contains)) {
			// GetKeyDown is true only in the first frame, since each frame copies held into
			// Input.last.
			Input.held = words[..^1].Select(Enum.Parse<KeyCode>).ToHashSet();
			for (int i = 0; i < frames && !Application.quit; i++)
				Engine.Frame();
			// Input.last keeps these keys one frame more, so a key held again in the next step
			// gives no GetKeyDown at once.
			Input.held.Clear();
		} else
			return forms;
		return Report();
	}

	public static string Report() {
		string level = Application.loadedLevelName, s = level;
		// Held as dynamic to read CPU and CPU2 by the same member names; null when the scene has
		// neither.
		dynamic cpu = Object.FindObjectsOfType<CPU>().FirstOrDefault() ?? (MonoBehaviour)Object.FindObjectsOfType<CPU2>().FirstOrDefault();
		if (level == "menu")
			s += " sound:" + (Object.FindObjectsOfType<AudioSource>()[0].isPlaying ? "played" : "silent");
		else if (level == "load")
			s += " locks shown:" + string.Join(",", new[] { "LOCK1", "LOCK2", "LOCK3" }.Where(n => GameObject.Find(n) != null));
		else if (cpu == null)
			s += " (no script in src/ controls this stage)";
		else {
			// As a GameObject, tank == null uses Object's operator, so a destroyed tank reads
			// none.
			GameObject tank = cpu.TANK;
			// alive counts tagged scene objects, leaving out the prefabs; the tank faces local -y
			// and a shell its x axis, as Tank sets them.
			s += $" lives:{cpu.healthtext.text} to come:{cpu.ENM1 + cpu.ENM2} alive:{Count("ENM") + Count("ENM2")} images:{Count("image")}"
				+ " tank:" + (tank == null ? "none" : $"({tank.transform.position.x:0.##},{tank.transform.position.y:0.##}) facing {Facing(tank.transform, new Vector3(0, -1, 0))}")
				+ " shells:" + string.Join(",", Object.FindObjectsOfType<bullet>().Select(b => "yours " + Facing(b.transform, new Vector3(1, 0, 0)))
					.Concat(Object.FindObjectsOfType<BulletEnm>().Select(b => "enemy " + Facing(b.transform, new Vector3(1, 0, 0)))))
				+ " base:" + (GameObject.Find("TANK-EGL").GetComponent<Animator>().enabled ? "hit" : "whole")
				+ " game over:" + (GameObject.Find("gameover") != null ? "shown" : "hidden")
				+ $" bonuses:{Count("re")} bonus flag:{GameObject.Find("touch").GetComponent<touch>().rewad}";
		}
		return s + $" | h={PlayerPrefs.GetInt("h")} stage1={PlayerPrefs.GetString("stage1")} stage2={PlayerPrefs.GetString("stage2")} stage3={PlayerPrefs.GetString("stage3")}";
	}

	static int Count(string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	static string Facing(Transform t, Vector3 forward) {
		// The larger turned component names the side, and ties go to up or down; turned 180
		// degrees, (0,-1,0) becomes (0,1,0), so up.
		Vector3 f = t.rotation * forward;
		return Math.Abs(f.x) > Math.Abs(f.y) ? (f.x > 0 ? "right" : "left") : (f.y > 0 ? "up" : "down");
	}

	static void Build(string level) {
		// Any other level but lave3 gets a stage; lave3 stays empty, so Report finds no
		// controller.
		if (level == "menu")
			new GameObject("menu").AddComponent<menu>().sound = new GameObject("click").AddComponent<AudioSource>();
		else if (level == "load") {
			var stages = new GameObject("stages").AddComponent<load>();
			stages.LOCK1 = new GameObject("LOCK1");
			stages.LOCK2 = new GameObject("LOCK2");
			stages.LOCK3 = new GameObject("LOCK3");
		} else if (level != "lave3")
			Stage(level);
	}

	/// <summary>
	/// A walled field with the base and its bricks at the bottom, four spawn points at the top, the
	/// prefabs, the counter images and the interface, and the controller wired to them.
	/// </summary>
	static void Stage(string level) {
		new GameObject("touch").AddComponent<touch>();
		// Walls frame the field from -6 to 6 and stay Untagged; bricks are tagged wall2.
		Box("wall", 0, 6.5f, 14, 1, "Untagged");
		Box("wall", 0, -6.5f, 14, 1, "Untagged");
		Box("wall", -6.5f, 0, 1, 12, "Untagged");
		Box("wall", 6.5f, 0, 1, 12, "Untagged");
		foreach (var (x, y) in new[] { (-1, -5.5f), (1, -5.5f), (-1, -4.5f), (0, -4.5f), (1, -4.5f), (-3, 0), (-2, 0), (2, 0), (3, 0) })
			Box("brick", x, y, 1, 1, "wall2");
		var anim = Box("TANK-EGL", 0, -5.5f, 1, 1, "Untagged").AddComponent<Animator>();
		anim.enabled = false;

		GameObject spark = Effect("fier"), explosion = Effect("fier2");
		// Prefab hides what Box put in the scene, so only Instantiate copies show.
		var shell = Engine.Prefab(Box("bullet", 0, 0, 0.2f, 0.2f, "Untagged")).AddComponent<bullet>();
		shell.fier = spark;
		shell.fier2 = explosion;
		var enemyShell = Engine.Prefab(Box("bulletenm", 0, 0, 0.2f, 0.2f, "Untagged")).AddComponent<BulletEnm>();
		// Only the enemy shell is a trigger, so its contacts come as OnTriggerEnter2D, and the
		// player's as OnCollisionEnter2D unless the other box is one.
		enemyShell.gameObject.GetComponent<Collider2D>().isTrigger = true;
		enemyShell.fier = spark;
		enemyShell.fier2 = explosion;
		var bonus = Engine.Prefab(Box("reward", 0, 0, 0.8f, 0.8f, "re"));
		bonus.GetComponent<Collider2D>().isTrigger = true;
		bonus.AddComponent<reward>();

		dynamic cpu = level == "lave1" ? new GameObject("CPU").AddComponent<CPU>() : new GameObject("CPU").AddComponent<CPU2>();
		cpu.Enemy1 = Enemy("ENM", 1, enemyShell.gameObject, bonus);
		cpu.Enemy2 = Enemy("ENM2", 2, enemyShell.gameObject, bonus);
		// Six are queued either way: stage one has four ENM and two ENM2, and other stages the
		// reverse; an image is made for each.
		cpu.ENM1 = level == "lave1" ? 4 : 2;
		cpu.ENM2 = level == "lave1" ? 2 : 4;
		for (int i = 0; i < cpu.ENM1 + cpu.ENM2; i++)
			new GameObject("image").tag = "image";
		cpu.pos1 = Point(null, -5, 5, 0);
		cpu.pos2 = Point(null, -1.7f, 5, 0);
		cpu.pos3 = Point(null, 1.7f, 5, 0);
		cpu.pos4 = Point(null, 5, 5, 0);
		cpu.anim = anim;
		cpu.planGameOver = new GameObject("gameover");
		cpu.planGameOver.SetActive(false);
		cpu.TANKP = Engine.Prefab(Tank(shell.gameObject));
		// Turned 180 degrees, so a tank placed here faces up.
		cpu.postank = Point(null, -2.5f, -5.5f, 180);
		cpu.healthtext = new GameObject("lives").AddComponent<Text>();
		if (level == "lave1") {
			cpu.TANK = Tank(shell.gameObject);
			cpu.TANK.transform.position = cpu.postank.position;
			cpu.TANK.transform.rotation = cpu.postank.rotation;
			cpu.Health = 2;
			cpu.healthtext.text = "2";
		}
	}

	static GameObject Box(string name, float x, float y, float width, float height, string tag) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector2(x, y);
		g.AddComponent<Collider2D>().size = new Vector2(width, height);
		return g;
	}

	static GameObject Effect(string name) {
		var g = Engine.Prefab(new GameObject(name));
		g.AddComponent<destroy>();
		return g;
	}

	/// <summary>
	/// A point at (x, y) on the parent, or in the scene, turned by z degrees.
	/// </summary>
	static Transform Point(GameObject parent, float x, float y, float z) {
		Transform t = new GameObject("point").transform;
		if (parent != null)
			t.SetParent(parent.transform);
		t.localPosition = new Vector2(x, y);
		t.localRotation = Quaternion.Euler(0, 0, z);
		return t;
	}

	/// <summary>
	/// The player's tank; it faces its local -y, and its shell point turns the shell's x axis that way.
	/// </summary>
	static GameObject Tank(GameObject shell) {
		GameObject tank = Box("PICSELART--TANK1", 0, 0, 0.9f, 0.9f, "Player");
		var move = tank.AddComponent<MOVE>();
		move.bullet = shell;
		// Turned -90 degrees, so the shell's x axis points along the tank's local -y.
		move.posbullet = Point(tank, 0, -0.6f, -90);
		return tank;
	}

	static GameObject Enemy(string tag, int health, GameObject shell, GameObject bonus) {
		GameObject tank = Engine.Prefab(Box("enemy", 0, 0, 0.9f, 0.9f, tag));
		tank.AddComponent<SpriteRenderer>();
		var enemy = tank.AddComponent<Enemy>();
		enemy.Health = health;
		enemy.bullet = shell;
		// Instantiate remaps these, so each copy has its own points.
		enemy.posbullet = Point(tank, 0, -0.6f, -90);
		enemy.reward = bonus;
		// A grid 1.5 apart from -1.5 to 1.5; i = 5 gives x = 2 * 1.5 - 1.5 = 1.5 and y = 1 * 1.5 -
		// 1.5 = 0.
		enemy.pos = Enumerable.Range(0, 9).Select(i => Point(tank, i % 3 * 1.5f - 1.5f, i / 3 * 1.5f - 1.5f, 0)).ToArray();
		return tank;
	}
}
