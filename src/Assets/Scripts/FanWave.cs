/*
 * Keeps a scrolling row of fans laid out on a sine wave and lifts the fans near a point. Awake
 * fills the pool with initalFan random prefabs. Update drops the first fan once the camera is 15
 * units past it, adds deletedMult to fanDeleted, appends one new fan and repositions all of them.
 * upHands picks the fan nearest the given point and starts up(), which raises the shared yOffset
 * that Update decays and spreads to the neighbours.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FanWave : MonoBehaviour {

	public GameObject[] fanVariations;

	public int initalFan;

	public float fanOffsetX;

	public float amplitude;
	public Vector3 initOffset;
	public int raisingHands;
	bool jumping;
	/// <summary>
	/// RideWave reads this as the base of the score and writes deletedMult through its
	/// scoreMultiplier property.
	/// </summary>
	public int fanDeleted;

	List<GameObject> fanPool;
	int randomLimit;
	int currIndex;
	float yOffset;
	/// <summary>
	/// Adding this to a list index gives the fan's absolute slot, so positions stay put as the list
	/// shifts.
	/// </summary>
	int deletedObjects;
	int currJumping;
	public int deletedMult;

	public void upHands(Vector3 position)
	{
		currJumping = findNearest(position);
		StartCoroutine(up());
	}
	
	int findNearest(Vector3 position)
	{
		// Linear scan; on a tie the earlier fan wins, and an empty pool yields 0.
		float closestDistance = Mathf.Infinity;
		int minIndex = 0;
		for(var i = 0 ; i < fanPool.Count;i++)
		{
			float distanceToTarget = Vector3.Distance(fanPool[i].transform.position, position);
			
			if(distanceToTarget < closestDistance)
			{
				closestDistance = distanceToTarget;
				minIndex = i;
			}
		}
		
		return minIndex;
	}
	
	

	void Awake () {

		randomLimit = fanVariations.Length;
		fanPool = new List<GameObject>();
		currIndex = 0;
		deletedObjects = 0;
		deletedMult = 1;
		fanDeleted = 0;
		generateFirstNElements(initalFan);
	}
		

	void Update () {

		// Expects a non-empty pool; at most one fan is recycled per frame.
		if(Camera.main.gameObject.transform.position.x >	fanPool[0].transform.position.x + 15) 
		{
			Destroy(fanPool[0]);
			fanPool.RemoveAt(0);
			deletedObjects++;
			fanDeleted += (1 * deletedMult);
			generateNextElement();
		}

		
		// Each frame removes deltaTime^0.6, about 0.086 at 60 fps, and the clamp keeps the lift
		// between 0 and 100.
		yOffset -=  Mathf.Pow(Time.deltaTime, 0.6f);
		yOffset = Mathf.Clamp(yOffset, 0, 100);
		float preOffset = yOffset;

		// Once the lift reaches 0, jumping is set and stays set, so from then on only fans around
		// currJumping are lifted.
		if(yOffset == 0)
		{
			jumping = true;
		}


		
		for(int i = 0; i < fanPool.Count; i++) {
			
			if(jumping)
			{
				
				if(i == currJumping) {
					
					preOffset = yOffset;
				}
				else if(i > currJumping - raisingHands*0.5f && i < currJumping + raisingHands*0.5 )
				{
					// Lift falls off as 1/distance; with raisingHands 6 and currJumping 10, fans 8
					// to 12 qualify, 9 and 11 get the full lift and 8 and 12 get half.
					preOffset = yOffset*(1f/Mathf.Abs(i - currJumping));
				}
				else 
				{
					preOffset = 0;
				}
			}
			
			// x is fanOffsetX times the absolute slot, and y advances 30 degrees of sine per slot,
			// so the wave repeats every 12 fans.
			fanPool[i].transform.position = new Vector3(fanOffsetX * (i + deletedObjects),
			                                            getSinY(Mathf.Deg2Rad * ((i + deletedObjects) * 30 % 360)) + preOffset,
			                                            0) + initOffset;
			
			
		}
	}
	void generateNextElement()
	{

		GameObject nextGo = Instantiate(fanVariations[getArandomNum()], 
		                                new Vector3(fanOffsetX * currIndex,
		            getSinY(Mathf.Deg2Rad * (currIndex * 30 % 360)), 0), Quaternion.identity);

		nextGo.transform.position += initOffset;
		nextGo.transform.SetParent(this.transform);

		fanPool.Add(nextGo);

		currIndex++;
	}

	void generateFirstNElements(int n)
	{
		for(int i = 0; i < n; i++)
		{
			generateNextElement();

		}
	}

	int getArandomNum()
	{
		int nextNum = Random.Range(0, randomLimit);
		return nextNum;
	}

	float getSinY(float angle)
	{
		float n = Mathf.Sin(angle);

		return n * amplitude;
	}
	
	IEnumerator up()
	{
		float time = 0.0f;
		
		jumping = true;
		
		// Adds time^0.7 every frame for 0.3 s, so the total lift depends on the frame rate.
		while(time < 0.3f)
		{
			time += Time.deltaTime;
			
			if(jumping)
			{
				yOffset += Mathf.Pow(time, 0.7f);
			}
			
			yield return null;
		}
	}
}
