/*
 * Plays the Driving component's collision sound for impacts over 2 m/s relative speed, unless the
 * first contact is a wheel collider or the end sequence is running.
 */
using UnityEngine;

public class CrashManager : MonoBehaviour {
	
	Driving drivingScript;

	void Awake () {
		drivingScript = transform.GetComponent<Driving>();
	}

	//Called when an object collides with this gameobject in any 3D form
	void OnCollisionEnter(Collision collision) {
		//Make sure the collision actually contains data otherwise Unity throws an error
		if(collision.contacts.Length > 0 && !EndSequence.endSequenceRunning) {
			//If the force is over 2 m/s, the car received a large enough impact and should play a crashing effect
			if(collision.relativeVelocity.magnitude > 2f && !collision.contacts[0].thisCollider.name.Contains("wheel")) {
				drivingScript.PlayCollisionSound();
			}
		}
	}
}
