/*
 * Draws the end-of-run screen from the score and high score that MainCam saved to PlayerPrefs.
 * Each OnGUI pass picks a medal texture and text from the score, then lays out the score label, a
 * retry button and a share button. Every rectangle is written for a 320x480 layout and scaled to
 * the real screen by ResizeGUI. Escape returns to scene 0, and retry loads scene 1.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	private int score;
	private int highScore;

	public GUIStyle customGUI;
	public GUIStyle labelSmall;

	public Texture texrBiji;
	public Texture btnRetry;
	public Texture btnTwitter;
	public Texture txrSeed;
	public Texture txrSeedNone;
	public Texture txrSeedBronze;
	public Texture txrSeedSilver;
	public Texture txrSeedGold;
	public Texture txrSeedDiamond;

	public AudioClip sfxButton;

	private string medal;

	// Use this for initialization
	void Start () {
		// Both keys are written by MainCam.OnDisable; a missing key reads as 0, so the screen then
		// shows no medal.
		score = PlayerPrefs.GetInt("Score");
		highScore = PlayerPrefs.GetInt("HighScore");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	void OnGUI()
	{
		// Thresholds are checked from highest down, so the first match wins: a score of 150 fails
		// 300 and 200, meets 120, and gets silver.
		if (score >= 300)
		{
			txrSeed = txrSeedDiamond;
			medal = "Earn Diamond";
		}
		else if (score >= 200)
		{
			txrSeed = txrSeedGold;
			medal = "Earn Gold";
		}
		else if (score >= 120)
		{
			txrSeed = txrSeedSilver;
			medal = "Earn Silver";
		}
		else if (score >= 50)
		{
			txrSeed = txrSeedBronze;
			medal = "Earn Bronze";
		}
		else
		{
			txrSeed = txrSeedNone;
			// Below 50 the share text carries no medal words.
			medal = string.Empty;
		}

		GUI.DrawTexture(ResizeGUI(new Rect(100, 125, 25, 35)) ,txrSeed, ScaleMode.StretchToFill, true);
		GUI.Label(ResizeGUI(new Rect(100, 120, 100, 100)) ,"x"+score+"\nBest x"+highScore ,customGUI);
		if(GUI.Button(ResizeGUI(new Rect(100, 215, 100, 50)) ,btnRetry ,customGUI))
		{
			audio.PlayOneShot(sfxButton);
			Application.LoadLevel(1);
		}
		if (GUI.Button(ResizeGUI(new Rect(275, 435, 40, 40)), btnTwitter, customGUI))
		{
			ShareTwitter("Play Pica\n" + medal + " x" + score + "\n@TideWorks_");
		}
		GUI.Label(ResizeGUI(new Rect(1, 458, 20, 20)), "Tide Works", labelSmall);
	}

	/// <summary>
	/// Maps a rect from the 320x480 design space to screen pixels. On a 640x960 screen,
	/// (100,215,100,50) becomes (200,430,200,100).
	/// </summary>
	Rect ResizeGUI(Rect _rect) 
	{
		float FilScreenWidth = _rect.width / 320;
		float rectWidth = FilScreenWidth * Screen.width;
		float FilScreenHeight = _rect.height / 480;
		float rectHeight = FilScreenHeight * Screen.height;
		float rectX = (_rect.x / 320) * Screen.width;
		float rectY = (_rect.y / 480) * Screen.height;

		// Font sizes are reset on every call from the scaled height, so the text drawn next fits
		// its own rect: a height of 100 gives customGUI 25 and labelSmall 50.
		customGUI.fontSize = (int)rectHeight / 4;
		labelSmall.fontSize = (int)rectHeight / 2;

		return new Rect(rectX, rectY, rectWidth, rectHeight);
	}

	/// <summary>
	/// Opens the Twitter share page in the browser, with the text URL-escaped so newlines and
	/// spaces survive in the query string.
	/// </summary>
	public static void ShareTwitter (string text) 
	{
		Application.OpenURL("http://twitter.com/share?source=sharethiscom&text=" + WWW.EscapeURL(text) + "&url=&hashtags=PicaChicken");
	}

}
