/*
 * Runs the race HUD: a draggable accelerator handle, button-driven throttle, speed and time
 * labels, nitro fill, pause screen and return to the menu. Each frame Update clamps the dragged
 * handle, looks up the "main_traktor" Driving component if it is still missing, averages speed
 * samples for the label and formats the time elapsed since StartSequence.startTimeStamp. Other
 * code reads GetAcceleratorSpeed, NitroPressed, RoundTime and TimeDurationMilliseconds. Setup runs
 * in a coroutine at the end of the frame after each enable.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class SpeedAccelerator : MonoBehaviour
{
	private bool acceleratorPressed = false;
	private Transform acceleratorTransform = null;
	public Camera cam;
	/// <summary>
	/// Local y positions of the handle: its rest position, and the range it is clamped to while
	/// dragged (50 to 415).
	/// </summary>
	private float acceleratorOrigin = 145;
	private float acceleratorMax = 415;
	private float acceleratorMin = 50;
	private TweenPosition acceleratorTweener;
	private float tweenDuration = 0.3f;
	
	public GameObject accelerator;
	public GameObject acceleratorBackground;
	public GameObject pauseScreen;
	
	public UIFilledSprite spriteTurboView;
	
	public UILabel labelFinishTop = null;
	public UILabel labelFinishRank = null;
	public UILabel labelFinishTime = null;
	public UILabel labelFinishPreviousTime = null;
	public UILabel labelFinishText = null;
	public UILabel labelFinishLevel = null;
	public UISprite spriteFinishRank = null;
	
	private UISprite buttonTurbo;
	
	public UILabel labelSpeed;
	public UILabel labelTime;
	
	public ButtonController buttonReset;
	public ButtonController buttonRestart;
	
	public UISprite spritePositionBg;
	
	private Driving traktorMain;
	
	/// <summary>
	/// Eight speed samples, prefilled with -1; speedValueIndex counts how many slots have been
	/// filled this round.
	/// </summary>
	private List<int> speedValues = new List<int>(new int[] {-1,-1,-1,-1,-1,-1,-1,-1});
	private int speedValueIndex = 0;
	
	private int timeDurationMilliseconds;
	
	public int TimeDurationMilliseconds{
		get{
			return timeDurationMilliseconds;
		}
	}
	
	/// <summary>
	/// Last positive elapsed race time in seconds, updated while the timer runs.
	/// </summary>
	public float RoundTime {get;set;}
	public bool NitroPressed { get; set; }

	private float speedByButton = 0.0f;
	
	/// <summary>
	/// Throttle read through GetAcceleratorSpeed: 1 forward, -0.6 reverse, 0 when released.
	/// </summary>
	public void OnButtonSpeedOn () { speedByButton = 1; }
	public void OnButtonSpeedOff () { speedByButton = 0; }
	public void OnButtonBackOn () { speedByButton = -0.6f; }
	public void OnButtonBackOff () { speedByButton = 0; }
	
	private void  Start (){
		// Start also calls OnEnable, so the end-of-frame setup starts from both Start and OnEnable
		// on first activation.
		OnEnable();
	}
	
  void OnEnable()
  {
		StartCoroutine(OnEnableOnEndOfFrame());
	}
	
	IEnumerator OnEnableOnEndOfFrame(){
	
		// A missing key counts as on; a stored 1 means on, and any other value means off.
		var soundActive = PlayerPrefs.HasKey("soundIsActivated") ? PlayerPrefs.GetInt("soundIsActivated") == 1 ? true : false : true;
    var musicActive = PlayerPrefs.HasKey("musicIsActivated") ? PlayerPrefs.GetInt("musicIsActivated") == 1 ? true : false : true;
    
    pauseScreen.transform.FindChild("checkbox_sound").GetComponent<UICheckbox>().isChecked = soundActive;
    pauseScreen.transform.FindChild("checkbox_musik").GetComponent<UICheckbox>().isChecked = musicActive;

    // The rest of the setup waits until the end of the frame.
    yield return new WaitForEndOfFrame();

		// Level 4 shows a points background, while every other level shows a rank background.
		if(LevelManager.SelectedLevelNr == 4)
		{
			spritePositionBg.spriteName = "points_bg";
		}
		else
		{
			spritePositionBg.spriteName = "rank_bg";
		}
		
		acceleratorTransform = accelerator.transform;
		acceleratorTransform.localPosition = new Vector3(acceleratorTransform.localPosition.x, acceleratorOrigin, acceleratorTransform.localPosition.z);


		buttonTurbo = transform.FindChild("anchor_bottom_left/button_turbo").GetComponent<UISprite>();
    GameObject go = GameObject.Find("main_traktor");
    // The tractor may not exist yet; Update then keeps retrying the lookup, but the button
    // receivers are set only here.
    if(go != null)
    {
      traktorMain = go.GetComponent<Driving>();

		  buttonRestart.eventReceiver = traktorMain.gameObject;
		  buttonReset.eventReceiver = traktorMain.gameObject;
    }



			pauseScreen.SetActive(false);
			DeactivateLoadingScreen();
	}
	
	void  OnPress ( bool isPressed  ){
		if (isPressed){
			// Pressing during the return tween retargets it to the handle's current position
			// before dragging resumes.
			if (acceleratorTweener && acceleratorTweener.enabled)
				acceleratorTweener.to = acceleratorTransform.localPosition;
			acceleratorPressed  = true;
		}else{
			acceleratorPressed  = false;
			TweenToOriginPosition ();
		}
	}
	
	public UISprite GetTurboButton(){
		return buttonTurbo;
	}
	
	void Update(){
		if (acceleratorPressed){
			if (acceleratorTransform !=null){
				// The handle follows the pointer's world y through cam, then it is clamped in
				// local space.
				acceleratorTransform.position = new Vector3(acceleratorTransform.position.x, cam.ScreenToWorldPoint(Input.mousePosition).y, acceleratorTransform.position.z);
			}
			
			if (acceleratorTransform.localPosition.y < acceleratorMin)
				acceleratorTransform.localPosition = new Vector3(acceleratorTransform.localPosition.x, acceleratorMin, acceleratorTransform.localPosition.z);
			else if(acceleratorTransform.localPosition.y > acceleratorMax)
				acceleratorTransform.localPosition = new Vector3(acceleratorTransform.localPosition.x, acceleratorMax, acceleratorTransform.localPosition.z);
		}
		
		if(traktorMain == null )
    {
      GameObject go = GameObject.Find("main_traktor");
      if(go != null)
	    	traktorMain = go.GetComponent<Driving>();
		}
		
		if(traktorMain != null)
		{
	    	// After eight frames fill the slots, the ninth frame appends a ninth sample, averages
	    	// all nine, halves the result and shows it. For example, nine samples of 100 show "50
	    	// km/h". The cast to int happens before the integer division, so an average of 101.5
	    	// shows 50. A negative value from reversing shows 0.
	    	if(speedValueIndex == speedValues.Count){
	    		    		
	    		speedValues.Add((int)traktorMain.GetSpeed());
	    		var averageValue = (int)speedValues.ToArray().Average() / 2;
	    		
	    		if(averageValue < 0)	
						averageValue = 0;
				
	    		labelSpeed.text = string.Empty + averageValue + " km/h";
	    		speedValues = new List<int>(new int[] {-1,-1,-1,-1,-1,-1,-1,-1});
	    		speedValueIndex = 0;
	    		
	    	}else{
	    		speedValues[speedValueIndex] = (int)traktorMain.GetSpeed();
	    		speedValueIndex++;
	    	}
				
				// The timer advances only while neither sequence is running, so during the end
				// sequence the label keeps its last value.
				if(!StartSequence.sequenceRunning && ! EndSequence.endSequenceRunning)
				{
					var timeDuration = Time.time - StartSequence.startTimeStamp;
					if(timeDuration > 0){
						
						// 75.456 seconds gives minutes 1, seconds 15 and hundredths round(0.456 ×
						// 100) = 46, shown as "01:15:46".
						var timeDurationMinutes = (int)(timeDuration / 60.0f);
						var timeDurationSeconds = (int)(timeDuration % 60.0f);
						timeDurationMilliseconds = (int)Mathf.Round((timeDuration-Mathf.Floor(timeDuration)) * 100.0f);
						
						labelTime.text = string.Empty
							+ (timeDurationMinutes > 9 ? timeDurationMinutes + string.Empty : "0" + timeDurationMinutes)
							+ ":" + (timeDurationSeconds > 9 ? timeDurationSeconds + string.Empty : "0" + timeDurationSeconds) 
							+ ":" + (timeDurationMilliseconds  > 9 ? timeDurationMilliseconds + string.Empty : "0" + timeDurationMilliseconds) ;
							
						RoundTime = timeDuration;
					}
					else
					{
						labelTime.text = "00:00:00";
					}
				}
				else if(StartSequence.sequenceRunning)
				{
					labelTime.text = "00:00:00";
				}
				
				// The nitro gauge fill comes straight from the tractor's GetNitro value.
				spriteTurboView.fillAmount = traktorMain.GetNitro();
		}		
	}
	
	private void  OnCameraChanged (){
		traktorMain.ChangeCam();
	}
	
	private void  TweenToOriginPosition (){
		// The handle eases back to its rest y over 0.3 seconds; the tweener is kept so OnPress can
		// retarget it.
		acceleratorTweener = TweenPosition.Begin(accelerator, tweenDuration, new Vector3(acceleratorTransform.localPosition.x,acceleratorOrigin,acceleratorTransform.localPosition.z));
		acceleratorTweener.method = UITweener.Method.EaseIn;
	}
	
	private void  OnNitroPressed (){
		NitroPressed = true;
	}
	
	private void  OnNitroReleased (){
		NitroPressed = false;
	}
	
	public float GetAcceleratorSpeed (){
		return speedByButton;
	}
	
	public void OnButtonMainMenu()
	{
		StartCoroutine( StartCareerInCoroutine() );
	}
	
	public void OnButtonPauseGame()
	{
		// A time scale of 0 freezes time-based updates and a volume of 0 mutes audio; the pause
		// texts are reloaded from LocaCodes each time.
		Time.timeScale = 0;
		pauseScreen.SetActive(true);
		AudioListener.volume = 0;
		
		pauseScreen.transform.FindChild("label_top").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_LABEL_TOP);
		pauseScreen.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_LABEL_TEXT1);
		pauseScreen.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_LABEL_TEXT2);
		pauseScreen.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_LABEL_TEXT3);
		
		pauseScreen.transform.FindChild("checkbox_sound/Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_CHECKBOX_SOUND);
		pauseScreen.transform.FindChild("checkbox_musik/Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_CHECKBOX_MUSIC);
		
		pauseScreen.transform.FindChild("button_resume/label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_BUTTON_RESUME);
		pauseScreen.transform.FindChild("button_home/label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.PAUSE_BUTTON_HOME);

	}
	
	/// <summary>
	/// Close and resume both undo the pause in the same way.
	/// </summary>
	public void OnButtonPauseClose()
	{
		Time.timeScale = 1;
		pauseScreen.SetActive(false);
		AudioListener.volume = 1;
	}
	
	public void OnButtonPauseResume()
	{
		Time.timeScale = 1;
		pauseScreen.SetActive(false);
		AudioListener.volume = 1;
	}
	
	public void OnButtonPauseHome()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		
		StartCoroutine( StartCareerInCoroutine() );
	}
	
	/// <summary>
	/// Shows the loading screen, waits one frame, then resets shared flags and deactivates the
	/// running level. Setting StartSequence.sequenceRunning keeps the timer label at 00:00:00.
	/// </summary>
	IEnumerator StartCareerInCoroutine()
	{
		ActivateLoadingScreen();
		
		yield return 0;
		
		ButtonController.buttonAction = false;
		StartSequence.sequenceRunning = true;
		
		EndSequence.endSequenceRunning = false;
				
  		LevelManager.Instance.DeactivateCurrentRunningLevel();
	}

	public void ActivateLoadingScreen()
	{
		// Both loading screen methods toggle the same child, found by its path under this object.
		GOActivator.SetActiveRecursively(transform.FindChild("anchor_bottom_right/loading_screen").gameObject, true);
	}
	
	public void DeactivateLoadingScreen()
	{
		GOActivator.SetActiveRecursively(transform.FindChild("anchor_bottom_right/loading_screen").gameObject, false);
	}
}
