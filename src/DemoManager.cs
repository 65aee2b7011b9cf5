/*
 * Switches the main traktor into demo mode after a period without input, and back again when input
 * arrives. The Driving script is found by object name and retried every frame until it exists. The
 * demo flag is static, so it persists across scene loads.
 */
using UnityEngine;

public class DemoManager : MonoBehaviour {

	private bool demoModeAllowed;
	private Driving mainTraktorDrivingScript;
	private float buttonActionTime;
	/// <summary>
	/// These are seconds without input, compared against Time.time.
	/// </summary>
	private float timeUntilDemo = 520;
	
	//actually a global setting - needs to be here since its looped after all levels
    static bool demoRunning = false;

	void Start () {
        collider.enabled = false;
		if (mainTraktorDrivingScript == null) {
			GameObject obj = GameObject.Find ("main_traktor");
			if (obj != null){
				mainTraktorDrivingScript = obj.GetComponent<Driving>();					
			}
		}
	}

	void Update () {
		if (mainTraktorDrivingScript == null) {
			GameObject obj = GameObject.Find ("main_traktor");
			if (obj != null){
				mainTraktorDrivingScript = obj.GetComponent<Driving>();				
			}
		}
		if (mainTraktorDrivingScript != null) {
			// Zero means the idle timer has not started yet. It starts on the first frame in which
			// the traktor exists.
			if (buttonActionTime == 0) {
				buttonActionTime = Time.time;
			}
			// Example: after a last action at 10 seconds, the demo starts once Time.time passes
			// 530, and only when demoModeAllowed is true.
			if (buttonActionTime + timeUntilDemo < Time.time && !demoRunning && demoModeAllowed) {
				demoRunning = true;
				Driving.playDemoMode = true;
				mainTraktorDrivingScript.RestartGame();
			}
			// Any press resets the idle timer. If a demo is running, the press also restarts a
			// normal round.
			if (ButtonController.buttonAction || Input.anyKey) {
				buttonActionTime = Time.time;
				if (demoRunning) {
					demoRunning = false;
					Driving.playDemoMode = false;
					mainTraktorDrivingScript.RestartGame (); //to restart a new round after demo restarts on a button pressed
				}
			}
		}
	}
}
