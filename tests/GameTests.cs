/*
 * Drives the game one frame at a time through Engine and Program.Build, and checks menus, flicks,
 * physics, spawning, scoring and the game-over screen by the GUI labels drawn, the sounds and
 * links logged, the level loaded and the saved prefs. Level loads a scene and clears the log.
 * Input is then set on Engine or Input before frames run, because each Frame clears it at its end.
 * Engine, Input, AudioListener and PlayerPrefs are static and keep their state between tests, so
 * tests that depend on volume or HighScore set those values first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static void Level(int n) { Engine.load = Program.Build; Engine.log.Clear(); Engine.Load(n); }
	static void Frames(int n) { while (n-- > 0) Engine.Frame(); }
	/// <summary>
	/// Two frames: the first acts on the tap, and the second draws the screen that results.
	/// </summary>
	static void Tap(float x, float y) { Engine.tap = new Vector2(x, y); Frames(2); }
	static void Esc() { Input.keyUp = KeyCode.Escape; Frames(2); }
	/// <summary>
	/// Labels are drawn as "text [x,y wxh]", so the added " [" keeps "btnSound" from matching
	/// "btnSoundMute [...]".
	/// </summary>
	static bool Drawn(string s) { return Engine.drawn.Any(d => d.StartsWith(s + " [")); }
	static Transform Of(string name) { return GameObject.Find(name).transform; }
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Index 0 is the seed prefab and index 1 the coconut, in the order Build gives them; the clone
	/// starts on the next frame.
	/// </summary>
	static GameObject Drop(int i, string at) { return (GameObject)Object.Instantiate(Get<SpawnGameObject>("Spawner").obj[i], Of(at).position, Quaternion.identity); }

	[Fact] public void PlayOpensGame() { Level(0); Tap(250, 330); Assert.Equal(1, Engine.level); }

	[Fact] public void HelpOpensHelp() { Level(0); Tap(260, 210); Assert.Equal(3, Engine.level); }

	[Fact] public void SoundMutesAndUnmutes() {
		AudioListener.volume = 1; Level(0);
		Tap(260, 250); Assert.True(AudioListener.volume == 0 && Drawn("btnSoundMute"));
		Tap(260, 250); Assert.True(AudioListener.volume == 100 && Drawn("btnSound"));
	}

	[Fact] public void ExitNoticeCancelsOrQuits() {
		Level(0); Esc(); Tap(250, 330); Assert.True(Drawn("txrNotif") && Engine.level == 0);
		Tap(180, 250); Assert.False(Drawn("txrNotif") || Engine.quit);
		Esc(); Tap(120, 250); Assert.True(Engine.quit);
	}

	[Fact] public void DragFlicksPica() {
		Level(1); var body = Get<Rigidbody2D>("Pica");
		Program.Flick(40, 60); Assert.Equal(new Vector2(3, 5), body.velocity); Assert.Contains("played sfxPica", Engine.log);
		Program.Flick(-40, -60); Assert.Equal(new Vector2(-3, 0), body.velocity);
		// When Pica is lifted to y 20, far from the ground, a flick is expected to give it no
		// upward speed.
		Of("Pica").position = new Vector3(0, 20, 0); Program.Flick(0, 60); Assert.Equal(0, body.velocity.y);
	}

	[Fact] public void FallingOutOrEscapeLeavesGame() {
		Level(1); Of("Pica").position = new Vector3(0, -10, 0); Frames(1); Assert.Equal(2, Engine.level);
		Level(1); Esc(); Assert.Equal(0, Engine.level);
	}

	[Fact] public void WingsKnowWhenGrounded() {
		Level(1); Frames(1); Assert.True(Get<Animator>("wings").GetBool("Grounded"));
		Program.Flick(0, 60); Frames(10); Assert.False(Get<Animator>("wings").GetBool("Grounded"));
	}

	[Fact] public void CameraClimbsOnlyWhilePicaIsAboveZero() {
		Level(1); Frames(1); float y = Of("Main Camera").position.y; Assert.True(y > 0);
		Of("Pica").position = new Vector3(5, -2, 0); Frames(1); Assert.Equal(y, Of("Main Camera").position.y);
	}

	[Fact] public void SeedScores() {
		Level(1); var seed = Drop(0, "Pica"); Frames(1);
		Assert.True(!seed && Drawn("x1")); Assert.Contains("played sfxPoint", Engine.log);
	}

	[Fact] public void CoconutHurts() { Level(1); Drop(1, "Pica"); Frames(1); Assert.Contains("played sfxHurt", Engine.log); }

	[Fact] public void LeavingSavesScoreAndBeatenHighScore() {
		PlayerPrefs.SetInt("HighScore", 1);
		Level(1); Get<MainCam>("Main Camera").increaseScore(2); Esc(); Assert.Equal(2, PlayerPrefs.GetInt("Score"));
		Level(1); Esc(); Assert.Equal(0, PlayerPrefs.GetInt("Score")); Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
	}

	static bool Spawns(float y) {
		Level(1); var spawner = Get<SpawnGameObject>("Spawner");
		// An interval of one 0.02 s frame makes 20 frames ample to see a clone whenever spawning
		// is allowed.
		spawner.spawnMin = spawner.spawnMax = 0.02f; Of("Pica").position = new Vector3(5, y, 0);
		Frames(20); return Engine.scene.Any(g => g.name.EndsWith("(Clone)"));
	}

	[Fact] public void SpawnerDropsOnlyWhilePicaIsAboveZero() { Assert.True(Spawns(1)); Assert.False(Spawns(-3)); }

	[Fact] public void DestroyerRemovesWhatEntersOrItsParent() {
		Level(1); var seed = Drop(0, "Destroyer"); var child = Drop(0, "Destroyer");
		// The holder sits at the origin, so the child keeps its world position inside the
		// Destroyer, and the check expects the holder to go as well.
		child.transform.parent = new GameObject("holder").transform;
		Frames(1); Assert.False(seed || child || GameObject.Find("holder"));
	}

	[Fact] public void CloudsFadeDriftAndWrap() {
		Level(1); var cloud = Of("Cloud"); Frames(1);
		Assert.True(cloud.renderer.material.color.a == 0.7f && cloud.position.x < 0);
		cloud.position = new Vector3(-14.99f, 0, 8); Frames(1); Assert.Equal(12, cloud.position.x);
	}

	static void GameOver(int score) { Level(2); PlayerPrefs.SetInt("Score", score); Frames(1); }

	[Fact] public void GameOverShowsScoreBestAndMedal() {
		PlayerPrefs.SetInt("HighScore", 400);
		// The score and medal pairs test each side of the 50, 120, 200 and 300 thresholds.
		foreach (var c in "49 None 50 Bronze 119 Bronze 120 Silver 199 Silver 200 Gold 299 Gold 300 Diamond".Split(' ').Chunk(2)) {
			GameOver(int.Parse(c[0])); Assert.True(Drawn("txrSeed" + c[1]) && Drawn("x" + c[0] + "\nBest x400"));
		}
	}

	[Fact] public void GameOverRetriesSharesAndGoesHome() {
		// The GameOver helper clears the log through Level, and the share link is expected as the
		// first entry, with spaces encoded as + and line breaks as %0A.
		GameOver(120); Tap(290, 450); Assert.Contains("share?source=sharethiscom&text=Play+Pica%0AEarn+Silver+x120%0A%40TideWorks_&", Engine.log[0]);
		Tap(150, 230); Assert.Equal(1, Engine.level);
		GameOver(0); Esc(); Assert.Equal(0, Engine.level);
	}
}
