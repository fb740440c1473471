/*
 * Spawns prefabs ahead of the band whenever its x position plus xOffset, truncated to an int,
 * reaches a multiple of offset. Spawning clears needSpawn, and it is set again once the remainder
 * is above zero, so each hit gives one spawn. Four in ten spawns are thrown upward with an
 * impulse; the rest are placed further ahead with gravity off.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomGen : MonoBehaviour {

	public GameObject[] prefab;
	public Vector2 rangeX;
	public Vector2 rangeY;

	public int offset;
	public float xOffset;
	public float force;

	List<GameObject> spawned;
	float contatore;
	GameObject band;
	bool needSpawn;

	// Use this for initialization
	void Start () {

		spawned = new List<GameObject>();
		band = GameObject.Find("Band");
		needSpawn = true;

	}
	
	// Update is called once per frame
	void Update () {
	
		// With offset 10 and xOffset 3, a band x of 17.2 gives 20, remainder 0, so one spawn; at x
		// 18 it gives 21 and needSpawn is set again.
		if((int)(band.transform.position.x+xOffset) % offset == 0  && needSpawn)
		{
			// Values 0..9, of which 0 to 3 throw and 4 to 9 place.
			spawn(Random.Range(0,10));
			
		}
		if((int)(band.transform.position.x+xOffset) % offset > 0) 
		{
			needSpawn = true;
		}


	}

	void spawn(int mode)
	{
		if(mode < 4) {
			_throw();
		}
		else {

			_place();
		}
			
	}

	void _throw()
	{
		needSpawn = false;
		Vector3 position = new Vector3(band.transform.position.x + xOffset, Random.Range(rangeY[0], rangeY[1]), 0);

		GameObject go = Instantiate(prefab[Random.Range(0, prefab.Length)], position, Quaternion.identity);
		go.transform.SetParent(this.transform);

		spawned.Add(go);
		// The impulse varies within half a unit of force either side; the prefab needs a
		// Rigidbody2D.
		go.GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(force - 0.5f, force + 0.5f), ForceMode2D.Impulse);

	}

	void _place()
	{
		needSpawn = false;
		// Placed 15 to 20 units beyond the throw point and held in the air by zero gravity.
		Vector3 position = new Vector3(band.transform.position.x + xOffset + Random.Range(15f, 20f), Random.Range(rangeY[0], rangeY[1]), 0);
		
		GameObject go = Instantiate(prefab[Random.Range(0, prefab.Length)], position, Quaternion.identity);
		go.transform.SetParent(this.transform);
		go.GetComponent<Rigidbody2D>().gravityScale = 0;
		spawned.Add(go);
	}


}
