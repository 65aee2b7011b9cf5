/*
 * Exposes a static, writable count of available stages, initially four.
 */
using UnityEngine;

public class OfflineGameSettings : MonoBehaviour 
{
    public static int availableStages = 4;
}
