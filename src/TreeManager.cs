/*
 * Turns a tree sprite every frame to face the follow camera around the vertical axis only, then
 * adds a fixed 135 degree turn about Y.
 */
using UnityEngine;

public class TreeManager : MonoBehaviour {
    Transform treeCamera;

	// Use this for initialization
	void Start () {
		treeCamera = GameObject.Find ("cameras/camera_follow").transform;
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(new Vector3(treeCamera.position.x, transform.position.y, treeCamera.position.z));
        transform.Rotate(0, 135, 0);
    }
}
