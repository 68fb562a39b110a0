/*
 * Stands in for the engine's driver. Build creates scene 1 from code and wires the game's scripts
 * to placeholder objects. Main feeds each line of standard input to Run, which sets Input and
 * calls Engine.Frame the asked number of times. After each line, Print writes the clock and then
 * the description of each object whose drawn state differs from the last print. A level request
 * raised during a frame is echoed: asking for level 1 rebuilds the scene in place, and any other
 * level ends the run. Run and Build are public so the tests can play lines without Main.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Builds scene 1 in code, runs one frame for each line of
/// standard input (an optional count first, then left, right, up, down and keys or buttons held)
/// and prints what changed on screen, with the sounds as they play.
/// </summary>
public static class Level {
	/// <summary>
	/// Last printed description of each object. Keys from a scene torn down by Build stay, so the
	/// objects of a rebuilt scene are all new keys and print in full.
	/// </summary>
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	static void Main () {
		// The invariant culture makes the formatted times and coordinates print with a dot as
		// decimal separator whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Print runs even for the line that ended the run, so the last frame's changes still
			// appear before the loop stops.
			bool going = Run(line);
			Print();
			if (!going) {
				break;
			}
		}
	}

	/// <summary>
	/// Runs the frames of one line of input; false once a level other than this one is loaded.
	/// </summary>
	public static bool Run (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A leading integer is the frame count, and without one a single frame runs. "20 right"
		// gives 20 frames with horizontal 1, while "right 20" runs one frame and holds "20" as a
		// key.
		bool counted = int.TryParse(words.FirstOrDefault(), out int count);
		float horizontal = 0f, vertical = 0f;
		List<string> keys = new List<string>();
		// Later words win, so "left right" leaves horizontal at 1. Any other word, such as W or
		// Space, is held as a key or button.
		foreach (string word in words.Skip(counted ? 1 : 0)) {
			switch (word) {
				case "left": horizontal = -1f; break;
				case "right": horizontal = 1f; break;
				case "up": vertical = 1f; break;
				case "down": vertical = -1f; break;
				default: keys.Add(word); break;
			}
		}
		for (int i = 0; i < (counted ? count : 1); i++) {
			// The same held set is passed every frame, so Input.IsDown is true only on the line's
			// first frame. It is not true even then if the key was already held on the previous
			// line's last frame.
			Input.Set(horizontal, vertical, keys);
			Engine.Frame();
			// The request is taken and cleared before acting, so it is handled once. loadedLevel
			// is the int 1, so only LoadLevel(1) matches. A name such as "scene2", or any other
			// number, returns false and leaves the rest of the count unplayed.
			object level = Application.levelAsked;
			Application.levelAsked = null;
			if (level != null) {
				Console.WriteLine("load level " + level);
				if (!level.Equals(Application.loadedLevel)) {
					return false;
				}
				// Rebuilds scene 1 from scratch, and any remaining frames of the count then play
				// on the new objects.
				Build();
			}
		}
		return true;
	}

	static void Print () {
		Console.WriteLine($"-- {Time.time:0.00} s");
		foreach (GameObject o in Engine.objects) {
			string now = Drawn(o);
			// Only new or changed descriptions are printed, so a frame where nothing changed shows
			// just the time header.
			if (!shown.TryGetValue(o, out string before) || before != now) {
				Console.WriteLine($"   {o.name}: {now}");
			}
			shown[o] = now;
		}
	}

	static string Drawn (GameObject o) {
		// Uses Object's bool conversion, which is false for a destroyed object.
		if (!o) {
			return "gone";
		}
		Vector3 p = o.transform.position, k = o.transform.localScale;
		SpriteRenderer r = o.GetComponent<SpriteRenderer>();
		Animator a = o.GetComponent<Animator>();
		string s = (o.activeSelf ? "shown" : "hidden") + $" at {p.x:0.##},{p.y:0.##}";
		if (k.x != 1f || k.y != 1f) {
			s += $" scale {k.x:0.##},{k.y:0.##}";
		}
		if (r != null) {
			s += " sprite " + r.sprite.name;
			Color c = r.color;
			if (c.r != 1f || c.g != 1f || c.b != 1f || c.a != 1f) {
				s += $" tint {c.r:0.##},{c.g:0.##},{c.b:0.##},{c.a:0.##}";
			}
		}
		if (a != null && a.enabled) {
			// Appends " playing" and then the name of each bool parameter that is true, e.g. "
			// playing go". Float parameters and false bools are left out.
			s += string.Concat(a.parameters.Where(x => x.Value is true).Select(x => " " + x.Key).Prepend(" playing"));
		}
		return s;
	}

	/// <summary>
	/// Gives a positioned object a sprite named after it and a box collider of the given size.
	/// Trigger colliders raise OnTriggerEnter2D instead of collision messages.
	/// </summary>
	static GameObject Make (string name, float x, float y, float width, float height, bool trigger) {
		GameObject o = Shape(name);
		o.transform.position = new Vector3(x, y, 0f);
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return o;
	}

	static Rigidbody2D Body (GameObject o, float mass) {
		Rigidbody2D body = o.AddComponent<Rigidbody2D>();
		body.mass = mass;
		return body;
	}

	static GameObject Shape (string name) {
		GameObject o = new GameObject(name);
		o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return o;
	}

	// Each sprite or clip a script names and the scene leaves empty gets a blank one of that name.
	static T Script<T> (GameObject o) where T : MonoBehaviour, new() {
		// GetFields without flags visits only public fields. A clip field named jump gets a clip
		// named jump, so PlayOneShot of it prints "sound jump".
		T script = o.AddComponent<T>();
		foreach (var field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Sprite)) {
				field.SetValue(script, new Sprite { name = field.Name });
			}
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = field.Name });
			}
		}
		return script;
	}

	public static void Build () {
		// Clearing first drops every object of the previous build from Engine.objects and forgets
		// current contacts, so Build can run again to reload.
		Engine.Clear();
		Application.loadedLevel = 1;
		GameObject ground = Make("ground", 400f, -1f, 1400f, 2f, false);
		ground.tag = "earth";
		// Layer 8 matches whatIsGround below (1 << 8 = 256), so the ground is what OverlapCircle
		// at the feet can find.
		ground.layer = 8;

		GameObject camera1 = new GameObject("camera1");
		camera1.transform.position = new Vector3(5.1257f, 1.5f, -10f);
		camera1.AddComponent<CammShot>();

		GameObject chaser = Make("михалыч_0", -200f, 1.5f, 1f, 3f, false);
		Body(chaser, 100f);
		chaser.AddComponent<Animator>();
		chaser.AddComponent<AudioSource>();
		Script<mihail>(chaser).cam = camera1;
		mih pad = Make("mih", -150f, 0.5f, 1f, 1f, true).AddComponent<mih>();
		pad.x = 1000f;
		pad.y = 60000f;

		GameObject player = Make("player", 0f, 2f, 1f, 4f, false);
		player.GetComponent<BoxCollider2D>().enabled = false;
		player.AddComponent<CircleCollider2D>().enabled = false;
		Body(player, 80f).isKinematic = true;
		player.AddComponent<ConstantForce2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<pause>();
		player.AddComponent<level2>().dver = true;
		GameObject feet = new GameObject("groundCheck");
		feet.transform.parent = player.transform;
		// Set after parenting, so the stored offset is (0,-2) from the player at (0,2). The check
		// point therefore stays at the bottom of the player's 4-unit-tall box as it moves.
		feet.transform.position = new Vector3(0f, 0f, 0f);

		characterController c = Script<characterController>(player);
		c.num_scene = 1;
		c.speed = 1f;
		c.jumpForce = 72000f;
		c.groundCheck = feet.transform;
		c.whatIsGround = 1 << 8;
		c.camera1 = camera1;
		c.mih = chaser;
		c.plashka = Shape("plashka");
		c.panel = Shape("panel");
		c.panel.SetActive(false);
		c.Finish = Shape("Finish");
		c.Power = Shape("Power");
		c.A = Shape("A");
		c.U = Shape("U");
		c.E = Shape("E");
		c.ImgHG = Shape("ImgHG");
		c.ImgAueG = Shape("ImgAueG");
		c.ImgAueG.AddComponent<Animator>();
		c.pleaseDown = Shape("pleaseDown");
		c.pleaseDown1 = Shape("pleaseDown1");

		Make("star", 4f, 2f, 1f, 1f, true);
		Make("star", 6f, 2f, 1f, 1f, true);
		Make("star", 8f, 2f, 1f, 1f, true);
		Make("finish", 12f, 2f, 1f, 4f, true);
		Make("Lol", 16f, 2f, 1f, 4f, true);
		GameObject door = Make("door", 20f, 2f, 1f, 4f, true);
		door.tag = "dver";
		dver d = Script<dver>(door);
		d.don = player;
		d.x = new Vector3(23f, 2f, 0f);
		// d.dver1 is the blank sprite Script gave that field, so the door starts out drawn with
		// that sprite name.
		door.GetComponent<SpriteRenderer>().sprite = d.dver1;
		Make("enemy", 35f, 1f, 1f, 2f, false).AddComponent<enemy>();
		Make("enemyRun", 50f, 1f, 1f, 2f, false).AddComponent<enemyRun>();
		Make("enemyJump", 65f, 1f, 1f, 2f, false);
		// Runs after all three enemies exist. The name prefix also catches enemyJump, which has no
		// script, so each of the three gets a mass-10 body.
		foreach (GameObject foe in Engine.objects.Where(o => o.name.StartsWith("enemy"))) {
			Body(foe, 10f);
		}
		Make("Bird_Flight", 78f, 6f, 1f, 1f, true);
		Make("spric", 88f, 6f, 1f, 1f, true);
		Make("jump1", 98f, 0.5f, 1f, 1f, true);
		Make("jump", 130f, 0.5f, 1f, 1f, true);
		Make("endLevel", 160f, 2f, 1f, 4f, true);
		Make("saw", -6f, 0.5f, 1f, 1f, true);
		Make("dead", -16f, 0.5f, 1f, 1f, true);
		Make("dieCollider", -28f, 0.5f, 1f, 1f, true);

		GameObject smoke = Make("smoke", 0f, 50f, 2f, 2f, true);
		smoke.AddComponent<Animator>();
		smoke.AddComponent<smoke>();
		// Engine.Step skips force and gravity for a kinematic body but still moves it by its
		// velocity, so the house drifts 2 units per second, 0.04 per frame.
		Rigidbody2D house = Body(Make("domSimon", -4f, 50f, 2f, 2f, false), 1f);
		house.isKinematic = true;
		house.velocity = new Vector2(2f, 0f);

		// A separate setup far to the right at x 1000: a box moved by its own script, with camera2
		// following it.
		GameObject box = Make("box", 1000f, 0.5f, 1f, 1f, false);
		Body(box, 5f);
		box.AddComponent<Move>().speed = 5f;
		GameObject camera2 = new GameObject("camera2");
		camera2.transform.position = new Vector3(1000f, 0.5f, -10f);
		camera2.AddComponent<newcam>().target = box.transform;
	}
}
