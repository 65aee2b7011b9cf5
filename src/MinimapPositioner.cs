/*
 * Moves this minimap object right by how far the screen's aspect ratio exceeds 4:3, times
 * positioningValue times 100, and moves its panel child back by the same amount.
 */
using UnityEngine;

public class MinimapPositioner : MonoBehaviour {

	private readonly float zeroPositionRatio = 1.3333333f;
    private readonly float positioningValue = 4009.26f;

    void Awake() 
	{
		float resizeRatio = ((float)Screen.width / Screen.height);
		float calculatedPosition = resizeRatio - zeroPositionRatio;
		
		// Example: 16:9 gives 0.444 times 400926, about 178,190; 4:3 gives 0.
		transform.localPosition = new Vector3(calculatedPosition * positioningValue * 100, transform.localPosition.y, transform.localPosition.z);

		Transform panel = transform.FindChild("panel");
		panel.localPosition = new Vector3( -(calculatedPosition * positioningValue * 100), panel.localPosition.y, panel.localPosition.z);
    }
}
