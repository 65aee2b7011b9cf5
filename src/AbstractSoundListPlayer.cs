/*
 * Plays randomly chosen clips from named clip arrays on this object's AudioSource, either as timed
 * sound blocks or as immediate one-shots. StartNextSoundBlock stores a block's settings in fields
 * and arms a timer. Update, or LoopSoundFromManagerClass for callers that drive timing themselves,
 * then picks a clip, randomizes the pitch and plays or skips the step depending on the repetition
 * count. PlayRightNow keeps its own clip array and index pair, so it leaves a running block alone.
 * Subclasses supply the name-to-clips lookup and the streaming URL, and a streamed clip is fetched
 * with WWW and started as a loop in Update.
 */
using UnityEngine;

public abstract class AbstractSoundListPlayer : MonoBehaviour
{
	private int lastSoundNr;
	private int nextSoundNr;
	
	private AudioClip[] clipArray;
	
	public bool stopLoop = true;
	
	private bool loopSound;
	private float soundLoopIntervalFrom;
	private float soundLoopIntervalTo;
	
	private bool playFirstSound;
	
	/// <summary>
	/// Time.time value after which Update runs the next block step; CalculateNextPlayTime returns 0
	/// when not looping, which Update's Time.time &gt; nextPlayTime check treats as already due.
	/// </summary>
	public float nextPlayTime;
	public bool playOn;
	
	/// <summary>
	/// Counts steps of the current block: step 0 plays only when playFirstSound is set, and later
	/// steps play only when loopSound is set.
	/// </summary>
	private int playRepetitions;
	
	private float pitchSoundTo;
	private float pitchSoundFrom;
	
	private bool stopBeforeNewAudio;
	
	private int nextSoundNrForOneSound;
	private int lastSoundNrForOneSound;
	private AudioClip[] clipArrayForOneSound;
	
	public bool playLoop;
	
	public WWW www;
	
	public abstract AudioClip[] GetRightClipArray(string soundName);
	
	public abstract string GetStreamingURL(Driving.TraktorModel model);

    public void StartNextSoundBlock(
                                    string soundName,
                                    bool loopSound, 
                                    float soundLoopIntervalFrom, 
                                    float soundLoopIntervalTo,
                                    float pitchSoundFrom,
                                    float pitchSoundTo,
		                            float waitUntilFirstSound,
                                    bool playFirstSound,
                                    bool stopBeforeNewAudio
                                    )
	{
		this.pitchSoundFrom = pitchSoundFrom;
		this.pitchSoundTo = pitchSoundTo;
		
		this.playFirstSound = playFirstSound;
		
		this.loopSound = loopSound;
		
		// playLoop lets Update start a finished download as a loop, while a non-looping block sets
		// stopLoop so the next Update stops whatever the AudioSource is playing.
		playLoop = loopSound;
		stopLoop = !loopSound;
		
		this.stopBeforeNewAudio = stopBeforeNewAudio;
		
		// Interval bounds are replaced only for looping blocks; otherwise the old values stay, and
		// CalculateNextPlayTime ignores them.
		if(this.loopSound)
		{
		this.soundLoopIntervalFrom = soundLoopIntervalFrom;
		this.soundLoopIntervalTo = soundLoopIntervalTo;
		}
		
		clipArray = GetRightClipArray(soundName);
		
		if(clipArray != null && clipArray.Length > 0)
		{
			// Update draws again before the first play, so this pick is replaced; with
			// waitUntilFirstSound 2 the first step runs once Time.time passes now plus 2.
			GetNextSoundNr(false);
			playOn = true;
			nextPlayTime = Time.time + waitUntilFirstSound;
			playRepetitions = 0;
		}
		else
		{
			playOn = false;
		}
	}
	
	void Update()
	{
		if(www != null)
		{
			if(www.isDone)
			{
				// If the download finishes while playLoop is false, www is kept and checked again
				// on every frame.
				if(playLoop)
				{
					audio.loop = true;
					audio.clip = www.GetAudioClip(false, true);
					
					Debug.Log("DOWNLOADING AUDIO FINISHED!"  + www.GetAudioClip(false, true).name);
					
					audio.Play();
					www = null;
					stopLoop = false;
				}
			}
		}
		
		if(stopLoop)
		{
			audio.Stop();		
			playLoop = false;
			stopLoop = false;
		}
		
		if(playOn && Time.time > nextPlayTime)
		{
			GetNextSoundNr(false);
			SetPitch();
			
			// Example: with playFirstSound false and loopSound true, step 0 plays nothing and step
			// 1 is scheduled one interval later.
			if(
				(playRepetitions == 0 && playFirstSound)
						|| 
				(playRepetitions > 0 && loopSound)
				)
			{
				PlaySound();
				
				playRepetitions++;
			}
			else
			{
				playRepetitions++;
				nextPlayTime = CalculateNextPlayTime();
			}
		}
	}
	
