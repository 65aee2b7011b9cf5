/*
 * Plays the game's sounds that have no object of their own through the SoundsList of the scene,
 * while the sound setting is on.
 */
using UnityEngine;

public class SoundsManager
{
    /// <summary>
    /// Follows the soundIsActivated player pref that GuiManager sets; on when it was never set.
    /// </summary>
    public static bool playSounds
    {
        get
        {
            return PlayerPrefs.GetInt("soundIsActivated", 1) == 1;
        }
    }

    public static void PlaySoundPickedNitro()
    {
        SoundsList soundsList = Object.FindObjectOfType(typeof(SoundsList)) as SoundsList;
        if (playSounds && soundsList != null)
        {
            soundsList.PlayRightNow("picked_up_nitro", false);
        }
    }
}
