/*
 * Flies this object around the shared WaypointCam.waypoints loop. Each frame it turns gradually
 * toward the current waypoint and moves along its own forward axis. It then moves on to the next
 * waypoint once it is close enough.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
	// to be accessible from the editor
	public float rotateSpeed = 1f;
    public float moveSpeed = 10f;
    public float magnitudeMax = 10f;
	
	int currentWaypoint;
	
	void Update ()
    {
        if (WaypointCam.waypoints.Length > 0)
        {
            //Local position of waypoint
            Vector3 relativePosition = transform.InverseTransformPoint(WaypointCam.waypoints[currentWaypoint].position);
            Vector3 waypoint = WaypointCam.waypoints[currentWaypoint].position;
                   
            //Rotate
            Quaternion rotation = Quaternion.LookRotation(waypoint - transform.position);
            // Using deltaTime times rotateSpeed closes only a fraction of the remaining angle each
            // frame, so turns ease in and the path curves.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);
            
            //Move    
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            transform.position += forward * moveSpeed * Time.deltaTime;
            
            //Check Radar
            if (relativePosition.magnitude < magnitudeMax)
            {
                currentWaypoint++;
                if (currentWaypoint >= WaypointCam.waypoints.Length)
                {
                    currentWaypoint = 0;
                }
            }    
        }
    }
}
