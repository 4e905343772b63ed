/*
 * Acts as the in-game HUD on the main camera: Points and Enemys find it by name and call
 * increaseScore and hitCoconut. It keeps the score, draws it with an icon and raises the camera
 * while the player is above y = 0. When disabled it writes the score, and any new high score, to
 * PlayerPrefs for GameOver to read.
 */
using UnityEngine;

public class MainCam : MonoBehaviour {

	public GameObject player;
	public GUIStyle customGUI;
	public Texture texrBiji;
	/// <summary>
	/// Stored as a float but cast to int wherever it is shown or saved.
	/// </summary>
	private float playerScore;

	public AudioClip sfxPoint;
	public AudioClip sfxHurt;

	public void hitCoconut() {
		audio.PlayOneShot(sfxHurt);
	}

	public void increaseScore(int amount) {
		audio.PlayOneShot(sfxPoint);
		playerScore += amount;
	}

	/// <summary>
	/// Runs when the component is turned off, for example when a scene load tears down the camera,
	/// so the last score is stored before GameOver starts.
	/// </summary>
	void OnDisable() {
		if ((int)playerScore > PlayerPrefs.GetInt("HighScore")) {
			PlayerPrefs.SetInt("HighScore", (int)playerScore);
		}
		PlayerPrefs.SetInt("Score", (int)playerScore);
	}

	void Update(){
		if (player) {
			Vector3 pos = player.transform.position;
			// The camera rises by a fixed 0.02 units each frame rather than per second, and never
			// comes back down.
			if (pos.y > 0)
			{
				transform.position = (new Vector3(transform.position.x, transform.position.y+0.02f, -10));
			}
		}
	}

	void OnGUI(){
		GUI.DrawTexture(ResizeGUI(new Rect(2, 0, 15, 25)) ,texrBiji ,ScaleMode.ScaleToFit, true);
		GUI.Label(ResizeGUI(new Rect(19, 0, 150, 50)) ,"x"+((int)playerScore) ,customGUI);
	}

	Rect ResizeGUI(Rect _rect) 
	{
		float FilScreenWidth = _rect.width / 320;
		float rectWidth = FilScreenWidth * Screen.width;
		float FilScreenHeight = _rect.height / 480;
		float rectHeight = FilScreenHeight * Screen.height;
		float rectX = (_rect.x / 320) * Screen.width;
		float rectY = (_rect.y / 480) * Screen.height;

		// Font is a third of the scaled height; a 50-unit rect on a 480-pixel-high screen gives
		// size 16.
		customGUI.fontSize = (int)rectHeight / 3;

		return new Rect(rectX, rectY, rectWidth, rectHeight);
	}
}
