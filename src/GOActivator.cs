/*
 * Sets the active state of a game object and all its descendants. Transforms are gathered level by
 * level and keyed by instance ID, and SetActive runs only after the whole tree has been collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class GOActivator {
    public static void SetActiveRecursively (GameObject go, bool value) {
        Dictionary<int, Transform> collectedTransforms = new Dictionary<int, Transform>();
        Dictionary<int, Transform> pendingTransforms = new Dictionary<int, Transform>();
        pendingTransforms.Add (go.transform.GetInstanceID(), go.transform);
        while (pendingTransforms.Count > 0) {
            // The pending transforms are copied first because the loop below adds children to
            // pendingTransforms and removes parents from it, which is not allowed while
            // enumerating it.
            List<Transform> nextList = new List<Transform>();
            foreach (int key in pendingTransforms.Keys) {
                nextList.Add (pendingTransforms[key]);
            }
            foreach (Transform tr in nextList) {
                for (int i = 0; i < tr.childCount; ++i) {
                    pendingTransforms.Add (tr.GetChild(i).GetInstanceID(), tr.GetChild(i));
                }
                collectedTransforms.Add (tr.GetInstanceID(), tr);
                pendingTransforms.Remove (tr.GetInstanceID());
            }
        }
        foreach (int key in collectedTransforms.Keys) {
            collectedTransforms[key].gameObject.SetActive (value);
        }
        collectedTransforms.Clear();
        pendingTransforms.Clear();
    }
}
