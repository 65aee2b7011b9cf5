/*
 * The snow-level bonus point, with the same flow as the regular one but a different spin axis.
 * Awake clears the children except the whiteshine, clones the mesh whose name ends in the point
 * value (or the default), and spins it. Update turns the shine toward the active player camera. A
 * trigger from a tractor's "main_colliders" adds the points to Driving and hides the point until
 * ActivateBonuspoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonuspointControllerSnow : MonoBehaviour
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

        // Fixed hierarchy paths three levels up; a missing camera path makes GetComponent on null
        // throw here.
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
            // Used only when no listed mesh matched the point value.
            clone = Instantiate(defaultMesh) as GameObject;
        }



        clone.transform.parent = transform;
        clone.transform.localPosition = new Vector3(0, 0, 0);
        clone.transform.localScale = new Vector3(1, 1, 1);
        

        // Unlike the regular point, this spin keeps X at -90 and turns around Y from 0 to 180
        // degrees in a loop.
        Destroy(clone.GetComponent<Animation>());
        TweenRotation rotationTween = clone.AddComponent<TweenRotation>();
        rotationTween.from = new Vector3(-90, 0, 0);
        rotationTween.to = new Vector3(-90, 180, 0);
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
		// Re-arms a collected point: the trigger, the model and the shine come back on.
		collider.enabled = true;
		model.gameObject.SetActive(true);
		if(whiteshine != null)
			whiteshine.gameObject.SetActive(true);
    }

	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.parent.name.Contains("main_colliders"))
		{
            Debug.Log("TEST ON TRIGGER ENTER: " + other.transform.parent.name);

            GetComponent<ParticleSystem>().Play();
			// Credits the grandparent's Driving component, which must exist on the tractor root.
			other.transform.parent.parent.GetComponent<Driving>().PointsCollected += points;
			model.gameObject.SetActive(false);

			if(whiteshine != null)
				whiteshine.gameObject.SetActive(false);
			
			// Disabling the collider stops the same point from scoring twice.
			collider.enabled = false;
		}
	}
}
