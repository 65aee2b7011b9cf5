/*
 * The follow camera: each frame after the tractors have moved it keeps behind and above the main
 * tractor and looks at it.
 */
using UnityEngine;

public class WoWCamera : MonoBehaviour {

	public float distance = 10f;
	public float height = 4f;

	private Transform target;

	private void LateUpdate () {
		if (target == null) {
			GameObject mainTraktor = GameObject.Find("main_traktor");
			if (mainTraktor == null) {
				return;
			}
			target = mainTraktor.transform;
		}
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
