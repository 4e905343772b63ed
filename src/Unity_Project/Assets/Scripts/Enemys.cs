/*
 * On a collision with a Player-tagged object, looks up the camera's MainCam and plays its hurt
 * sound.
 */
using UnityEngine;

public class Enemys : MonoBehaviour {
	MainCam hud;

	// Use this for initialization
	void Start () {

	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Player") 
			{
			hud = GameObject.Find("Main Camera").GetComponent<MainCam>();
			hud.hitCoconut();
			}		
	}
}
