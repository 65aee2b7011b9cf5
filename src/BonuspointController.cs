/*
 * A spinning, collectible bonus point. On Awake it removes every child except the whiteshine,
 * clones a mesh picked by point value, and loops a rotation tween on the clone. Each frame the
 * whiteshine faces whichever player camera is active. When a tractor collider touches it, its
 * points go to the player's Driving score, the mesh, shine and trigger are switched off, and
 * ActivateBonuspoint re-arms all three.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonuspointController : MonoBehaviour
{
    public int points = 50;

    public List<GameObject> meshes = new List<GameObject>();

    private GameObject model;
    public GameObject defaultMesh;
    public Shader defaultShader;
    public Texture2D defaultTexture;
    private Transform whiteshine;


    private Camera playerCamera;
    private Camera playerFirstPersonCamera;

    void Awake ()
	{
        //Delete old children! Remove old bugged whiteshines!
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i).gameObject.name.Contains("whiteshine") == false)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        //Whiteshine
        whiteshine = transform.FindChild("whiteshine");

        // Both cameras are found by fixed paths under the great-grandparent; if either path is
        // missing, Awake throws.
        playerCamera = transform.parent.parent.parent.FindChild("cameras/camera_follow").GetComponent<Camera>();
        playerFirstPersonCamera = transform.parent.parent.parent.FindChild("main_traktor/camera_first_person").GetComponent<Camera>();


        bool wasFound = false;
        GameObject clone = null;

        foreach (GameObject meshObj in meshes)
        {
            if (meshObj != null)
            {
                //Wenn Mesh in Liste die selback Punktzahl hat aus Liste generieren und sonst von model abhaengigen default info

                string[] splits = meshObj.name.Split('_');
                string lastSplit = splits[splits.Length - 1];
                if (lastSplit == string.Empty + points)
                {
                    wasFound = true;
                    clone = Instantiate(meshObj) as GameObject;
                }
            }
        }

        if (wasFound == false)
        {
            clone = Instantiate(defaultMesh) as GameObject;
        }
       


        // The clone is parented under this object and its local position and scale are reset, so
        // it sits at the bonus point at the parent's scale.
        clone.transform.parent = transform;
        clone.transform.localPosition = new Vector3(0, 0, 0);
        clone.transform.localScale = new Vector3(1, 1, 1);

        // The clone's Animation is removed, and the added tween loops its rotation from 0 to 180
        // degrees around Y, with Z held at 90.
        Destroy(clone.GetComponent<Animation>());
        TweenRotation rotationTween = clone.AddComponent<TweenRotation>();
        rotationTween.from = new Vector3(0, 0, 90f);
        rotationTween.to = new Vector3(0, 180, 90f);
        rotationTween.style = UITweener.Style.Loop;

        model = clone;
	}
	
	void Update ()
	{
            //Rotate whiteshine to face camera
        if (playerCamera != null && playerCamera.transform != null && playerCamera.gameObject.activeInHierarchy == true && whiteshine != null)
        {
            whiteshine.LookAt(playerCamera.transform);
        }
        else if (playerFirstPersonCamera != null && playerFirstPersonCamera.transform != null && playerFirstPersonCamera.gameObject.activeInHierarchy == true && whiteshine != null)
        {
            whiteshine.LookAt(playerFirstPersonCamera.transform);
        }
	}


	public void ActivateBonuspoint()
	{
		collider.enabled = true;
		model.gameObject.SetActive(true);
		if(whiteshine != null)
			whiteshine.gameObject.SetActive(true);

	}

	
	void OnTriggerEnter(Collider other)
	{
        // Only colliders whose parent name contains "main_colliders" count; their grandparent must
        // hold Driving.
        if (other.transform.parent.name.Contains("main_colliders"))
		{
            Debug.Log("TEST ON TRIGGER ENTER: " + other.transform.parent.name);

            GetComponent<ParticleSystem>().Play();
            other.transform.parent.parent.GetComponent<Driving>().PointsCollected += points;
			model.gameObject.SetActive(false);

			if(whiteshine != null)
				whiteshine.gameObject.SetActive(false);

			// Switching off the trigger stops a second pickup until ActivateBonuspoint turns it
			// back on.
			collider.enabled = false;
		}
	}
}
