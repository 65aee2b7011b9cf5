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
            GameObject spawnedParticles = Instantiate(particles) as GameObject;
            spawnedParticles.transform.position = transform.position;
        }

        SoundsManager.PlaySoundPickedNitro();
        GameObject.Find("main_traktor").GetComponent<Driving>().FillNitro();
    }
}
