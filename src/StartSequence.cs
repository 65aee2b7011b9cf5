/*
 * Runs the start countdown each time this object is enabled. It resets the panel to y 0, shows
 * three sprite frames on all five sprites over 4 seconds, then tweens the panel up to y 1000 and
 * removes this component when the tween ends. sequenceRunning and startTimeStamp are static, so
 * all instances share one countdown state. startTimeStamp stays 0 until the countdown finishes and
 * then holds the time it finished.
 */
using UnityEngine;
using System.Collections;

public class StartSequence : MonoBehaviour 
{
	private readonly float delayStartSequence = 1.0f;
	private readonly float delayBetweenSteps = 1.5f;
	private readonly float moveSequenceAfterIntroPositionY = 1000f;
	private readonly float moveSequenceTweenDuration = 1f;
	
	public static float startTimeStamp = 0.0f;
	
	public GameObject spriteStartSequence;
	public UISprite spriteStartSequence1;
	public UISprite spriteStartSequence2;
	public UISprite spriteStartSequence3;
	public UISprite spriteStartSequence4;
	public UISprite spriteStartSequence5;
	
	private TweenPosition moveSequenceTweener;
	
	/// <summary>
	/// Vector3.zero means the position has not been recorded yet; the first enable stores it and
	/// later enables restore it.
	/// </summary>
	private Vector3 originalStartSequenceLocalPosition = Vector3.zero;

    public static bool sequenceRunning = true;

    void OnEnable()
	{
		StartCoroutine(StartIntroSequence());
	}
	
	IEnumerator StartIntroSequence()
	{
        // y is set to 0 before the position is recorded, so the stored position always has y 0.
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);

        Debug.Log("START INTRO SEQUENCE!!");
        spriteStartSequence1.spriteName = "start_sequence_solo_1";
        spriteStartSequence2.spriteName = "start_sequence_solo_1";
        spriteStartSequence3.spriteName = "start_sequence_solo_1";
        spriteStartSequence4.spriteName = "start_sequence_solo_1";
        spriteStartSequence5.spriteName = "start_sequence_solo_1";
		
		sequenceRunning = true;
		
		startTimeStamp = 0.0f;
		
        if (originalStartSequenceLocalPosition == Vector3.zero)
        {
            originalStartSequenceLocalPosition = transform.localPosition;
        }
        else
        {
            transform.localPosition = originalStartSequenceLocalPosition;
        }

		// Timeline: frame 1 shows now and again after 1 second, frame 2 after 2.5 seconds, and
		// frame 3 with the exit tween after 4 seconds.
		yield return new WaitForSeconds(delayStartSequence);
		
        spriteStartSequence1.spriteName = "start_sequence_solo_1";
        spriteStartSequence2.spriteName = "start_sequence_solo_1";
        spriteStartSequence3.spriteName = "start_sequence_solo_1";
        spriteStartSequence4.spriteName = "start_sequence_solo_1";
        spriteStartSequence5.spriteName = "start_sequence_solo_1";
		
		yield return new WaitForSeconds(delayBetweenSteps);
		
        spriteStartSequence1.spriteName = "start_sequence_solo_2";
        spriteStartSequence2.spriteName = "start_sequence_solo_2";
        spriteStartSequence3.spriteName = "start_sequence_solo_2";
        spriteStartSequence4.spriteName = "start_sequence_solo_2";
        spriteStartSequence5.spriteName = "start_sequence_solo_2";
		
		yield return new WaitForSeconds(delayBetweenSteps);
		
        spriteStartSequence1.spriteName = "start_sequence_solo_3";
        spriteStartSequence2.spriteName = "start_sequence_solo_3";
        spriteStartSequence3.spriteName = "start_sequence_solo_3";
        spriteStartSequence4.spriteName = "start_sequence_solo_3";
        spriteStartSequence5.spriteName = "start_sequence_solo_3";

		// The target keeps x but takes y 1000 and z 0, and EaseIn starts slow and speeds up over
		// the 1 second.
		moveSequenceTweener = TweenPosition.Begin(gameObject, moveSequenceTweenDuration, new Vector3(transform.localPosition.x, moveSequenceAfterIntroPositionY));
        moveSequenceTweener.method = UITweener.Method.EaseIn;
		moveSequenceTweener.callWhenFinished = "RemoveStartSequence";
		
		startTimeStamp = Time.time;
		
		// sequenceRunning turns false here, while the exit tween is still moving.
		sequenceRunning = false;
	}

    void RemoveStartSequence()
    {
        // Destroy(this) removes only this component, so the GameObject and its sprites stay, and a
        // later enable has no countdown to run.
        Destroy(this);
    }
}
