/*
 * Drives a rival tractor along its own waypoint chain. After the frame ends, it claims the first
 * unused waypoint in each numbered group. Each call to NavigateTowardsWaypoint turns the heading
 * difference into a clamped steer, a fixed speed and a nitro flag, which the getters expose, and
 * it moves on once within 30 units. CheckIfResettingIsNecessary resets the tractor to its last
 * checkpoint if it barely moved since the previous sample.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ComputerDrivingAI : MonoBehaviour {
	
	/// <summary>
	/// Every 0.9 s the position is sampled; less than 1 unit of movement since the last sample
	/// counts as stuck.
	/// </summary>
	readonly float resetCheckDuration = 0.9f;
	readonly float distanceAllowed = 1f;

	float lastCheck;

	Transform thisTransform;
	Vector3 positionAtLastCheck = new Vector3(0,0,0);
	RankManager rankManager;
	Driving drivingScript;

	List<GameObject> waypoints = new List<GameObject>();
	WaypointManager currentWaypointManager;
	int currentWaypoint;
	float inputSteer;
	/// <summary>
	/// Stored negative, so speed, which is -inputTorque, is always 0.9.
	/// </summary>
	readonly float inputTorque = -0.9f;
	float speed;
	float steer;
	/// <summary>
	/// Nitro is only on while the steer input stays within ±0.5 degrees.
	/// </summary>
	readonly float nitroSteerRangeDegree = 0.5f;
	bool nitro;

	void OnEnable () {
		// The objects reference to its parent is only set at the end of the frame
		StartCoroutine(OnEnableOnEndOfFrame());
	}

	IEnumerator OnEnableOnEndOfFrame () {
		yield return new WaitForEndOfFrame();

		this.lastCheck = 0f;
		this.positionAtLastCheck = new Vector3(0,0,0);
		this.drivingScript = null;
		waypoints.Clear();
		currentWaypointManager = null;
		currentWaypoint = 0;
		inputSteer = 0f;
		speed = 0f;
		steer = 0f;
		nitro = false;
		// AI script is instantiated for ALL tractors, including the player's tractor.
		// We need to make sure, the script only gets set to be an artificial intelligent,
		// if it is not the player.
		drivingScript = this.gameObject.GetComponent<Driving>();
		drivingScript.ComputerDrivingAI = this;
		thisTransform = this.transform;
		rankManager = GameObject.Find("waypoints").GetComponent<RankManager>();

		// The player's tractor disables this component, but the coroutine keeps running and still
		// claims waypoints below.
		if (this.gameObject.name == "main_traktor") {

			enabled = false;

		} else {
			drivingScript.IsEnemy = true;
		}

		Transform waypointHolder = GameObject.Find("waypoints/waypoints_enemies").transform;
		for (int i = 0; i < waypointHolder.childCount; i++) {
			// Groups are found by name, group_1 to group_N, where N is the child count, so
			// waypoint order follows group order.
			Transform waypointGroup = waypointHolder.FindChild("group_" + (i+1));
			for (int j = 0; j < waypointGroup.childCount; j++) {
				WaypointManager wpManager = waypointGroup.GetChild(j).GetComponent<WaypointManager>();
				if (!wpManager.WaypointUsed) {
					wpManager.WaypointUsed = true;
					wpManager.correspondingTraktor = this;
					waypoints.Add(wpManager.gameObject);
					break;
				}
			}
		}
	}

	public void NavigateTowardsWaypoint () {
		if (waypoints == null) {
			return;
		}
		if (waypoints.Count > 0) {
			if (currentWaypointManager == null) {
				// Cached until setCurrentWaypointTo clears it.
				currentWaypointManager = waypoints[currentWaypoint].GetComponent<WaypointManager>();
			}
			currentWaypointManager.LookAtTraktor(transform);
			float angle1;
			float angle2;
			angle1 = transform.eulerAngles.y % 360f;
			// angle2 is the waypoint's y rotation turned by 180 degrees, kept within 0 to 360.
			if (currentWaypointManager.transform.eulerAngles.y > 180f) {
				angle2 = (currentWaypointManager.transform.eulerAngles.y - 180f) % 360f;
			} else {
				angle2 = (currentWaypointManager.transform.eulerAngles.y + 180f) % 360f;
			}

			// The four cases pick the shorter turn, including across 0/360, and clamp it to ±15.
			// For angle1 100 and angle2 90 the result is -10; for angle1 350 and angle2 3 the
			// result is 360-350+3 = 13.
			if (angle1 - angle2 < 180f && angle1 - angle2 >= 0) {
				if (angle1 - angle2 < 15f) {
					inputSteer = -(angle1 - angle2);
				} else {
					inputSteer = -15f;
				}
			} else if (angle2 - angle1 < 180f && angle2 - angle1 >= 0) {
				if (angle2 - angle1 < 15f) {
					inputSteer = angle2 - angle1;
				} else {
					inputSteer = 15f;
				}
			} else if (360f - angle1 + angle2 < 180f && 360f - angle1 + angle2 >= 0){
				if (360f - angle1 + angle2 < 15f) {
					inputSteer = 360f - angle1 + angle2;
				} else {
					inputSteer = 15f;
				}
			} else if (360f - angle2 + angle1 < 180f && 360f - angle2 + angle1 >= 0) {
				if (360f - angle2 + angle1 < 15f) {
					inputSteer = -(360f - angle2 + angle1);
				} else {
					inputSteer = -15f;
				}
			}
		}

		if (inputSteer > nitroSteerRangeDegree || inputSteer < -nitroSteerRangeDegree) {
			nitro = false;
		} else {
			nitro = true;
		}

		speed = -inputTorque;
		// Maps the ±15 degree range onto ±1.
		steer = inputSteer / 15f;	// Steer is 1 in highest case. Fits better in working with speed and the drive script.

		float distance = 0f;
		if (currentWaypointManager != null) {
			distance = Vector3.Distance(this.transform.position, currentWaypointManager.transform.position);
		}
		// With no waypoints, distance stays 0, so the index is set back to 0 on every call.
		if (distance < 30f) {
			setCurrentWaypointTo(this.currentWaypoint + 1);
		}
	}

	public float GetAISpeed() {
		return this.speed;
	}

	public float GetAISteer() {
		return this.steer;
	}

	public bool GetAINitroPressed () {
		return this.nitro;
	}

	void Update () {
		if (currentWaypoint <= waypoints.Count - 1) {
			Debug.DrawLine(transform.position, waypoints[currentWaypoint].transform.position, Color.magenta);
		}
	}

	public void setCurrentWaypointTo (int index) {
		this.currentWaypoint = index;
		this.currentWaypointManager = null;
		// Running past the last waypoint wraps back to the first.
		if (currentWaypoint >= waypoints.Count) {
			currentWaypoint = 0;
		}
	}

	public void decreaseCurrentWaypoint () {
		// The checkpoint index is used directly as a waypoint index; -1 means the first waypoint.
		if (rankManager.getLastCheckpointForTraktor(transform) > -1) {
			setCurrentWaypointTo(rankManager.getLastCheckpointForTraktor(transform));
		} else if (rankManager.getLastCheckpointForTraktor(transform) == -1) {
			setCurrentWaypointTo(0);
		}
	}

	public void CheckIfResettingIsNecessary () {
		// lastCheck starts at 0, so the first check runs once Time.time passes 0.9 s, measured
		// against the origin.
		if (lastCheck < Time.time - resetCheckDuration) {
			lastCheck = Time.time;
			if (Vector3.Distance(thisTransform.position, positionAtLastCheck) < distanceAllowed) {
				steer = 0f;
				drivingScript.ResetTraktorToLastCheckpoint();
			}
			positionAtLastCheck = thisTransform.position;
		}
	}
}
