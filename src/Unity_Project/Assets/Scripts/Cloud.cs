using UnityEngine;

public class Cloud : MonoBehaviour {
	private float speed = 1f;
	private float yPos = 2.5f;

	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(1f,1f,1f,0.7f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector2(-1 * speed * Time.deltaTime, 0));

		Vector3 pos = transform.position;
		// On each wrap the cloud returns to x = 12 and steps down 4 units. After two drops (yPos
		// 2.5, -1.5, -5.5), the third wrap takes yPos to -9.5 and resets it, so the clouds cycle
		// through three heights.
		if (pos.x <= -15f)
		{
			yPos -= 4f; // for height/space between clouds on screen
			if (yPos < -5.5f)
			{
				yPos = 2.5f;
				// The next line reads this y back, so the net move on a reset is +12 - 4 = +8.
				// That undoes the two earlier 4-unit drops.
				transform.position = (new Vector3(12f, transform.position.y+12, 8));
			}
			
			transform.position = (new Vector3(12f, transform.position.y-4, 8));
		}
	}
}
