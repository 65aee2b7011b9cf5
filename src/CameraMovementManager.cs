/*
 * Unity component whose Start and Update callbacks are both empty, so it has no effect.
 */
using UnityEngine;

public class CameraMovementManager : MonoBehaviour
{
	private void Start ()
    {
	
	}
	
	private void Update ()
    {
	
	}
}
