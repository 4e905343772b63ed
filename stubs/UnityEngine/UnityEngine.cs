// A plain stand-in for Unity 4's engine: only what Pica's scripts and host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
	internal bool dead;
	public static implicit operator bool(Object o) { return o != null && !o.dead; }
	/// <summary>
	/// Unity accepts any object here and destroys only a component when given one; this stub casts
	/// to GameObject, so anything else throws, and it removes the whole object and its children
	/// once OnGUI has run.
	/// </summary>
	public static void Destroy(Object o) { Engine.doomed.Add((GameObject)o); }
	public static Object Instantiate(Object o, Vector3 p, Quaternion q) {
		var s = (GameObject)o;
		var g = new GameObject(s.name + "(Clone)") { tag = s.tag, layer = s.layer };
		// Only the object's own components are copied, shallowly; Unity also clones the children.
		g.comps = s.comps.Select(c => { var k = (Component)c.MemberwiseClone(); k.gameObject = g; return k; }).ToList();
		g.transform.position = p;
		return g;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	internal List<Component> comps = new();
	public GameObject(string n) { name = n; AddComponent<Transform>(); Engine.scene.Add(this); }
	public Transform transform { get { return GetComponent<Transform>(); } }
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; comps.Add(c); return c; }
	public T GetComponent<T>() where T : Component { return comps.OfType<T>().FirstOrDefault(); }
	public static GameObject Find(string n) { return Engine.scene.Find(g => g.name == n); }
	public static GameObject FindGameObjectWithTag(string t) { return Engine.scene.Find(g => g.tag == t); }
	internal void Send(string m, params object[] a) { foreach (var b in comps.OfType<MonoBehaviour>().Where(b => b.started).ToList()) b.Send(m, a); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
	public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }
}

public class MonoBehaviour : Component {
	internal bool started;
	public void Invoke(string m, float t) { Engine.invokes.Add(Tuple.Create(this, m, Engine.time + t)); }
	internal void Send(string m, params object[] a) {
		var f = GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null) f.Invoke(this, a);
	}
}

public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition;
	/// <summary>
	/// Position is just the sum of local positions up the parent chain, while Unity also applies
	/// the parents' rotation and scale.
	/// </summary>
	public Vector3 position {
		get { return parent ? parent.position + localPosition : localPosition; }
		set { localPosition = parent ? value - parent.position : value; }
	}
	public void Translate(Vector3 v) { position += v; }
}

public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
	public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Quaternion { public static Quaternion identity; }

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
}

public class Texture : Object { }
public class AudioClip : Object { }
public class Material { public Color color; }
public class Renderer : Component { public Material material = new(); }
public class GUIStyle { public int fontSize; }
public enum ScaleMode { StretchToFill, ScaleToFit }
public enum KeyCode { Escape = 27 }
public enum TouchPhase { Began, Moved, Stationary, Ended }
public struct Touch { public Vector2 position; public TouchPhase phase; }
public struct LayerMask { public int value; public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; } }

public class Collider2D : Component { public bool isTrigger; public Vector2 size; }
public class Collision2D { public GameObject gameObject; }
public class Rigidbody2D : Component { public Vector2 velocity; }

public class AudioSource : Component { public void PlayOneShot(AudioClip c) { Engine.log.Add("played " + c.name); } }

public class Animator : Component {
	Dictionary<string, bool> bools = new();
	public void SetBool(string n, bool v) { bools[n] = v; }
	/// <summary>
	/// An unknown name throws KeyNotFoundException here, while Unity returns false.
	/// </summary>
	public bool GetBool(string n) { return bools[n]; }
}

public class Camera : Component {
	/// <summary>
	/// Throws NullReferenceException when no object is tagged MainCamera, where Unity returns null.
	/// </summary>
	public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }
	public Vector3 WorldToScreenPoint(Vector3 p) { return (p - transform.position) * (Screen.height / 10f) + new Vector3(Screen.width / 2, Screen.height / 2, 0); }
}

public static class Physics2D {
	public static Collider2D OverlapCircle(Vector2 p, float r, LayerMask m) {
		return Engine.All<Collider2D>().Find(c => (m.value >> c.gameObject.layer & 1) == 1 && Near(c, p, r));
	}

	static bool Near(Collider2D c, Vector2 p, float r) {
		var d = c.transform.position - p;
		float x = Math.Max(Math.Abs(d.x) - c.size.x / 2, 0), y = Math.Max(Math.Abs(d.y) - c.size.y / 2, 0);
		return x * x + y * y <= r * r;
	}
}

/// <summary>
/// A fixed step, unlike Unity's measured frame time.
/// </summary>
public static class Time { public static float deltaTime = 0.02f; }
public static class Screen { public static int width = 320, height = 480; }
public static class AudioListener { public static float volume = 1; }

