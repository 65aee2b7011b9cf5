/*
 * Records whether a waypoint has been used and by which AI tractor; OnEnable clears both so a
 * re-enabled waypoint starts fresh, and Start hides its collider and renderer.
 */
using UnityEngine;

public class WaypointManager : MonoBehaviour {
	
	bool waypointUsed=false;
	
	public ComputerDrivingAI correspondingTraktor;
	
	public bool WaypointUsed
	{
		get{return waypointUsed;}
		set{waypointUsed = value;}
	}
	
	private void OnEnable() {
		correspondingTraktor = null;
		waypointUsed = false;
	}
	
	// Use this for initialization
	void Start () {
		collider.enabled = false;
		gameObject.renderer.enabled = false;
	}
	
	public void LookAtTraktor (Transform traktor) {
		transform.LookAt( traktor );
	}
}
