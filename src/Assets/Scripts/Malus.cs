/*
 * Holds a malus pickup's values that Colliders reads on contact: penalty points, jump-block
 * seconds, and shake strength and duration.
 */
using UnityEngine;

public class Malus : MonoBehaviour {

	public int SubstractPoints;
	public int noJumpSecs;
	public float shakeDur;
	public float shakePwr;
	public int MalusLessPoints() {
		return SubstractPoints;
	}

	public void MalusKillOne(int num) {
		num--;
	}

	public bool MalusNoJump() {
		return true;
	}
}
