using UnityEngine;

public class MudguardRotation : MonoBehaviour {
	public WheelCollider CorrespondingCollider;
	private float RotationValue = 0.0F;
	
	void  Update (){
		// Update the Transform's rotation to that of the collider
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
	}
}
