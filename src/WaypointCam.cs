/*
 * Collects the transforms under this object into a static array that FlyCam reads, and draws them
 * as editor gizmos.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
	// to be accesible from other scripts
	public static Transform[] waypoints;

	public Color WaypointsColor = new Color(1f, 0f, 0f, 1f);	
	public bool draw = true;
	
	void Awake()
	{
		// GetComponentsInChildren includes this object's own transform, so it becomes waypoint 0.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos()
	{
		if (draw) 
		{
            waypoints = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform waypoint in waypoints)
			{
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere(waypoint.position, 1f);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(waypoint.position, 6f);
			}
		}
	}
}
