/*
 * Runs the home screen, with buttons to play (scene 1), open help (scene 3) and toggle sound
 * through the global AudioListener volume. Pressing Escape sets a flag that turns off those
 * buttons and draws a full-screen notice with OK, which quits the app, and Cancel, which clears
 * the flag. Rects use the same 320x480 design space scaled to the screen.
 */
using UnityEngine;

public class HomeMenu : MonoBehaviour {

	private bool mute;
	private bool exited;

	public GUIStyle customButton;

	public Texture btnPlay;
	public Texture btnHelp;
	public Texture btnSound;
	public Texture btnSoundMute;
	public Texture txrNotif;

	public Texture btnOk;
	public Texture btnCancel;

	public AudioClip sfxButton;



	// Use this for initialization
	void Start () {
		// Mute is read from the listener volume, so the icon shown matches whatever volume a
		// previous visit to this screen left.
		if (AudioListener.volume == 0) {
			mute = true;
		} else {
			mute = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			exited = true;
		}
	}

	void OnGUI()
	{
		// GUI.Button is called before the exited test, so the buttons still draw under the overlay
		// but do nothing.
		if(GUI.Button(ResizeGUI(new Rect(235, 316, 55, 55)) ,btnPlay ,customButton) && !exited)
		{
			audio.PlayOneShot(sfxButton);
			Application.LoadLevel(1);
		}

		if(GUI.Button(ResizeGUI(new Rect(253, 198, 35, 35)) ,btnHelp ,customButton) && !exited)
		{
			audio.PlayOneShot(sfxButton);
			Application.LoadLevel(3);
		}

		// Only one of the two sound buttons is drawn each pass, both in the same spot, so the icon
		// shows the current state.
		if (!mute) {
			if(GUI.Button(ResizeGUI(new Rect(254, 244, 35, 35)) ,btnSound ,customButton) && !exited)
			{
				audio.PlayOneShot(sfxButton);
				AudioListener.volume = 0;
				mute = true;
			}
		} else {
			if(GUI.Button(ResizeGUI(new Rect(254, 244, 35, 35)) ,btnSoundMute ,customButton) && !exited)
			{
				audio.PlayOneShot(sfxButton);
				AudioListener.volume =100;
				mute = false;
			}
		}

		// Drawn after the menu buttons so the notice covers them.
		if (exited) {
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 320, 480)) ,txrNotif ,ScaleMode.StretchToFill, true);
			if(GUI.Button(ResizeGUI(new Rect(115, 244, 35, 35)) ,btnOk ,customButton))
			{
				Application.Quit();
				// Return skips the Cancel button for the rest of this pass.
				return;
			}
			
			if(GUI.Button(ResizeGUI(new Rect(175, 244, 35, 35)) ,btnCancel ,customButton))
			{
				exited = false;
			}
		}
	}

	/// <summary>
	/// Same design-space scaling as in GameOver, but it leaves font sizes alone.
	/// </summary>
	Rect ResizeGUI(Rect _rect) 
	{
		float FilScreenWidth = _rect.width / 320;
		float rectWidth = FilScreenWidth * Screen.width;
		float FilScreenHeight = _rect.height / 480;
		float rectHeight = FilScreenHeight * Screen.height;
		float rectX = (_rect.x / 320) * Screen.width;
		float rectY = (_rect.y / 480) * Screen.height;

		return new Rect(rectX, rectY, rectWidth, rectHeight);
	}
}
