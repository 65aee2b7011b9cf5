/*
 * Reports traktors entering this waypoint's trigger to the RankManager. Start maps the t_collider1
 * collider of every enemy and of the main traktor to that traktor's root transform. OnTriggerEnter
 * looks up the entering collider and reports the traktor together with this waypoint object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointTrack : MonoBehaviour
{
    RankManager rankManager;

    Dictionary<Collider, Transform> traktorColliderParentPairs = new Dictionary<Collider, Transform>();

    void Start()
    {
        rankManager = GameObject.Find("waypoints").GetComponent<RankManager>();
        GameObject enemyHolderGo = GameObject.Find("enemies");
        if (enemyHolderGo != null)
        {
            Transform enemyHolder = enemyHolderGo.transform;

            for (int i = 0; i < enemyHolder.GetChildCount(); i++)
            {
                Transform infopad = enemyHolder.GetChild(i).FindChild("main_colliders/t_collider1");
                // The collider's grandparent is the traktor root, so
                // enemy/main_colliders/t_collider1 maps back to the enemy.
                traktorColliderParentPairs.Add(infopad.collider, infopad.parent.parent);
            }
        }

        Transform mainInfopad = GameObject.Find("main_traktor").transform.FindChild("main_colliders/t_collider1");
        traktorColliderParentPairs.Add(mainInfopad.collider, GameObject.Find("main_traktor").transform);
    }

    void OnTriggerEnter(Collider waypoint)
    {
        // Despite its name, the parameter is the entering collider, and colliders not in the map
        // are ignored; RankManager parses this object's name, so it must have an underscore
        // followed by its number.
        if (traktorColliderParentPairs.ContainsKey(waypoint))
        {
            rankManager.TraktorPassedWaypoint(traktorColliderParentPairs[waypoint], this.gameObject);
        }
    }
}
