/*
 * Moves the player with swipes: touch positions build a delta that is snapped to fixed speeds, and
 * releasing the touch sets the rigidbody velocity from it. Each physics step checks a circle under
 * the player for ground and passes the result to the wing Animator. Each frame compares the
 * player's screen position with the camera's: above the top edge blocks upward launches, and
 * falling below the bottom edge loads scene 2.
 */
using UnityEngine;

public class Pica : MonoBehaviour {

	private Vector3 lastPos, delta;
	private bool dragging = false;
	private float distance_to_screen;
	private Vector3 pos_move;
	private GameObject mainCam;

	public AudioClip sfxPica;
	public GameObject picaWings;
	private Animator animWings;

	private bool grounded = false;
	public Transform groundCheck;
	float groundRadius = 0.4f;
	public LayerMask whatIsGround;

	// Use this for initialization
	void Start()
	{
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		animWings = picaWings.GetComponent<Animator>();
	}

	void FixedUpdate()
	{
		// Ground counts as any collider on the whatIsGround layers within 0.4 units of
		// groundCheck.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		animWings.SetBool("Grounded", grounded);
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}

		Vector2 screenPos = Camera.main.WorldToScreenPoint(mainCam.transform.position);
		Vector2 picaPos = Camera.main.WorldToScreenPoint(transform.position);
		// The camera's screen point plus or minus half the screen height marks the top and bottom
		// edges around the player.
		if (picaPos.y > (screenPos.y + Screen.height/2)) { 
			delta.y = 0; 
		}

		if (picaPos.y < (screenPos.y - Screen.height/2) ) {
			Application.LoadLevel(2);
		}

		//is it right and left?
		if (delta.x > 0.1) {
			// Any horizontal move over 0.1 pixels becomes a fixed speed, so a 40-pixel swipe right
			// and a 200-pixel one both launch at x = 3.
			delta.x = 3;
		} else if (delta.x < -0.1) {
			delta.x = -3;
		}
		
		//is it up and down?
		if (delta.y > 0.1) {
			// Upward swipes launch at 5, downward ones are cut to 0, so the player can never be
			// pushed down.
			delta.y = 5; 
		} else if (delta.y < 0) {
			delta.y = 0; 
		}

		if (!dragging) { 
			// Began sets the start point, Moved and Stationary refresh delta each frame, and Ended
			// applies the clamped delta from the earlier frames as velocity.
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began) {
					lastPos = Input.mousePosition;
				} else if (touch.phase == TouchPhase.Stationary) {
					delta = Input.mousePosition - lastPos;
					lastPos = Input.mousePosition;
				} else if (touch.phase == TouchPhase.Moved) {
					delta = Input.mousePosition - lastPos;
					lastPos = Input.mousePosition;
				} else if (touch.phase == TouchPhase.Ended) {
					rigidbody2D.velocity = new Vector2(delta.x, delta.y);
					audio.PlayOneShot(sfxPica);
				}
			}
		}
	}

	void OnGUI() {
	}
}
