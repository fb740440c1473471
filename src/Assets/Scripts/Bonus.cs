/*
 * Holds a pickup's values that Colliders reads on contact: score penalty removed, multiplier step,
 * boost and shield durations, and a fixed 1.25 jump-time factor.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public int BonusPoints;
	public int multiplier;
	public float multiplierCoolDown;
	public float powerJumpCoolDown;
	public float shieldCooldown;
	public bool Shieldattivo{private set; get;}
	private float currentShieldT;
	private float shieldTime = 3f;

	// Use this for initialization
	void Start () {
		Shieldattivo = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int BonusMultiplier() {
		return multiplier;
	}

	public int BonusAddPoints() {
		return BonusPoints;
	}

	public float BonusPowerJump() {
		return 1.25f;
	}
}
