/*
 * Builds minimap markers for the main traktor and for each active enemy by cloning a template
 * sprite under the minimap's actors panel, then moves each marker every frame to follow its
 * traktor. Init starts a coroutine that waits for the end of the frame, removes clones from an
 * earlier run, then clones and styles the markers. It stores them in a dictionary keyed by traktor
 * transform, which Update reads. Until that coroutine has run, the dictionary is empty and Update
 * does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MinimapManager : MonoBehaviour
{
    Transform actorsHolder;
    Transform exampleActor;
    readonly bool setMinimapInvisible;

    /// <summary>
    /// Maps each tracked traktor transform to its marker transform; Add throws on a repeated key,
    /// so the dictionary is cleared before it is rebuilt.
    /// </summary>
    Dictionary<Transform, Transform> minimapActorAndKeyTraktor = new Dictionary<Transform,Transform>();

    public void Init()
    {
        StartCoroutine(InitMinimapManager());
    }

    IEnumerator InitMinimapManager()
    {
        //wait for some reasons... 
        yield return new WaitForEndOfFrame();

        minimapActorAndKeyTraktor.Clear();

        GameObject actorsHolderGo = GameObject.Find("minimap/gui_root/camera/panel/actors");
        GameObject exampleActorGo = GameObject.Find("minimap/gui_root/camera/panel/actors/actor");
        actorsHolder = actorsHolderGo.transform;
        exampleActor = exampleActorGo.transform;

        // Unity appends "(Clone)" to instantiated object names, so this removes markers left by a
        // previous Init and keeps the template.
        for (int i = (actorsHolder.childCount - 1); i >= 0; i--)
        {
            if (actorsHolder.GetChild(i).gameObject.name.Contains("(Clone)"))
            {
                Destroy(actorsHolder.GetChild(i).gameObject);
            }
        }

        Transform mainTraktor = GameObject.Find("main_traktor").transform;
        GameObject actor = Instantiate(exampleActor.gameObject) as GameObject;

        actor.transform.parent = actorsHolder;
        actor.GetComponent<UISprite>().spriteName = "actor_main_player";
        // The raised depth draws the player's marker above enemy markers, which keep the
        // template's depth.
        actor.GetComponent<UISprite>().depth += 1;

        minimapActorAndKeyTraktor.Add(mainTraktor, actor.transform);

        minimapActorAndKeyTraktor[mainTraktor].position = actorsHolder.position;
        // Markers start at the panel's position, tilted 90 degrees on x and z and scaled 40 by 40;
        // Update then overwrites x, z and the yaw.
        minimapActorAndKeyTraktor[mainTraktor].eulerAngles = new Vector3(minimapActorAndKeyTraktor[mainTraktor].eulerAngles.x + 90, minimapActorAndKeyTraktor[mainTraktor].eulerAngles.y, minimapActorAndKeyTraktor[mainTraktor].eulerAngles.z + 90);
        minimapActorAndKeyTraktor[mainTraktor].localScale = new Vector3(40, 40, 0);

        GameObject enemyHolderGo = GameObject.Find("enemies");

        if(enemyHolderGo != null)
        {
            Transform enemyHolder = enemyHolderGo.transform;

            for (int i = 0; i < enemyHolder.GetChildCount(); i++)
            {
                // Inactive enemies get no marker.
                if (enemyHolder.GetChild(i).gameObject.activeInHierarchy)
                {
                    GameObject enemyActor = Instantiate(exampleActor.gameObject) as GameObject;

                    enemyActor.transform.parent = actorsHolder;
                    enemyActor.GetComponent<UISprite>().spriteName = "actor_enemy";

                    minimapActorAndKeyTraktor.Add(enemyHolder.GetChild(i), enemyActor.transform);

                    minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].position = actorsHolder.position;
                    minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].eulerAngles = new Vector3(minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].eulerAngles.x + 90, minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].eulerAngles.y, minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].eulerAngles.z + 90);
                    minimapActorAndKeyTraktor[enemyHolder.GetChild(i)].localScale = new Vector3(40, 40, 0);
                }
            }
        }

        // The template is hidden only after every clone has been made from it, so it stays off the
        // map and the clones are not affected.
        GOActivator.SetActiveRecursively(exampleActor.gameObject, false);

        if (setMinimapInvisible)
        {
            GOActivator.SetActiveRecursively(this.gameObject, false);
        }
    }

    void Update () 
    {
        foreach (Transform keyT in minimapActorAndKeyTraktor.Keys)
        {
            // The marker keeps its own height and takes the traktor's x and z, and its yaw is the
            // traktor's minus 90; for example, a traktor at yaw 180 gives a marker yaw of 90.
            minimapActorAndKeyTraktor[keyT].position = new Vector3(keyT.position.x, minimapActorAndKeyTraktor[keyT].position.y, keyT.position.z);
            minimapActorAndKeyTraktor[keyT].eulerAngles = new Vector3(minimapActorAndKeyTraktor[keyT].eulerAngles.x, keyT.eulerAngles.y - 90, minimapActorAndKeyTraktor[keyT].eulerAngles.z);
        }
	}
}
