/*
 * Watches the particle system on this object and, once it has fully finished, either deactivates
 * or destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
	
    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }
 
    IEnumerator CheckIfAlive ()
    {
        while (true)
        {
            // Polls every half second; IsAlive(true) also counts child particle systems.
            yield return new WaitForSeconds(0.5f);
			if(!particleSystem.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
					gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                // Ends the coroutine; it starts again from OnEnable after reactivation.
                break;
            }
        }
    }
}
