/*
 * Resolves the band's trigger contacts by the other object's tag. Obstacles and maluses penalize
 * the RideWave on this object, and bonuses help it. Each branch reads the pickup's Malus or Bonus
 * values, writes them into RideWave fields and, for timed effects, starts the RideWave coroutine
 * that later restores the field. It then hides the pickup by disabling its sprite and collider, so
 * it cannot trigger again. Most branches also play the pickup's own AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Colliders : MonoBehaviour {

	RideWave band;

	void Start()
	{
		// RequireComponent only guarantees the BoxCollider2D; RideWave must also be on this
		// GameObject for band to be set.
		band = GetComponent<RideWave>();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.CompareTag("Obstacle"))
		{
			Malus currentComponent = col.GetComponent<Malus>();

			// With the shield up, the obstacle is still consumed below, but no member is lost and
			// no sound plays.
			if(band.shieldAcitve == false)
			{
				currentComponent.MalusKillOne(1);
				AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();

				mySound.Play();
				band.killComponent();
			}
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			

		}

		if(col.gameObject.CompareTag("LessPoints"))
		{
			Malus currentComponent = col.GetComponent<Malus>();

			// RideWave subtracts scoreMalus from the fans passed, so raising it lowers the score
			// and AddPoints lowers it to raise the score; for example, 40 fans with a penalty of
			// 10 and then a 5-point bonus show 35.
			band.scoreMalus += currentComponent.MalusLessPoints();
			AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();
			mySound.Play();
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;

		}

		if(col.gameObject.CompareTag("SlowMotion"))
		{
			Malus currentComponent = col.GetComponent<Malus>();

			// malusJump blocks jumps in RideWave.Update until coolDownNoJump clears it after
			// noJumpSecs.
			band.malusJump = currentComponent.MalusNoJump();
			StartCoroutine(band.coolDownNoJump(currentComponent.noJumpSecs));
			AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();
			mySound.Play();
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;


		}

		if(col.gameObject.CompareTag("CameraShake"))
		{
			Malus currentComponent = col.GetComponent<Malus>();

			// Needs the main camera to carry a CameraControl.
			Camera.main.GetComponent<CameraControl>().shakeCamera(currentComponent.shakePwr, currentComponent.shakeDur);
			AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();
			mySound.Play();
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;

		}

		if(col.CompareTag("AddPoints")) {

			Bonus currentComponent = col.GetComponent<Bonus>();

			band.scoreMalus -= currentComponent.BonusAddPoints();
			AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();
			mySound.Play();
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;

		}

		if(col.CompareTag("PowerJump")) {

			Bonus currentComponent = col.GetComponent<Bonus>();

			// A boost of 1.25 stretches the jump's 0.34 s rise to 0.425 s until coolDownJumpBoost
			// sets it back to 1.
			band.jumpBoost = currentComponent.BonusPowerJump();
			StartCoroutine(band.coolDownJumpBoost(currentComponent.powerJumpCoolDown));
			AudioSource mySound = currentComponent.gameObject.GetComponent<AudioSource>();
			mySound.Play();
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;


		}

		if(col.CompareTag("Multiplier")) {

			Bonus currentComponent = col.GetComponent<Bonus>();
			// Goes into FanWave.deletedMult through the property, so each fan passed counts more;
			// the first timer to finish resets it to 1, including any amount added by a later
			// pickup.
			band.scoreMultiplier += currentComponent.BonusMultiplier();
			StartCoroutine(band.coolScoreMultiPlier(currentComponent.multiplierCoolDown));
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;


		}

		if(col.CompareTag("Shield")) {

			Bonus currentComponent = col.GetComponent<Bonus>();

			band.shieldAcitve = true;
			// Each shield pickup starts its own timer, and whichever finishes first clears the
			// shield.
			StartCoroutine(band.removeShieldAfter(currentComponent.shieldCooldown));
			
			currentComponent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			currentComponent.gameObject.GetComponent<BoxCollider2D>().enabled = false;


		}
	}
	
}
