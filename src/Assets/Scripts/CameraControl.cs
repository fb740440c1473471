/*
 * Follows the player and adds a timed shake; shakeCamera sets the strength and duration, and
 * Update counts the timer down.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public GameObject player;
	public float shakeTimer; 
	public float shakeAmount;

	void Update () 
	{
		// Eases 40% per frame toward a point 5 units ahead in x and 5 back in z with y at 0, which
		// also pulls out the previous frame's shake.
		transform.position = Vector3.Lerp(transform.position, 
		                                  new Vector3(player.transform.position.x + 5, 0, player.transform.position.z - 5), 
		                                  0.4f);
		// The shake runs while the timer is at or above zero, so a zero duration still shakes for
		// one frame.
		if(shakeTimer >= 0)
		{
			Vector2 shakePos = Random.insideUnitCircle * shakeAmount; 
			transform.position = new Vector3(transform.position.x + shakePos.x, 
			                                 transform.position.y + shakePos.y, 
			                                 transform.position.z);

			
			shakeTimer -= Time.deltaTime;
			
		}
	}


	public void shakeCamera(float shakePwr, float shakeDur)
	{
			shakeAmount = shakePwr; 
			shakeTimer = shakeDur;
	}
}
