/*
 * Sets the active state of a game object and all its descendants. Transforms are gathered level by
 * level and keyed by instance ID, and SetActive runs only after the whole tree has been collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class GOActivator {
    public static void SetActiveRecursively (GameObject go, bool value) {
        Dictionary<int, Transform> newList = new Dictionary<int, Transform>();
        Dictionary<int, Transform> backupList = new Dictionary<int, Transform>();
        backupList.Add (go.transform.GetInstanceID(), go.transform);
        while (backupList.Count > 0) {
            // The pending transforms are copied first because the loop below adds children to
            // backupList and removes parents from it, which is not allowed while enumerating it.
            List<Transform> nextList = new List<Transform>();
            foreach (int key in backupList.Keys) {
                nextList.Add (backupList[key]);
            }
            foreach (Transform tr in nextList) {
                for (int i = 0; i < tr.childCount; ++i) {
                    backupList.Add (tr.GetChild(i).GetInstanceID(), tr.GetChild(i));
                }
                newList.Add (tr.GetInstanceID(), tr);
                backupList.Remove (tr.GetInstanceID());
            }
        }
        foreach (int key in newList.Keys) {
            newList[key].gameObject.SetActive (value);
        }
        newList.Clear();
        backupList.Clear();
    }
}