public static class Random {
	static System.Random r = new System.Random();
	public static int Range(int a, int b) { return r.Next(a, b); }
	public static float Range(float a, float b) { return a + (float)r.NextDouble() * (b - a); }
}

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new();
	/// <summary>
	/// Values live only in memory for this process, unlike Unity, which saves them between runs.
	/// </summary>
	public static int GetInt(string k) { int v; ints.TryGetValue(k, out v); return v; }
	public static void SetInt(string k, int v) { ints[k] = v; }
}

public static class Application {
	public static void LoadLevel(int n) { Engine.next = n; }
	public static void Quit() { Engine.quit = true; }
	public static void OpenURL(string u) { Engine.log.Add("opened " + u); }
}

public class WWW { public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); } }

public static class Input {
	public static KeyCode keyUp;
	public static Touch[] touches = { };
	public static bool GetKeyUp(KeyCode k) { return k == keyUp; }
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int i) { return touches[i]; }
	/// <summary>
	/// Reads the first touch, so it throws when there are no touches, unlike Unity, which reports
	/// the mouse.
	/// </summary>
	public static Vector3 mousePosition { get { return touches[0].position; } }
}

public static class GUI {
	public static void Label(Rect r, string text, GUIStyle s) { Engine.drawn.Add(string.Format("{0} [{1:0},{2:0} {3:0}x{4:0}]", text, r.x, r.y, r.width, r.height)); }
	public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { Label(r, t.name, null); }
	public static bool Button(Rect r, Texture t, GUIStyle s) {
		Label(r, t.name, s);
		var p = Engine.tap;
		return p.x >= r.x && p.y >= r.y && p.x < r.x + r.width && p.y < r.y + r.height;
	}
}

// The host's side.
public static class Engine {
	public static List<GameObject> scene = new();
	public static List<string> drawn = new(), log = new();
	public static bool quit;
	public static int level, next = -1;
	public static Vector2 tap = new Vector2(-1, -1);
	public static Action<int> load;
	internal static float time;
	internal static List<GameObject> doomed = new();
	internal static List<Tuple<MonoBehaviour, string, float>> invokes = new();
	static List<Collider2D[]> touching = new();

	public static void Frame() {
		foreach (var b in All<MonoBehaviour>().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
		Each("FixedUpdate");
		Physics();
		Each("Update");
		time += Time.deltaTime;
		foreach (var i in invokes.Where(i => i.Item3 <= time).ToList()) { invokes.Remove(i); if (i.Item1) i.Item1.Send(i.Item2); }
		drawn.Clear();
		Each("OnGUI");
		Kill(scene.Where(g => doomed.Any(d => Under(g.transform, d))));
		if (next >= 0) Load(next);
		tap = new Vector2(-1, -1);
		Input.keyUp = 0;
		Input.touches = new Touch[0];
	}

	public static void Load(int n) {
		Kill(scene);
		drawn.Clear();
		level = n;
		next = -1;
		load(n);
	}

	internal static List<T> All<T>() where T : Component { return scene.SelectMany(g => g.comps.OfType<T>()).ToList(); }

	static void Each(string m) { foreach (var g in scene.ToList()) g.Send(m); }

	static bool Under(Transform t, GameObject g) { return t && (t.gameObject == g || Under(t.parent, g)); }

	static void Kill(IEnumerable<GameObject> l) {
		foreach (var g in l.ToList()) {
			g.Send("OnDisable");
			scene.Remove(g);
			g.comps.ForEach(c => c.dead = true);
			g.dead = true;
		}
		doomed.Clear();
	}

	static void Physics() {
		var cs = All<Collider2D>();
		foreach (var r in All<Rigidbody2D>()) {
			r.velocity.y -= 9.81f * Time.deltaTime;
			var t = r.transform;
			t.position += (Vector3)r.velocity * Time.deltaTime;
			var c = r.gameObject.GetComponent<Collider2D>();
			var s = c && !c.isTrigger && r.velocity.y <= 0 ? cs.Find(o => !o.isTrigger && !o.rigidbody2D && Hit(c, o)) : null;
			if (!s) continue;
			t.localPosition.y += s.transform.position.y + (s.size.y + c.size.y) / 2 - t.position.y;
			r.velocity = new Vector2();
		}
		var was = touching;
		touching = new();
		foreach (var a in cs) foreach (var b in cs.Where(b => b != a && (a.rigidbody2D || b.rigidbody2D) && Hit(a, b))) {
			touching.Add(new[] { a, b });
			if (was.Any(p => p[0] == a && p[1] == b)) continue;
			if (a.isTrigger || b.isTrigger) a.gameObject.Send("OnTriggerEnter2D", b);
			else a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
		}
	}

	static bool Hit(Collider2D a, Collider2D b) {
		var d = a.transform.position - b.transform.position;
		return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2;
	}
}