	/// <summary>
	/// Runs one block step at once, without checking nextPlayTime.
	/// </summary>
	public void LoopSoundFromManagerClass()
	{
		GetNextSoundNr(false);
		SetPitch();
		
		if(
			(playRepetitions == 0 && playFirstSound)
					|| 
			(playRepetitions > 0 && loopSound)
			)
		{
			PlaySound();
			
			playRepetitions++;
		}
		else
		{
			playRepetitions++;
			nextPlayTime = CalculateNextPlayTime();
		}
	}
	
	private void SetPitch()
	{
		// Example: from 0.9 to 1.1 with Random.value 0.5 gives pitch 1.0.
		if(pitchSoundFrom == pitchSoundTo)
		{
			audio.pitch = pitchSoundFrom;
		}
		else
		{
			audio.pitch = (Random.value * (pitchSoundTo - pitchSoundFrom)) + pitchSoundFrom;
		}
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so draws fall from -1 to Length-1, and a -1
	/// makes the method call itself for a new draw. One clip gives index 0, two clips can repeat,
	/// and more than two try up to 100 draws to differ from the last played index.
	/// </summary>
	private void GetNextSoundNr(bool forSingleSound)
	{
		if(forSingleSound)
		{
			nextSoundNrForOneSound = 0;
			
			if(clipArrayForOneSound.Length >= 2)
			{
				nextSoundNrForOneSound = Random.Range(-1, (clipArrayForOneSound.Length));
				
				if(clipArrayForOneSound.Length > 2)
				{
					for(int i = 0; i < 100; i ++)
					{
						nextSoundNrForOneSound = Random.Range(-1, (clipArrayForOneSound.Length));
						
						if(lastSoundNrForOneSound != nextSoundNrForOneSound)
						{
							// The single-sound branch records its last index here, when a
							// differing draw is found; the block branch records it in PlaySound
							// instead.
							lastSoundNrForOneSound = nextSoundNrForOneSound;
							break;
						}
					}
				}
			}
			
			if(nextSoundNrForOneSound < 0)
			{
				GetNextSoundNr(forSingleSound);
			}
		}
		else
		{
			nextSoundNr = 0;
			
			if(clipArray.Length >= 2)
			{
				nextSoundNr = Random.Range(-1, (clipArray.Length));
				
				if(clipArray.Length > 2)
				{
					for(int i = 0; i < 100; i ++)
					{
						nextSoundNr = Random.Range(-1, (clipArray.Length));
						
						if(lastSoundNr != nextSoundNr)
						{
							break;
						}
					}
				}
			}
			
			if(nextSoundNr < 0)
			{
				GetNextSoundNr(forSingleSound);
			}
		}
	}
	
	public void PlayRightNow(string soundName, bool stopOldSound)
	{
		playLoop = false;
		stopLoop = false;
		
		clipArrayForOneSound = GetRightClipArray(soundName);
		
		if(clipArrayForOneSound != null)
		{
			if(stopOldSound)
			{
				StopSound();
			}
	
			GetNextSoundNr(true);
			
			audio.time = 5.0f;
			
			// An empty array leaves the index at 0, so this check plays nothing.
			if(clipArrayForOneSound.Length > nextSoundNrForOneSound)
			{
				audio.PlayOneShot(clipArrayForOneSound[nextSoundNrForOneSound]);
			}
		}
		
	}

    public void PlayStreamedSound(Driving.TraktorModel model)
    {
        // Update polls this request, and once it is done while playLoop is set, it plays the clip
        // as a loop and clears the request.
        www = new WWW(GetStreamingURL(model));
		
		Debug.Log("STREAMING URL: " + GetStreamingURL(model));
    }

	private void StopSound()
	{
		audio.Stop();
	}
	
	private void PlaySound()
	{	
		// PlayOneShot layers clips on top of each other, so Stop runs first when a block must not
		// overlap itself.
		if(stopBeforeNewAudio)
		StopSound();
		
		audio.PlayOneShot(clipArray[nextSoundNr]);
		
		lastSoundNr = nextSoundNr;
		
		nextPlayTime = CalculateNextPlayTime();
	}
	
	private float CalculateNextPlayTime()
	{
		// Example: an interval of 2 to 5 with Random.value 0.5 gives Time.time + 3.5, while equal
		// bounds give a fixed interval.
		if((soundLoopIntervalFrom == soundLoopIntervalTo) && loopSound)
		{
			return Time.time + soundLoopIntervalFrom;
		}
		else if(loopSound)
		{
			return (Time.time + (Random.value * (soundLoopIntervalTo - soundLoopIntervalFrom)) + soundLoopIntervalFrom);
		}
		
		return 0;
	}
}
