/*
 * Maps sound names to the public clip-array fields for the shared sound player and supplies no
 * streaming URL.
 */
using UnityEngine;

public class SoundsList : AbstractSoundListPlayer
{
    public AudioClip[] clipAmbient01;
    public AudioClip[] clipIntroSound;
    public AudioClip[] clipLevelStart;
    public AudioClip[] clipLevelEnd;
    public AudioClip[] clipGameOver;
    public AudioClip[] clipPickUpRepair;
    public AudioClip[] clipPickUpNitro;
    public AudioClip[] clipPickUpBonusPoints;
		
	public override AudioClip[] GetRightClipArray(string soundName)
	{
		// Every lookup resets the volume to half, including a lookup for an unknown name.
		audio.volume = 0.5f;
		
		switch(soundName)
		{
            case "ambient_01": return clipAmbient01;
            case "intro": return clipIntroSound;
            case "level_start": return clipLevelStart;
            case "level_end": return clipLevelEnd;
            case "game_over": return clipGameOver;
            case "picked_up_repair": return clipPickUpRepair;
            case "picked_up_nitro": return clipPickUpNitro;
            case "bonus_points": return clipPickUpBonusPoints;
            // Null makes StartNextSoundBlock turn playOn off and makes PlayRightNow play nothing.
            default: return null;
        }
	}

	public override string GetStreamingURL(Driving.TraktorModel model)
	{
		// Returns null for every model.
		return null;
	}
}
