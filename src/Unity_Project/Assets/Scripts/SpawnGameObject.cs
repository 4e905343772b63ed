/*
 * Spawns a random prefab from obj at this object's position, about half the time and only while
 * the player is above y = 0. Each call reschedules itself with Invoke after a random delay, so
 * spawning keeps going from Start onward.
 */
using UnityEngine;

public class SpawnGameObject : MonoBehaviour 
{	
	public GameObject[] obj;
	private GameObject Player;
	public float spawnMin = 3f;
	public float spawnMax = 2f;

	
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.FindGameObjectWithTag("Player");
		Spawn();
	}
	
	void Spawn()
	{
		float rand;
		Vector3 pos = Player.transform.position;
		if (pos.y > 0) {
			// The int overload returns 0 to 399, so rand > 200 passes for 199 of 400 values.
			rand = Random.Range(0,400);
			if (rand > 200)
			Instantiate(obj[Random.Range(0,obj.GetLength(0))],
			            new Vector2(transform.position.x, transform.position.y),
			            Quaternion.identity);
			}
		//Restart
		Invoke ("Spawn", Random.Range(spawnMin,spawnMax));
	}
}
