/*
 * Makes a wheel mesh follow a WheelCollider: it copies the collider's rotation with the steer
 * angle doubled, adds accumulated spin, and moves toward the ground contact found by a downward
 * raycast.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour {
	public WheelCollider CorrespondingCollider;
	private float RotationValue = 0.0F;
	
	void  Update (){
		// Update the Transform's position and rotation to that of the collider
		if(CorrespondingCollider != null)
		{
			transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle * 2.0f, 0);
			// rpm × 360 / 60 gives degrees per second; 60 rpm turns the wheel 360 degrees per
			// second, scaled by deltaTime.
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;

			// New position
			float distance = CorrespondingCollider.radius;
			float suspensionDistance = CorrespondingCollider.suspensionDistance;
			
			Vector3 newPosition;
			RaycastHit raycastHit;
		
			// The ray reaches radius plus suspension length. On a hit, the wheel centre sits one
			// radius above the hit point; on a miss, the suspension is fully extended.
			if(Physics.Raycast(CorrespondingCollider.transform.position, -CorrespondingCollider.transform.up,out raycastHit, distance + suspensionDistance))
			{
				newPosition = raycastHit.point + CorrespondingCollider.transform.up * distance;
			}
			else
			{
				newPosition = CorrespondingCollider.transform.position - CorrespondingCollider.transform.up * suspensionDistance;
			}
			
			// Each frame closes a 10 × deltaTime share of the gap, about 20% at 0.02 seconds per
			// frame.
			transform.Translate((newPosition - transform.position) * (10.0f * Time.deltaTime), Space.World);
		}
	}
}
