/*
 * Each physics step, eases the camera's rotation toward its parent's heading plus a heightRotation
 * pitch offset, with roll always zero.
 */
using UnityEngine;

public class WoWCameraFront : MonoBehaviour {

	float heightRotation = 10f;
	float rotationDampening = 3f; // How closely the camera follows behind the target, and how quickly it rotates.

	private void FixedUpdate () {
		// The blend factor is rotationDampening times the step length; with a 0.02 s step that is
		// 0.06, so each step closes 6% of the remaining angle.
		float yRotationAngle = Mathf.LerpAngle (transform.eulerAngles.y, transform.parent.eulerAngles.y , rotationDampening * Time.deltaTime);
		float xRotationAngle = Mathf.LerpAngle (transform.eulerAngles.x, transform.parent.eulerAngles.x + heightRotation, rotationDampening * Time.deltaTime);
		transform.rotation = Quaternion.Euler(xRotationAngle, yRotationAngle, 0f);
	}
}
