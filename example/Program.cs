// Plays Unity's part for Pica: builds the levels, runs frames on typed commands, prints what was drawn and played.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Build must be set before Load, which calls load to fill the scene; the first pass runs "wait
	/// 1", so one frame of the home menu prints before any input is read.
	/// </summary>
	static void Main() {
		Engine.load = Build;
		Engine.Load(0);
		// An empty line or a missing argument throws IndexOutOfRangeException, and a bad number or
		// an unknown word throws FormatException; both print the usage line.
		for (var l = "wait 1"; l != null && !Engine.quit; l = Console.ReadLine())
			try { Run(l.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (SystemException e) when (e is FormatException or IndexOutOfRangeException) { Console.WriteLine("usage: tap X Y | esc | flick DX DY | wait N"); }
	}

	static void Run(string[] a) {
		// Tap and Escape run two frames: a level loaded in the first empties drawn, and the second
		// frame draws the new screen.
		int n = 2;
		switch (a[0]) {
			case "tap": Engine.tap = new Vector2(float.Parse(a[1]), float.Parse(a[2])); break;
			case "esc": Input.keyUp = KeyCode.Escape; break;
			case "flick": Flick(float.Parse(a[1]), float.Parse(a[2])); n = 1; break;
			case "wait": n = int.Parse(a[1]); break;
			default: throw new FormatException();
		}
		for (; n > 0 && !Engine.quit; n--) Engine.Frame();
		Console.WriteLine("level " + Engine.level);
		// drawn holds only the last frame's GUI, while log gathers every sound and link since the
		// last print.
		foreach (var s in Engine.drawn.Concat(Engine.log)) Console.WriteLine("  " + s.Replace("\n", " / "));
		Engine.log.Clear();
		if (Engine.quit) Console.WriteLine("  quit");
	}

	public static void Flick(float dx, float dy) {
		// Frame clears Input.touches after each frame, so each phase is set just before its frame;
		// the drag starts at the centre of the 320×480 screen.
		foreach (var p in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
			Input.touches = new[] { new Touch { phase = p, position = p == TouchPhase.Began ? new Vector2(160, 240) : new Vector2(160 + dx, 240 + dy) } };
			Engine.Frame();
		}
	}

	public static void Build(int level) {
		var cam = new GameObject("Main Camera");
		cam.AddComponent<AudioSource>();
		if (level == 0) Add<HomeMenu>(cam);
		if (level == 2) Add<GameOver>(cam);
		if (level != 1) return;
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var pica = Box("Pica", null, 0.3f, 0.6f, 0.6f, false);
		pica.tag = "Player";
		pica.AddComponent<Rigidbody2D>();
		pica.AddComponent<AudioSource>();
		var p = Add<Pica>(pica);
		p.picaWings = Box("wings", pica, 0, 0, 0, false);
		p.picaWings.AddComponent<Animator>();
		p.groundCheck = Box("groundCheck", pica, -0.3f, 0, 0, false).transform;
		// Layer 8 is the bit that the mask 1 << 8 selects for the ground check.
		Box("Ground", null, -1, 6, 2, false).layer = 8;
		p.whatIsGround = 1 << 8;
		Add<MainCam>(cam).player = pica;
		Add<SpawnGameObject>(Box("Spawner", cam, 7, 0, 0, false)).obj = new[] { Prefab<Points>("seed", true), Prefab<Enemys>("coconut", false) };
		Add<Destroyer>(Box("Destroyer", cam, -7, 20, 2, true));
		foreach (var y in new[] { 2.5f, -1.5f }) Add<Cloud>(Box("Cloud", null, y, 0, 0, false)).gameObject.AddComponent<Renderer>();
	}

	static GameObject Box(string name, GameObject parent, float y, float w, float h, bool trigger) {
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(0, y, 0);
		if (w == 0) return g;
		var c = g.AddComponent<Collider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return g;
	}

	static GameObject Prefab<T>(string name, bool trigger) where T : MonoBehaviour, new() {
		var g = Box(name, null, 0, 0.5f, 0.5f, trigger);
		// Out of the scene, a prefab never starts, moves or collides; it only serves Instantiate.
		Engine.scene.Remove(g);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<T>();
		return g;
	}

	static T Add<T>(GameObject g) where T : MonoBehaviour, new() {
		var b = g.AddComponent<T>();
		// Textures and clips are named after their fields, so the output reads like "played
		// sfxPica".
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(b, new GUIStyle());
			else if (f.FieldType == typeof(Texture)) f.SetValue(b, new Texture { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(b, new AudioClip { name = f.Name });
		return b;
	}
}
