/*
 * A fuel can: any collider entering it spawns particles, plays the nitro sound and refills the
 * main tractor's nitro.
 */
using UnityEngine;

public class FuelKanisterController : MonoBehaviour {

    public GameObject particles;

    void OnTriggerEnter(Collider other)
    {

        if (particles != null)
        {
            // The field is replaced by the spawned copy, so later pickups clone that copy.
            particles = Instantiate(particles) as GameObject;
            particles.transform.position = transform.position;
        }

        SoundsManager.PlaySoundPickedNitro();
        GameObject.Find("main_traktor").GetComponent<Driving>().FillNitro();
    }
}
