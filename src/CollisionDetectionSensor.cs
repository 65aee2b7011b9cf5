/*
 * Side trigger on a tractor that, while another tractor's collider stays inside it, writes a fixed
 * steering offset into the Driving component two levels up, and sets it back to zero on exit. An
 * object named "left" writes +16; any other name writes -16.
 */
using UnityEngine;

public class CollisionDetectionSensor : MonoBehaviour {


	Driving drivingScript;
	bool toTheLeft;
	readonly float steerAmount = 16f;

	void Start () {
		// Driving is expected on the grandparent; if it is missing here, both trigger methods look
		// it up again.
		this.drivingScript = this.transform.parent.parent.GetComponent<Driving>();
		if (this.name == "left") {
			this.toTheLeft = true;
		} else {
			this.toTheLeft = false;
		}
	}

	void OnTriggerStay (Collider collider) {
		// Skips colliders without a parent, every sensor on the tractor named main_traktor, and
		// colliders under this sensor's own grandparent.
		if (collider.transform.parent != null && this.transform.parent.parent.name != "main_traktor" && collider.transform.parent.parent != this.transform.parent.parent) {
			if (collider.name == "t_collider1" || collider.name == "t_collider2" || collider.name == "t_collider3") {
				if (drivingScript == null) {
					this.drivingScript = this.transform.parent.parent.GetComponent<Driving>();
				}
				if (drivingScript != null) {
					if (toTheLeft) {
						// The left offset is only written while steerAngle is below maxSteerAngle;
						// the right one only while steerAngle is positive.
						if (drivingScript.maxSteerAngle > drivingScript.steerAngle) {
							drivingScript.steerOffsetFromSensor = this.steerAmount;
						}
					} else {
						if (drivingScript.steerAngle > 0) {
							drivingScript.steerOffsetFromSensor = -this.steerAmount;
						}
					}
				}
			}
		}
	}


	void OnTriggerExit (Collider collider) {
		if (collider.transform.parent != null && this.transform.parent.parent.name != "main_traktor" && collider.transform.parent.parent != this.transform.parent.parent) {
			if (collider.name == "t_collider1" || collider.name == "t_collider2" || collider.name == "t_collider3") {
				if (drivingScript == null) {
					this.drivingScript = this.transform.parent.parent.GetComponent<Driving>();
				}
				if (drivingScript != null) {
					if (toTheLeft) {
						// Each sensor clears the offset it wrote, whatever the steer angle is now.
						if (drivingScript.steerOffsetFromSensor == this.steerAmount) {
							drivingScript.steerOffsetFromSensor = 0f;
						}
					} else {
						if (drivingScript.steerOffsetFromSensor == -this.steerAmount) {
							drivingScript.steerOffsetFromSensor = 0f;
						}	
					}
				}
			}
		}
	}
}
