/*
 * Plays one clip chosen at random from clips on this object's AudioSource.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour {

	public AudioClip[] clips;

	public void playRandom()
	{
		int random = Random.Range(0, clips.Length);
		GetComponent<AudioSource>().clip = clips[random];
		GetComponent<AudioSource>().Play();
	}
}
