/*
 * Writes the band's score to this object's Text every frame, after "SCORE: ".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreObj : MonoBehaviour {
	
	public RideWave band;

	Text scoreTxt;


	void Start()
	{
		scoreTxt = GetComponent<Text>();

	}
	
	void Update()
	{

		scoreTxt.text = "SCORE: " + band.score;

	}
}
