/*
 * When a Player-tagged collider enters the trigger, adds one point through MainCam and removes
 * this pickup.
 */
using UnityEngine;

public class Points : MonoBehaviour {

	private MainCam hud;

	void OnTriggerEnter2D(Collider2D col) {
			if (col.tag == "Player"){
				hud = GameObject.Find("Main Camera").GetComponent<MainCam>();
				hud.increaseScore(1);
				Destroy(gameObject);
			}		
	}
}
