/*
 * Moves the band along the fan wave and handles jumping, scoring and the timed effects that
 * Colliders applies. Start registers the singleton, copies amplitude and spacing from FanWave,
 * collects the Guitar, Drum and Singer children and resets the music stems. Update derives the
 * score, starts a jump on Space when allowed, and sets position and tilt from a sine of time plus
 * the jump lift. Each cooldown coroutine waits the given seconds and then restores one field to
 * its default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RideWave : MonoBehaviour {
	

	float amplitude;

	float fanOffsetX;
	public Vector3 initOffset;

	public FanWave fanWave;

	public static RideWave instance;

	List<GameObject> components;


	public bool shieldAcitve;

	public float speed;
	public int score;
	public int scoreMalus;
	/// <summary>
	/// Stored in FanWave.deletedMult, so it weights the fans passed rather than the final score.
	/// </summary>
	public int scoreMultiplier {
	
		get {
			return fanWave.deletedMult;
		}
		set {
			fanWave.deletedMult = value;
		}
	}
	public bool malusJump;
	public float jumpBoost;


	float yOffset;
	bool jumping;
	
	bool canJump;

	// Use this for initialization
	void Start () {

		if(instance == null)
		{
			instance = this;
		}

		components = new List<GameObject>();

		jumping = false;
		malusJump = false;
		jumpBoost = 1;

		fanWave = GameObject.Find ("FanWave").GetComponent<FanWave>();
		amplitude = fanWave.amplitude;
		fanOffsetX = fanWave.fanOffsetX;

		scoreMalus = 0;
		// Also resets the shared FanWave multiplier for a new run.
		scoreMultiplier = 1;

		foreach(Transform child in this.transform)
		{
			if(child.gameObject.tag.Equals("Guitar") ||
			   child.gameObject.tag.Equals("Drum") ||
			   child.gameObject.tag.Equals("Singer"))
			{
				components.Add(child.gameObject);
			}
		}

		AudioMgr.instance.initGame();
	}
	
	// Update is called once per frame
	void Update () {

		score = fanWave.fanDeleted - scoreMalus;
		// Penalties can push the score below zero, so it is clamped; 12 fans with a penalty of 20
		// show 0.
		if(score < 0)
		{
			score = 0;
		}

		bool isInput = Input.GetKeyDown(KeyCode.Space);
		
		// A jump needs the lift fully decayed, no jump coroutine running and no jump block from a
		// malus.
		canJump = yOffset <= 0;

		if(isInput && !jumping && canJump && malusJump == false) {
			
			// Lifts the fans nearest the band as well.
			fanWave.upHands(this.transform.position);
			jumping = true;
			
			StartCoroutine(jump());
			
		}
		
		float waveSin = Mathf.Sin(Time.time * speed);
		
		yOffset -=  Mathf.Pow(Time.deltaTime, 0.6f);
		yOffset = Mathf.Clamp(yOffset, 0, 100);


		// A Lerp factor of 1 returns the target, so the position is set outright: x grows as time
		// times 1.9*fanOffsetX*speed, y follows the sine plus the lift, and initOffset is added.
		transform.position = Vector3.Lerp(transform.position, 
		                                  new Vector3(
			Time.time * fanOffsetX * 1.9f*speed,
			waveSin * amplitude + yOffset,
			0),
		                                  1)
		                                  	+ initOffset;
		// Eases the tilt toward 50 degrees where the sine crosses zero and toward 0 at its peaks.
		this.transform.rotation = Quaternion.Lerp(transform.rotation,
			Quaternion.Euler(0, 0, (1-Mathf.Abs(waveSin))*50), 0.1f);
	}
	
	IEnumerator jump()
	{
		GetComponent<RandomSound>().playRandom();
		float time = 0.0f;
		
		// The rise lasts 0.34 s times jumpBoost, so a boost of 1.25 gives 0.425 s.
		while(time < 0.34f * jumpBoost)
		{
			time += Time.deltaTime;
			
			if(jumping) {
				yOffset += Mathf.Pow(time, 0.7f);
			}
			
			yield return null;
		}
		jumping = false;
	}

	public IEnumerator coolDownNoJump(float time)
	{
			float _time = 0f;
			while(_time < time)
			{
				_time += Time.deltaTime;
				yield return null;
			}
		malusJump = false;
	}

	public IEnumerator coolScoreMultiPlier(float time)
	{
		float _time = 0f;
		while(_time < time)
		{
			_time += Time.deltaTime;
			yield return null;
		}
		scoreMultiplier = 1;
	}

	public IEnumerator coolDownJumpBoost(float time)
	{
		float _time = 0f;
		while(_time < time)
		{
			_time += Time.deltaTime;
			yield return null;
		}
		jumpBoost = 1;
	}

	public IEnumerator removeShieldAfter(float time)
	{
		float _time = 0f;
		while(_time < time)
		{
			_time += Time.deltaTime;
			yield return null;
		}
		shieldAcitve = false;
	}

	/// <summary>
	/// Removes a random remaining member, hides it and mutes its stem; once none are left, the
	/// game-over screen opens.
	/// </summary>
	public void killComponent()
	{
		int n = Random.Range(0, components.Count);
		GameObject todisable = components[n];
		components.RemoveAt(n);
		todisable.SetActive(false);
		string id = todisable.tag;
		AudioMgr.instance.muteTrack(id);

		if(components.Count == 0)
		{
			LevelManager.instance.GameOverMenu();
		}
	}

}
