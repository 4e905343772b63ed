using UnityEngine;

public class Destroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Removes whatever enters the trigger. A child collider takes its parent with it, so compound
	/// objects leave as a whole.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
		}
		
		// Destroy item on screen
		if (other.gameObject.transform.parent)
			Destroy(other.gameObject.transform.parent.gameObject);
		else
			Destroy(other.gameObject);
	}
}
