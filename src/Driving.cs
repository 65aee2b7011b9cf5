/*
 * Drives one tractor in a race by writing steer, motor and brake torque into four WheelColliders
 * on every physics step. The input comes either from the player (on-screen SpeedAccelerator,
 * keyboard or device tilt) or from a ComputerDrivingAI. Init starts a coroutine that, one frame
 * later, shows the chosen model and wires its wheels, sounds, lights, HUD labels and cameras, and
 * it clears the race state; Update and FixedUpdate rely on those references. For computer
 * tractors, FixedUpdate rewrites the public speed and torque limits from their distance and rank
 * relative to the object named "main_traktor". A reset runs the tween chain
 * ResetTraktorToLastCheckpoint, ReadyToMoveTraktor, ResetTweenerFinished and
 * TraktorReadyAfterResetting, which turns physics off, moves the tractor to its last waypoint and
 * turns physics back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Driving : MonoBehaviour {
	
	public enum TraktorModel
    {
        None,
        Case,
        Claas,
        Fendt,
        JohnDeer,
        Lindner,
        MFerguson,
        NewHolland,
        Steyr,
        Valtra
    }
	
	/// <summary>
	/// Selects which child of general_lights is shown on the night stage: the child whose name
	/// equals the lowercased value, for example Xenon matches "xenon".
	/// </summary>
	public enum LightType
	{
		Dimmed,
		Halogen,
		Led,
		Xenon
	}
	
	/// <summary>
	/// Kept in the static currentCam, so the camera choice is shared by every Driving instance and
	/// survives a later setup run.
	/// </summary>
	public enum CameraType
	{
		WoWCamera,
		FirstPerson
	}
	
	public TraktorModel currentModel;
	
	/// <summary>
	/// Front wheels receive steering and torque scaled by radiusDifferenceFrontWheel. Back wheels
	/// receive the plain torque, and the back-left rpm is the only source of currentSpeed.
	/// </summary>
	public WheelCollider flWheelCollider;
    public WheelCollider frWheelCollider;
    public WheelCollider blWheelCollider;
    public WheelCollider brWheelCollider;
	
	public ParticleSystem nitroLeft;
	public ParticleSystem nitroRight;
	
	public static bool playDemoMode;
	
	public List<Texture> traktorTextures = new List<Texture>();
	
	public SpeedAccelerator speedAccelerator;
	private ComputerDrivingAI computerDrivingAI;
	
	private UILabel labelFrameCounter;
	
	public GameObject traktorSoundManager;
	public AudioSource soundDrivingLoop;
	public AudioSource soundNitroLoop;
	public AudioSource soundCrash;
	public AudioSource soundButtonCollected;
	
	private List<BoxCollider> boxColliders= new List<BoxCollider>();
	
	/// <summary>
	/// Driving limits. For computer tractors, maxTorquePlayer and maxSpeedPlayer are overwritten on
	/// every physics step by the handicap logic, so the Inspector values only hold for the player.
	/// </summary>
	public float maxTorquePlayer = 50f;
	public float maxBrakeTorque = 100F;
	public float slowerMovement = 500F;
	public float maxSpeedPlayer =  400F;
	public float maxSpeedBack = 40F;
	public float maxSteerAngle = 21F;
	public float minSteerAngle = 4F;
	public float steerAngleFactor = 0.5f;
	
	/// <summary>
	/// Three speed/torque tiers for computer tractors: slow when its rank number is not greater
	/// than the player's, fastest when it is greater, and a blend starting from normal when it is
	/// within maxHandicapDistance of main_traktor.
	/// </summary>
	public float enemyNormalMaxSpeed = 100f;
	public float enemyNormalMaxTorque = 26f;
	public float enemySlowMaxSpeed = 70f;
	public float enemySlowMaxTorque = 18f;
	public float enemyFastestMaxSpeed = 200f;
	public float enemyFastestMaxTorque = 50f;
	
	/// <summary>
	/// While nitro is in use these replace the torque and speed limits in the wheel logic.
	/// nitroConsumption is subtracted from currentNitro once per physics step while nitro is
	/// pressed, and refills cap currentNitro at 1.
	/// </summary>
	public float maxTorqueNitro = 100f;
	public float maxSpeedNitro = 600f;
	private float mainVolume = 1f;
	public float nitroConsumption = 0.000001f;
	
	public float steerAngle = 0F;
	public float steerOffsetFromSensor = 0F;
	/// <summary>
	/// Multiplier applied only to the front wheels' motor torque and coast-brake torque.
	/// </summary>
	private readonly float radiusDifferenceFrontWheel = 1.24F;
	/// <summary>
	/// Recomputed each physics step from the back-left wheel rpm. A positive throttle input
	/// produces negative torque, so driving with the throttle makes this value negative; GetSpeed
	/// returns it negated.
	/// </summary>
	private float currentSpeed = 0F;
	private float currentNitro = 0F;
	
	private bool showFrameCounter = false;

	/// <summary>
	/// Both being zero means the first setup run has not recorded the local pose yet. Later runs
	/// restore this pose instead.
	/// </summary>
	private Vector3 originalLocalPosition = Vector3.zero;
	private Vector3 originalLocalEulerRotation = Vector3.zero;
	
	private float resetTweenDuration = 0.5f;
	
	private float nitroCollectEffectMinTime = 3f;
	private GameObject nitroCollectedEffect;
	
	/// <summary>
	/// Time of the last accepted reset. A new reset is ignored until resetPressTimeOffset seconds
	/// have passed.
	/// </summary>
	private float lastTimeResetPressed = 0f;
	private readonly float resetPressTimeOffset = 2f;
	
	public static float lastTimeRestartPressed = 0f;
	public static float restartPressTimeOffset = 5f;
	
	public PhysicMaterial physicMaterialCar;
	
	private bool isBonuslevel = false;
	private bool hasSpecialLight = false;
	
	private int pointsCollected = 0;
	/// <summary>
	/// Zero means no waypoint has been passed yet. A reset then restarts the game for main_traktor,
	/// or falls back to the start pose for other tractors.
	/// </summary>
	private Vector3 lastWaypointPosition = new Vector3(0,0,0);
	private Vector3 lastWaypointRotation = new Vector3(0,0,0);
	
	private LightType lightType = LightType.Dimmed;
	
	private int currentLap = 1;
	private int totalLaps = 1;
	/// <summary>
	/// FPS counter state: frames counted since lastCounter are copied to fps about once per second.
	/// </summary>
	private float lastCounter = 0.0f;
    private int framesCounted = 0;
    private int fps = 0;
	private Transform thisTransform;
	
	/// <summary>
	/// rank is this tractor's own position. mainTraktorRank is the player's position; it drives the
	/// HUD label and the computer handicap comparison.
	/// </summary>
	private int rank = 0;
	private int mainTraktorRank = 0;
	private Transform mainTraktor;
	private bool nitroButtonPressed = false;
	private float nitroConsumptionEnteredTime;
	private Transform nextWaypointOfMainTraktor;
	private bool nitroGasbarExited = false;
	
	private Coroutine lightCoroutine;
	/// <summary>
	/// A player tractor on stage 2 or higher is reset when its local y falls below this value.
	/// </summary>
	private readonly float waterDepthAllowed = 18f;
	/// <summary>
	/// Only on this stage number are headlights, general lights and brake lights switched on.
	/// </summary>
	private int nightlevelStage = 3;
	
	public static CameraType currentCam = CameraType.WoWCamera;
	private WoWCamera wowCam;
	private GameObject firstPersonCam;
	
	private UILabel labelRank;
	private UILabel labelRound;
	private UISprite labelWrongWay;
	
	/// <summary>
	/// Within this distance to main_traktor the computer limits are blended; beyond it they jump
	/// straight to the slow or fastest tier.
	/// </summary>
	private float maxHandicapDistance = 80f;
	
	/// <summary>
	/// Recorded at setup. It is the reset target for non-player tractors that have not reached a
	/// waypoint yet.
	/// </summary>
	private Vector3 traktorStartPosition;
	private Vector3 traktorStartRotation;
	
	private GameObject brakingLights;
	
	#region Properties
	
	private bool isEnemy = false;
	public ComputerDrivingAI ComputerDrivingAI
    {
		get
        {
			return this.computerDrivingAI;
		}
		set
        {
			this.computerDrivingAI = value;
		}
	}
	public bool IsEnemy
    {
		get
        {
			return this.isEnemy;
		}
		set
        {
			this.isEnemy = value;
		}
	}
	public bool HasSpecialLight
    {
		get
        {
			return this.hasSpecialLight;
		}
	}
	public int PointsCollected
	{
		get
		{
			return pointsCollected;
		}
		set
		{
			// Any positive value plays the collected sound. Setup assigns 0, so it stays silent
			// there.
			pointsCollected = value;
			if(pointsCollected > 0)
				this.PlayButtonCollectedSound();
		}
	}
	#endregion
	
	/// <summary>
	/// Stores the collider material, then starts the delayed setup. Update and FixedUpdate depend
	/// on the labels, sounds and box colliders that the setup fills in.
	/// </summary>
	public void Init(PhysicMaterial physicMaterialCar)
	{
		this.physicMaterialCar = physicMaterialCar;
		
		StartCoroutine(this.SetRightTraktorModel());
	}
	
	/// <summary>
	/// Setup replaces soundDrivingLoop with the loop_driving child of traktorSoundManager, so after
	/// setup this plays that source.
	/// </summary>
	public void StartDrivingLoop(){
		this.soundDrivingLoop.Play();
	}
	
	private IEnumerator SetRightTraktorModel(){
		
		// Setup only starts at the end of the frame in which Init was called.
		yield return new WaitForEndOfFrame();
		
		// Cleared first, so running setup again does not add the colliders twice. These are the
		// colliders that are switched off and on around every reset.
		this.boxColliders.Clear();
		for(int i = 0; i < this.transform.FindChild("main_colliders").childCount;++i){
			this.boxColliders.Add(this.transform.FindChild("main_colliders").GetChild(i).gameObject.GetComponent<BoxCollider>());
		}
		
		if(this.physicMaterialCar != null){
			
			foreach(BoxCollider bColl in this.boxColliders){
				bColl.material = this.physicMaterialCar;
			}
		}
		
		// The first run stores the current local pose. Each later run, such as a level restart,
		// snaps the tractor back to that pose before the start pose is recorded further down.
		if(originalLocalEulerRotation == Vector3.zero && originalLocalPosition == Vector3.zero){
			this.originalLocalPosition = this.transform.localPosition;
			this.originalLocalEulerRotation = this.transform.localEulerAngles;
		}
		else{
			this.transform.localPosition = this.originalLocalPosition;
			this.transform.localEulerAngles = this.originalLocalEulerRotation;
		}
		
		playDemoMode = false;
		this.currentSpeed = 0F;
		this.currentNitro = 0F;
		this.steerOffsetFromSensor = 0;
		this.currentLap = 1;
		this.totalLaps = 1;
		this.lastWaypointPosition = new Vector3(0,0,0);
		this.lastWaypointRotation = new Vector3(0,0,0);
		this.resetTweenDuration = 0.5f;
		this.nitroCollectedEffect = null;
		this.nitroCollectEffectMinTime = 3f;
		this.lastTimeResetPressed = 0f;
		lastTimeRestartPressed = 0f;
		this.isBonuslevel = false;
		this.pointsCollected = 0;
		
		// Zeroes velocity and angular velocity so the restored pose does not keep the previous
		// motion.
		this.StopAndResetTraktorForces();
		
		this.mainTraktorRank = 0;
		this.PointsCollected = 0;
		
		this.traktorStartPosition = this.transform.position;
		this.traktorStartRotation = this.transform.eulerAngles;
		
		if(playDemoMode){
			IsEnemy = true;
		}

		if(!this.isEnemy){
			Transform speedAcceleratorAnchor = transform.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor");
			
			if(speedAcceleratorAnchor != null){
				this.speedAccelerator = speedAcceleratorAnchor.GetComponent<SpeedAccelerator>();
			}
		}
		
		// The same centre of mass is applied again in ResetTweenerFinished once a reset finishes.
		Vector3 com = new Vector3(0,0,-0.48f);
		
		this.rigidbody.centerOfMass = com;
		
		// Level 4 is treated as the bonus level: Update shows the collected points in the round
		// label and leaves the rank label empty.
		if(LevelManager.SelectedLevelNr == 4)
			this.isBonuslevel = true;
		else
			this.isBonuslevel = false;
		
		this.totalLaps = RankManager.trackLaps;
		
		// main_traktor finds gui_root under its parent, while other tractors look one level higher
		// (parent.parent). The wrong-way sprite starts at scale zero, and Update scales it up when
		// it is needed.
		if(this.gameObject.name == "main_traktor"){
			this.labelRank = transform.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top_left/position/label_rank_32").GetComponent<UILabel>();
			this.labelRound = transform.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top_left/position/label_round_32").GetComponent<UILabel>();
			
			this.labelWrongWay = transform.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top/wrong_way").GetComponent<UISprite>();
			this.labelWrongWay.transform.localScale = new Vector3(0, 0, 0);
		}
		else{
			this.labelRank = transform.parent.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top_left/position/label_rank_32").GetComponent<UILabel>();
			this.labelRound = transform.parent.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top_left/position/label_round_32").GetComponent<UILabel>();
			
			this.labelWrongWay = transform.parent.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_top/wrong_way").GetComponent<UISprite>();
			this.labelWrongWay.transform.localScale = new Vector3(0, 0, 0);
		}
		
		// Falls back to Fendt when no brand is selected, so the model lookup below has a name to
		// search for.
		if(GuiManager.SelectedBrand == SectionPreloader.TraktorBrand.None){
			GuiManager.SelectedBrand = SectionPreloader.TraktorBrand.Fendt;
		}
		
		Transform models = this.transform.FindChild("traktor_models");
		
		SectionPreloader.TraktorBrand selectedModelBrand = GuiManager.SelectedBrand;
		
		// An enemy picks a random brand from TraktorsAvailableInGame when that list has entries.
		// Otherwise it keeps drawing random enum values until it gets one that is neither None nor
		// the player's brand.
		if(this.name.Contains("enemy")){
			
			if(GuiManager.TraktorsAvailableInGame != null && GuiManager.TraktorsAvailableInGame.Count > 0){
				int rndNr = UnityEngine.Random.Range(0, GuiManager.TraktorsAvailableInGame.Count);
				selectedModelBrand = GuiManager.TraktorsAvailableInGame[rndNr];
			}
			else{
				while(GuiManager.SelectedBrand == selectedModelBrand || selectedModelBrand == SectionPreloader.TraktorBrand.None){
					selectedModelBrand = this.GetRandomEnum<SectionPreloader.TraktorBrand>();
				}
			}
		}
		
		// The child name is built from the lowercased brand, for example Fendt gives
		// "traktor_fendt". SetTraktorLights matches light groups by the same name.
		Transform traktorModel = models.FindChild("traktor_"+selectedModelBrand.ToString().ToLower());
		
		// Each wheel mesh of the chosen model gets a WheelRotation that is linked to the matching
		// WheelCollider.
		WheelRotation rotBL = traktorModel.FindChild("wheel_back_left").gameObject.AddComponent<WheelRotation>();
		WheelRotation rotBR = traktorModel.FindChild("wheel_back_right").gameObject.AddComponent<WheelRotation>();
		WheelRotation rotFL = traktorModel.FindChild("wheel_front_left").gameObject.AddComponent<WheelRotation>();
		WheelRotation rotFR = traktorModel.FindChild("wheel_front_right").gameObject.AddComponent<WheelRotation>();
		
		rotBL.CorrespondingCollider = blWheelCollider;
		rotBR.CorrespondingCollider = brWheelCollider;
		rotFL.CorrespondingCollider = flWheelCollider;
		rotFR.CorrespondingCollider = frWheelCollider;
		
		this.soundDrivingLoop = this.traktorSoundManager.transform.FindChild("loop_driving").GetComponent<AudioSource>();
		this.soundNitroLoop = this.traktorSoundManager.transform.FindChild("loop_nitro").GetComponent<AudioSource>();
		this.soundCrash = this.traktorSoundManager.transform.FindChild("sound_crash").GetComponent<AudioSource>();
		this.soundButtonCollected = this.traktorSoundManager.transform.FindChild("sound_button_collected").GetComponent<AudioSource>();
		
		// The loops start muted here; RestartGameInCoroutine mutes them again before a level
		// restart.
		this.soundDrivingLoop.volume = 0f;
		this.soundNitroLoop.volume = 0f;
		
		// Only main_traktor owns the frame-counter label, and it is always forced to be
		// player-controlled.
		if(this.gameObject.name == "main_traktor"){
			this.labelFrameCounter = transform.parent.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_bottom_left/label_frame_counter_32").GetComponent<UILabel>();
			GOActivator.SetActiveRecursively(this.labelFrameCounter.gameObject, this.showFrameCounter);
			
			this.isEnemy = false;
		}
		
		// This effect is shown while the tractor is inside a nitro_gasbar trigger and hidden when
		// it leaves.
		this.nitroCollectedEffect = this.transform.FindChild("nitro_collected_effect").gameObject;
		
		GOActivator.SetActiveRecursively(this.nitroCollectedEffect, false);
		// The whole model container is switched on, then every child except the chosen model is
		// switched off.
		GOActivator.SetActiveRecursively(models.gameObject, true);
		
		for(int i = 0;i<models.transform.childCount;++i){
			if(models.GetChild(i).gameObject.name != traktorModel.gameObject.name){
				GOActivator.SetActiveRecursively(models.GetChild(i).gameObject, false);
			}
		}
		
		this.SetTraktorLights(selectedModelBrand);
		
		// Non-player tractors switch off their first-person camera. main_traktor links the follow
		// camera, which also applies the static currentCam choice.
		if(this.gameObject.name != "main_traktor"){
			this.transform.FindChild("camera_first_person").gameObject.SetActive(false);
		}
		else{
			WoWCamera cam = transform.parent.FindChild("cameras").FindChild("camera_follow").GetComponent<WoWCamera>();
			this.SetReferenceToWoWCamera(cam);
		}
	}
	
	/// <summary>
	/// Within traktor_lights, only the group named like the model stays active, with its brake
	/// lights off and its headlights on only on the night stage. general_lights is active only on
	/// the night stage, showing the child that matches lightType.
	/// </summary>
	void SetTraktorLights(SectionPreloader.TraktorBrand selectedModelBrand){
		
		GameObject allLights = this.transform.FindChild("traktor_lights").gameObject;
		
		if(allLights != null){
			
			string lightName = "traktor_"+selectedModelBrand.ToString().ToLower();
			
			for(int i = 0;i<allLights.transform.childCount;++i){
				allLights.transform.GetChild(i).gameObject.SetActive(false);
				
				if(allLights.transform.GetChild(i).gameObject.name == lightName){
					this.brakingLights = allLights.transform.GetChild(i).FindChild("brake").gameObject;
					this.brakingLights.SetActive(false);
					allLights.transform.GetChild(i).gameObject.SetActive(true);
					
					if(LevelManager.SelectedStageNr == nightlevelStage){
						allLights.transform.GetChild(i).FindChild("headlights").gameObject.SetActive(true);
					}
					else{
						allLights.transform.GetChild(i).FindChild("headlights").gameObject.SetActive(false);
					}
				}
			}
			
			GameObject generalLights = allLights.transform.FindChild("general_lights").gameObject;
			
			if(generalLights != null){
				generalLights.SetActive(false);
				Debug.Log("TEST LIGHTS: "+ LevelManager.SelectedStageNr +" "+nightlevelStage);
				if(LevelManager.SelectedStageNr == nightlevelStage){
					
					generalLights.SetActive(true);
					
					for(int i = 0;i<generalLights.transform.childCount;++i){
						
						if(generalLights.transform.GetChild(i).gameObject.name == lightType.ToString().ToLower()){
							generalLights.transform.GetChild(i).gameObject.SetActive(true);
						}
						else{
							generalLights.transform.GetChild(i).gameObject.SetActive(false);
						}
					}
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so every enum value can come back,
	/// including the first one. Callers that must avoid a value loop and draw again.
	/// </summary>
	private T GetRandomEnum<T>(){
        System.Array values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }
	
	/// <summary>
	/// Finds the wheel and front-mudguard transforms of a model by fixed child paths and links each
	/// one to its WheelCollider. The front wheels sit one level deeper, under fw_l and fw_r.
	/// </summary>
	private void AddRotationScriptsToWheels(GameObject actualTraktorModel){
		Transform flWheel = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/fw_l/w_l");
		Transform frWheel = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/fw_r/w_r");
		Transform blWheel = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/bw_l");
		Transform brWheel = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/bw_r");
		
		Transform flMudguard = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/fw_l/w_l_schutz");
		Transform frMudguard = actualTraktorModel.transform.FindChild("traktor_modell/all_wheels/fw_r/w_r_schutz");
		
		if(flWheel.gameObject.GetComponent<WheelCollider>() == null){
			flWheel.gameObject.AddComponent<WheelRotation>();
		}
		if(frWheel.gameObject.GetComponent<WheelCollider>() == null){
			frWheel.gameObject.AddComponent<WheelRotation>();
		}
		if(blWheel.gameObject.GetComponent<WheelCollider>() == null){
			blWheel.gameObject.AddComponent<WheelRotation>();
		}
		if(brWheel.gameObject.GetComponent<WheelCollider>() == null){
			brWheel.gameObject.AddComponent<WheelRotation>();
		}
		
		if(flMudguard.gameObject.GetComponent<MudguardRotation>() == null){
			flMudguard.gameObject.AddComponent<MudguardRotation>();
		}
		if(frMudguard.gameObject.GetComponent<MudguardRotation>() == null){
			frMudguard.gameObject.AddComponent<MudguardRotation>();
		}
		
		flWheel.GetComponent<WheelRotation>().CorrespondingCollider = flWheelCollider;
		frWheel.GetComponent<WheelRotation>().CorrespondingCollider = frWheelCollider;
		blWheel.GetComponent<WheelRotation>().CorrespondingCollider = blWheelCollider;
		brWheel.GetComponent<WheelRotation>().CorrespondingCollider = brWheelCollider;
		
		flMudguard.GetComponent<MudguardRotation>().CorrespondingCollider = flWheelCollider;
		frMudguard.GetComponent<MudguardRotation>().CorrespondingCollider = frWheelCollider;
		
	}
	
	void Update(){
		 if (Input.GetKeyDown(KeyCode.C))
            this.ChangeCam();
		
		// Wrong-way check for the player, used only while a next waypoint is known.
		if(!this.isEnemy && this.nextWaypointOfMainTraktor != null){
			
			if(this.thisTransform == null){
				this.thisTransform = this.transform;
			}
			
			// Compares absolute yaw differences: 10 against 190 gives 180, which lies between 130
			// and 230 and shows the sign. 350 against 10 gives 340, which does not.
			float angleDif = this.thisTransform.eulerAngles.y - this.nextWaypointOfMainTraktor.eulerAngles.y;
			
			if(angleDif < 0){
				angleDif = angleDif * -1f;
			}
			
			if(!StartSequence.sequenceRunning){
				if(angleDif > 130f && angleDif < 230f){
					GOActivator.SetActiveRecursively(this.labelWrongWay.gameObject, true);
					
					this.labelWrongWay.transform.localScale = new Vector3(178f, 95f, 1f);
				}
				else{
					GOActivator.SetActiveRecursively(this.labelWrongWay.gameObject, false);
				}
			}
			else{
				// While the start sequence runs, the waypoint reference is dropped and the rank is
				// cleared. The indicator stays idle until SetNextWaypointOfMainTraktor is called
				// again.
				this.nextWaypointOfMainTraktor = null;
				this.labelRank.text = string.Empty;
				this.mainTraktorRank = 0;
			}
		}
		
		this.framesCounted++;
        // If 58 frames have been counted when Time.time passes lastCounter plus one second, fps
        // becomes 58 and counting starts again.
        if (this.lastCounter < Time.time - 1f)
        {
            this.lastCounter = Time.time;
            this.fps = this.framesCounted;
            this.framesCounted = 0;
        }
		
		if(this.gameObject.name == "main_traktor"){
			
			// F toggles the FPS label on and off for main_traktor only.
			if(Input.GetKeyDown(KeyCode.F)){
				this.showFrameCounter = !this.showFrameCounter;
				if(this.showFrameCounter)
					GOActivator.SetActiveRecursively(this.labelFrameCounter.gameObject, true);
				else
					GOActivator.SetActiveRecursively(this.labelFrameCounter.gameObject, false);
			}
			
			
			if(this.showFrameCounter && this.labelFrameCounter != null){
				this.labelFrameCounter.text = "FPS: "+this.fps;
                this.labelFrameCounter.transform.GetComponent<UILabel>().color = Color.white;
			}
		}
		
		if(labelRound != null && this.gameObject.name == "main_traktor"){
			
			if(this.isBonuslevel){
				this.labelRound.text = string.Empty + this.PointsCollected;
			}
			else{
				// Outside the bonus level the round label reads, for example, "2 / 3" for lap 2 of
				// 3.
				this.labelRound.text = string.Empty +this.currentLap+ " / " +this.totalLaps;
			}
		}
		
		if(labelRank != null){
		
			// The rank label is left empty on the bonus level, before any rank is known (0), and
			// during the start sequence.
			if(this.isBonuslevel || this.mainTraktorRank == 0 || StartSequence.sequenceRunning){
				this.labelRank.text = string.Empty;
			}
			else{
				this.labelRank.text = string.Empty + this.mainTraktorRank.ToString();
			}
		}
		
		// Swaps the turbo button sprite between "button_nitro" and "button_nitro_off" depending on
		// whether any nitro is left.
		if(this.speedAccelerator != null && this.speedAccelerator.GetTurboButton() != null && this.speedAccelerator.GetTurboButton().spriteName == "button_nitro" && this.currentNitro <= 0f){
			this.speedAccelerator.GetTurboButton().spriteName = "button_nitro_off";
		}
		else if(this.speedAccelerator != null && this.speedAccelerator.GetTurboButton() != null && this.speedAccelerator.GetTurboButton().spriteName == "button_nitro_off" && this.currentNitro > 0f){
			this.speedAccelerator.GetTurboButton().spriteName = "button_nitro";
		}
		
		if(!this.isEnemy && LevelManager.SelectedStageNr >= 2){
			// ResetTraktorToLastCheckpoint has its own cooldown, so calling it every frame here
			// starts at most one reset every resetPressTimeOffset seconds.
			if(this.transform.localPosition.y < this.waterDepthAllowed){
			
				Debug.Log("RESET TRAKTOR!!!");
				this.ResetTraktorToLastCheckpoint();
			}
		}
	}
	
	/// <summary>
	/// Looks up main_traktor on first use. FixedUpdate needs mainTraktor to be set before it can
	/// apply the distance handicap; until then enemies use the normal tier.
	/// </summary>
	public void SetMainTraktorRank(int rank){
		
		if(StartSequence.sequenceRunning){
			this.mainTraktorRank = 0;
		}
		
		if(this.mainTraktor == null){
			this.mainTraktor = GameObject.Find("main_traktor").transform;
		}
		
		this.mainTraktorRank = rank;
	}
	
	/// <summary>
	/// This tractor's own race position, compared with mainTraktorRank in the handicap logic.
	/// </summary>
	public void SetAllTraktorRanks(int rank){
		this.rank = rank;
	}
	
	public int GetTraktorRank(){
		return this.rank;
	}
	
	public int GetMainTraktorRank(){
		return this.mainTraktorRank;
	}
	
	/// <summary>
	/// Each physics step: derive the steer limit from velocity, read player or AI input, apply
	/// nitro, then set the wheel steer, motor and brake torques and the sound pitch.
	/// </summary>
	public void FixedUpdate() {
		// The average absolute velocity component divided by 1.4 is subtracted from maxSteerAngle.
		// With a velocity of (10,0,20): 30/3 = 10, 10/1.4 ≈ 7.14, and 21 − 7.14 = 13.86 degrees.
		// The result is never allowed below minSteerAngle.
		this.steerAngle = this.maxSteerAngle - ((Mathf.Abs (this.rigidbody.velocity.x) + Mathf.Abs (this.rigidbody.velocity.y) + Mathf.Abs(this.rigidbody.velocity.z)) / 3F) / 1.4F;
		
		if(this.minSteerAngle > this.steerAngle)
			this.steerAngle = this.minSteerAngle;
		
		// During the start sequence only the steer limit is updated; no torque is written.
		if(StartSequence.sequenceRunning)
			return;
		
		float accellerationInputValue = 0F;
		float steerInputValue = 0F;
	
		bool isNitroPressed = false;
		if(this.speedAccelerator != null){
			accellerationInputValue = this.speedAccelerator.GetAcceleratorSpeed();	
			isNitroPressed = this.speedAccelerator.NitroPressed;
		}
		
		// For the player, the on-screen accelerator is read first, and the Vertical axis is used
		// only when it reports 0. Nitro comes from the on-screen button or the space key.
		if(!this.IsEnemy){
			if(accellerationInputValue == 0f)
				accellerationInputValue = Input.GetAxis("Vertical");
			
			steerInputValue = Input.GetAxis("Horizontal");
			
			isNitroPressed = this.speedAccelerator.NitroPressed;
			if(!isNitroPressed)
				isNitroPressed = Input.GetKey("space");
			
			// Stored for the NitroButtonPressed getter, which also requires remaining nitro.
			this.NitroButtonPressed = isNitroPressed;
			
			if (Input.GetKey (KeyCode.R))
            {
				Debug.Log("PRESSED R!");
            	this.ResetTraktorToLastCheckpoint();
            }
		}
		else{
			
			// The AI component is looked up on first use and cached.
			if(this.computerDrivingAI == null){
				this.computerDrivingAI = this.gameObject.GetComponent<ComputerDrivingAI>();
							
			}
			
			// Each step the AI navigates and may trigger a reset, then supplies the speed, steer
			// and nitro input.
			if(this.computerDrivingAI != null){
				this.computerDrivingAI.NavigateTowardsWaypoint();
				this.computerDrivingAI.CheckIfResettingIsNecessary();
				
				accellerationInputValue = this.computerDrivingAI.GetAISpeed();
	        	steerInputValue = this.computerDrivingAI.GetAISteer();
				
				if(this.thisTransform == null){
					this.thisTransform = this.transform;
				}
				
				// Example with distance 40 and handicap distance 80 (ratio 0.5): an enemy with a
				// greater rank number gets 100 + (200−100)·0.5 = 150 speed and 26 + (50−26)·0.5 =
				// 38 torque. Otherwise it gets 100 − 30·0.5 = 85 and 26 − 8·0.5 = 22.
				if(this.mainTraktor != null){
					float distToMain = Vector3.Distance(this.thisTransform.position, this.mainTraktor.position);
					
					if(distToMain < maxHandicapDistance){
						if(this.rank > this.mainTraktorRank){
							isNitroPressed = this.computerDrivingAI.GetAINitroPressed();
							this.maxSpeedPlayer = this.enemyNormalMaxSpeed + ((this.enemyFastestMaxSpeed - this.enemyNormalMaxSpeed)*(distToMain/maxHandicapDistance));
							this.maxTorquePlayer = this.enemyNormalMaxTorque + ((this.enemyFastestMaxTorque - this.enemyNormalMaxTorque)*(distToMain/maxHandicapDistance));
						}
						else{
							isNitroPressed = false;
							this.maxSpeedPlayer = this.enemyNormalMaxSpeed - ((this.enemyNormalMaxSpeed - this.enemySlowMaxSpeed)*(distToMain/maxHandicapDistance));
							this.maxTorquePlayer = this.enemyNormalMaxTorque - ((this.enemyNormalMaxTorque - this.enemySlowMaxTorque)*(distToMain/maxHandicapDistance));
						}
					}
					else{
						if(this.rank > this.mainTraktorRank){
							isNitroPressed = this.computerDrivingAI.GetAINitroPressed();
							this.maxSpeedPlayer = this.enemyFastestMaxSpeed;
							this.maxTorquePlayer = this.enemyFastestMaxTorque;
						}
						else{
							isNitroPressed = false;
							this.maxSpeedPlayer = this.enemySlowMaxSpeed;
							this.maxTorquePlayer = this.enemySlowMaxTorque;
						}
					}
				}
				else{
					isNitroPressed = this.computerDrivingAI.GetAINitroPressed();
					this.maxSpeedPlayer = this.enemyNormalMaxSpeed;
					this.maxTorquePlayer = this.enemyNormalMaxTorque;
				}
			}
            if (this.computerDrivingAI == null)
				Debug.Log("YES COMPUTERDRIVING AI IS NULL!! " + this.gameObject.name);
        }
        
		// Locals that nitro may raise. The first torque check below compares against the field
		// this.maxSpeedPlayer, while the later speed window and the final over-speed brake use
		// these locals.
		float maxSteerAngle = this.steerAngle;
		float maxTorquePlayer = this.maxTorquePlayer;
		float maxSpeedPlayer = this.maxSpeedPlayer;
			
		// Emission is switched off every step; single particles are then emitted with Emit only
		// while the conditions below hold.
		if(this.nitroLeft != null && this.nitroRight != null){
			this.nitroLeft.enableEmission = false;
			this.nitroRight.enableEmission = false;
		}
		
		// An enemy emits a nitro particle when it is faster than the player's current limit and
		// still has nitro.
		if(this.isEnemy && this.GetSpeed() > GameObject.Find("main_traktor").GetComponent<Driving>().maxSpeedPlayer && this.currentNitro > 0f){
			this.nitroLeft.Emit(1);
		}
		
		// Example: at the default consumption of 0.000001 per step, a full tank of 1 lasts one
		// million nitro steps.
		if(isNitroPressed && this.currentNitro > 0f){
			this.currentNitro -= this.nitroConsumption;
			
			if(this.nitroRight != null && this.nitroLeft != null){
				this.nitroLeft.Emit(1);
			}
			
			maxTorquePlayer = this.maxTorqueNitro;
			maxSpeedPlayer = this.maxSpeedNitro;
		}
		
        float newAngle = 0F;
		
		// On Android and iOS the player steers by tilt: an acceleration.x of 0.2 becomes 0.6 of
		// the current steer limit.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			if(this.IsEnemy)
				newAngle = maxSteerAngle * steerInputValue;	
			else
				newAngle = maxSteerAngle * (Input.acceleration.x * 3f);
		}
		else{
			newAngle = maxSteerAngle * steerInputValue;	
		}
		
        // steerOffsetFromSensor is added to both front wheels on top of the input angle.
        this.flWheelCollider.steerAngle = newAngle + this.steerOffsetFromSensor;
        this.frWheelCollider.steerAngle = newAngle + this.steerOffsetFromSensor;
        // Wheel circumference × rpm × 60 / 1000. Example: radius 0.5 and rpm −100 give about
        // −18.85.
        this.currentSpeed = 2F * Mathf.PI * this.blWheelCollider.radius * this.blWheelCollider.rpm * 60f / 1000f;
		
		// Coasting: while moving with no input, every wheel gets coast-brake torque and no motor
		// torque.
		if(this.currentSpeed != 0F && accellerationInputValue == 0F){
			
			this.flWheelCollider.brakeTorque = this.slowerMovement * this.radiusDifferenceFrontWheel;
			this.frWheelCollider.brakeTorque = this.slowerMovement * this.radiusDifferenceFrontWheel;
			this.blWheelCollider.brakeTorque = this.slowerMovement;
			this.brWheelCollider.brakeTorque = this.slowerMovement;
			
			this.flWheelCollider.motorTorque = 0F;
            this.frWheelCollider.motorTorque = 0F;
            this.blWheelCollider.motorTorque = 0F;
            this.brWheelCollider.motorTorque = 0F;
			
		}
		else{
			this.flWheelCollider.brakeTorque = 0F;
			this.frWheelCollider.brakeTorque = 0F;
			this.blWheelCollider.brakeTorque = 0F;
			this.brWheelCollider.brakeTorque = 0F;
		}
        // Cuts motor torque when moving in the throttle direction faster than the field limit with
        // throttle held, unless nitro is both pressed and available.
        if ((-this.currentSpeed > this.maxSpeedPlayer && -this.currentSpeed > 0F && accellerationInputValue > 0F) && (!isNitroPressed || this.currentNitro <= 0f)) {
            this.flWheelCollider.motorTorque = 0F;
            this.frWheelCollider.motorTorque = 0F;
            this.blWheelCollider.motorTorque = 0F;
            this.brWheelCollider.motorTorque = 0F;
        } else if ((accellerationInputValue > 0F && this.currentSpeed <= 0F) || (accellerationInputValue < 0F && this.currentSpeed >= 0F)) {
            if (this.currentSpeed < maxSpeedBack && this.currentSpeed > maxSpeedPlayer * -1F) {
                this.blWheelCollider.motorTorque = maxTorquePlayer * -accellerationInputValue;
                this.brWheelCollider.motorTorque = maxTorquePlayer * -accellerationInputValue;
                this.flWheelCollider.motorTorque = maxTorquePlayer * -accellerationInputValue * this.radiusDifferenceFrontWheel;
                this.frWheelCollider.motorTorque = maxTorquePlayer * -accellerationInputValue * this.radiusDifferenceFrontWheel;
            } else {
                this.blWheelCollider.motorTorque = 0F;
                this.brWheelCollider.motorTorque = 0F;
                this.flWheelCollider.motorTorque = 0F;
                this.frWheelCollider.motorTorque = 0F;
            }
        } else if (accellerationInputValue != 0F) {
            this.blWheelCollider.brakeTorque = this.maxBrakeTorque;
            this.brWheelCollider.brakeTorque = this.maxBrakeTorque;
            this.flWheelCollider.brakeTorque = this.maxBrakeTorque;
            this.frWheelCollider.brakeTorque = this.maxBrakeTorque;
        }
		
		this.gearSound();
		
		if(this.brakingLights != null){
			// Brake lights show only on the night stage while the input is negative.
			this.brakingLights.SetActive(accellerationInputValue<0f && LevelManager.SelectedStageNr == nightlevelStage);
		}
		
		// A safety brake beyond the limit plus 40: with a limit of 400, coast braking starts at a
		// speed of 440.
		if((-this.currentSpeed >= (maxSpeedPlayer + 40f))){
			this.flWheelCollider.brakeTorque = this.slowerMovement * this.radiusDifferenceFrontWheel;
			this.frWheelCollider.brakeTorque = this.slowerMovement * this.radiusDifferenceFrontWheel;
			this.blWheelCollider.brakeTorque = this.slowerMovement;
			this.brWheelCollider.brakeTorque = this.slowerMovement;
		}
	}
		
	/**
	 * Only let the button press as nitro right now if nitro is left enough.
	 */
	public bool NitroButtonPressed{
		get{
			if(this.nitroButtonPressed && this.GetNitro() > 0f){
				return true;
			}
			return false;
		}
		private set{
			this.nitroButtonPressed = value;
		}
	}
	
	private void gearSound(){
		if(this.traktorSoundManager != null){
			if(this.soundDrivingLoop != null){
				// Pitch rises with speed: 200 at a limit of 400 gives a pitch of 1.5.
				this.soundDrivingLoop.pitch = 1 + Mathf.Abs(this.currentSpeed) / this.maxSpeedPlayer;
			}
			
			if(this.soundNitroLoop != null){
				this.soundNitroLoop.pitch = 1 + Mathf.Abs(this.currentSpeed) / this.maxSpeedPlayer;
			}
		}
	}
	
	 private void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "nitro_gasbar"){
			this.nitroConsumptionEnteredTime = Time.time;
		}
	}
	
	public void SetNextWaypointOfMainTraktor(Transform waypoint){
		this.nextWaypointOfMainTraktor = waypoint;
	}
		
	/// <summary>
	/// Called when a waypoint is passed. The stored pose becomes the reset target, and the lap
	/// number feeds the round label.
	/// </summary>
	public void SetLastWaypointPosition(Vector3 position, Vector3 rotation, int currentLap){
		this.lastWaypointPosition = position;
		this.lastWaypointRotation = rotation;
		this.currentLap = currentLap;
	}
	
	/// <summary>
	/// Starts a reset: physics and colliders are switched off, the model shrinks to zero scale, and
	/// ReadyToMoveTraktor continues the reset once the tweens finish.
	/// </summary>
	public void ResetTraktorToLastCheckpoint(){
		
		if(StartSequence.sequenceRunning){
			return;
		}
		
		// Example: with a reset accepted at 10 s and a cooldown of 2, a call at 11 s is ignored
		// because 12 > 11.
		if(this.lastTimeResetPressed + this.resetPressTimeOffset > Time.time){
			return;
		}
		
		this.lastTimeResetPressed = Time.time;
		
		// The player with no waypoint yet restarts the whole level instead of moving.
		if(this.lastWaypointPosition == new Vector3(0,0,0) && this.gameObject.name == "main_traktor"){
			RestartGame();
			return;
		}
			if(this.lastWaypointPosition == new Vector3(0,0,0)){
				this.lastWaypointPosition = this.traktorStartPosition;
				this.lastWaypointRotation = this.traktorStartRotation;
			}
			
			Debug.Log("TEST LAST WAYPOINT CHECK: "+this.lastWaypointPosition+" "+this.gameObject.name+" "+(this.lastWaypointPosition == new Vector3(0,0,0))+" "+(this.gameObject.name == "main_traktor"));
			
			if(this.gameObject.name != "main_traktor")
				this.steerAngle = 0f;
			
			this.StopAndResetTraktorForces();
			
			// Gravity and all colliders stay off so the tween can move the body freely.
			this.gameObject.rigidbody.useGravity = false;
			this.gameObject.rigidbody.useConeFriction = false;
			
			foreach(BoxCollider bColl in this.boxColliders){
				bColl.enabled = false;
			}
			
			this.blWheelCollider.enabled = false;
			this.brWheelCollider.enabled = false;
			this.flWheelCollider.enabled = false;
			this.frWheelCollider.enabled = false;
			
			if(this.thisTransform == null){
				this.thisTransform = this.transform;
			}
			
			GameObject models = this.thisTransform.FindChild("traktor_models").gameObject;
			models.SetActive(true);
			
			if(models){
				
				this.transform.FindChild("traktor_lights").gameObject.SetActive(false);
				// Both tweens name ReadyToMoveTraktor as their completion callback; the move on
				// this object carries only a time.
				iTween.ScaleTo(models, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.2f,"delay", 0, "oncomplete","ReadyToMoveTraktor", "easeType", iTween.EaseType.linear));
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.2f,"oncomplete","ReadyToMoveTraktor", "easeType", iTween.EaseType.linear));
				
				Transform infoPad = this.thisTransform.FindChild("infopad");
				if(infoPad != null){
					GOActivator.SetActiveRecursively(infoPad.gameObject, false);
				}
			}
			
	}
	
	/// <summary>
	/// Moves the tractor 3 units above the stored waypoint and turns it to that waypoint's yaw,
	/// clearing x and z rotation, over resetTweenDuration seconds.
	/// </summary>
	private void ReadyToMoveTraktor(){
		this.transform.FindChild("traktor_lights").gameObject.SetActive(false);
		iTween.MoveTo(this.gameObject.transform.gameObject, iTween.Hash("x", this.lastWaypointPosition.x , "y", this.lastWaypointPosition.y + 3f, "z", this.lastWaypointPosition.z, "time", this.resetTweenDuration,"delay", 0, "oncomplete","ResetTweenerFinished", "easeType", iTween.EaseType.linear));
		iTween.RotateTo(this.gameObject.transform.gameObject, iTween.Hash("x", 0 , "y", this.lastWaypointRotation.y, "z", 0, "time", this.resetTweenDuration,"delay", 0, "easeType", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Turns physics back on, reapplies the centre of mass, and grows the model back to scale 1
	/// before TraktorReadyAfterResetting.
	/// </summary>
	private void ResetTweenerFinished(){
		
		foreach(BoxCollider bColl in this.boxColliders){
			bColl.enabled = true;
		}
		
		this.blWheelCollider.enabled = true;
		this.brWheelCollider.enabled = true;
		this.flWheelCollider.enabled = true;
		this.frWheelCollider.enabled = true;
		
		this.gameObject.rigidbody.useGravity = true;
		this.gameObject.rigidbody.useConeFriction = true;
		
		Vector3 com = new Vector3(0,0,-0.48f);
		
		this.rigidbody.centerOfMass = com;
		
		iTween.ScaleTo(this.thisTransform.FindChild("traktor_models").gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.3f, "oncomplete","TraktorReadyAfterResetting"));
		iTween.MoveBy(this.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 0.3f, "oncomplete","TraktorReadyAfterResetting"));
		
		if(this.nitroLeft != null && this.nitroRight != null){
			Debug.Log("EMIT PARTICLE22222!!!");
		}
		
		// The info pad is shown again only on non-player tractors.
		Transform infoPad = this.thisTransform.FindChild("infopad");
		if(infoPad != null && this.gameObject.name != "main_traktor"){
			GOActivator.SetActiveRecursively(infoPad.gameObject, true);
		}
	}
	
	/// <summary>
	/// Shows the lights again and has the AI call decreaseCurrentWaypoint.
	/// </summary>
	private void TraktorReadyAfterResetting(){
		this.transform.FindChild("traktor_lights").gameObject.SetActive(true);
		
		if(this.computerDrivingAI != null){
			this.computerDrivingAI.decreaseCurrentWaypoint();
		}
	}
	
	public float GetMaxSpeed(){
		return this.maxSpeedPlayer;
	}
	
	public float GetSpeed(){
		return -this.currentSpeed;
	}
	
	/// <summary>
	/// Measured against the nitro limit: a speed of 300 with maxSpeedNitro 600 gives 0.5.
	/// </summary>
	public float GetSpeedPercent(){
		return -this.currentSpeed / this.maxSpeedNitro;
	}
	
	public float GetNitro(){
		return this.currentNitro;
	}
	
	public void FillNitro(){
		// 1 is a full tank; refills in OnTriggerStay are capped at this value.
		this.currentNitro = 1f;
	}
	
	public void StopAndResetTraktorForces(){
		this.gameObject.rigidbody.velocity = Vector3.zero;
		this.gameObject.rigidbody.angularVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// Each call while inside nitro_gasbar adds 0.1, so an empty tank is full after 10 calls.
	/// </summary>
	private void OnTriggerStay(Collider collider){
		
		if(collider.gameObject.name == "nitro_gasbar"){
			
			if(this.nitroCollectedEffect != null && !this.nitroCollectedEffect.activeInHierarchy){
				GOActivator.SetActiveRecursively(this.nitroCollectedEffect, true);
			}
			
			this.nitroGasbarExited = false;
			this.currentNitro += 0.1f;
			
			if(this.currentNitro > 1f){
				this.currentNitro = 1f;
			}
		}
	}
	
	private void OnTriggerExit(Collider collider){

		if(collider.gameObject.name == "nitro_gasbar"){
			GOActivator.SetActiveRecursively(this.nitroCollectedEffect, false);
		}
	}
	
	public void RestartGame(){
		Debug.Log("RESTART GAME!!!");
		StartCoroutine(RestartGameInCoroutine());
	}
	
	/// <summary>
	/// Waits one frame, records the restart time in the shared static, mutes the loops and sets the
	/// sequence flags before LevelManager reactivates the level.
	/// </summary>
	private IEnumerator RestartGameInCoroutine(){
		
		yield return 0;
		lastTimeRestartPressed = Time.time;
		this.soundDrivingLoop.volume = 0f;
		this.soundNitroLoop.volume = 0f;
		ButtonController.buttonAction = false;
		StartSequence.sequenceRunning = true;
		EndSequence.endSequenceRunning = false;
		LevelManager.Instance.ActivateLevel(0, 0, true, true);
	}
	
	
	public void PlayCollisionSound(){
		if(this.soundCrash != null){
			this.soundCrash.Play();
		}
	}
	
	public void PlayButtonCollectedSound(){
		if(SoundsManager.playSounds){
			this.soundButtonCollected.Play();
		}
	}
	
	/// <summary>
	/// StopAllCoroutines stops every coroutine on this component, including a pending
	/// TurnOffSpecialLight, so the new duration replaces any old one.
	/// </summary>
	public void TurnOnLight(LightType lightType, int lightDuration){
		
		this.StopAllCoroutines();
		
		this.lightType = lightType;
		
		this.SetSpecialTraktorLight();
		
		this.lightCoroutine = StartCoroutine(this.TurnOffSpecialLight(lightDuration));
		Debug.Log("TURN ON LIGHT: "+lightType);
	}
	
	/// <summary>
	/// After lightDuration seconds the light goes back to Dimmed and the general lights are
	/// reselected.
	/// </summary>
	private IEnumerator TurnOffSpecialLight(int lightDuration){
		
		Debug.Log("START LIGHT DURATION: "+lightDuration);
		yield return new WaitForSeconds(lightDuration);
		
		this.lightType = LightType.Dimmed;
		
		this.SetSpecialTraktorLight();
		Debug.Log("TURN OFF LIGHT");
		this.lightCoroutine = null;
	}
	
	
	/// <summary>
	/// Uses the same general-lights selection as SetTraktorLights, based on the current lightType;
	/// on any other stage the whole group stays off.
	/// </summary>
	private void SetSpecialTraktorLight(){
		GameObject allLights = this.transform.FindChild("traktor_lights").gameObject;
		
		GameObject generalLights = allLights.transform.FindChild("general_lights").gameObject;
		
		if(generalLights != null){
			generalLights.SetActive(false);
			
			if(LevelManager.SelectedStageNr == nightlevelStage){
				
				generalLights.SetActive(true);
				
				for(int i = 0;i<generalLights.transform.childCount;++i){
					
					if(generalLights.transform.GetChild(i).gameObject.name == this.lightType.ToString().ToLower()){
						generalLights.transform.GetChild(i).gameObject.SetActive(true);
					}
					else{
						generalLights.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only main_traktor keeps the camera reference and applies the stored camera choice to it.
	/// </summary>
	private void SetReferenceToWoWCamera(WoWCamera cam){
		
		if(this.gameObject.name == "main_traktor"){
			this.wowCam = cam;
			
			this.SetCurrentCam();
			Debug.Log("DONE CAM!!!");
		}
	}
	
	/// <summary>
	/// Toggles between the follow camera and the first-person camera, and only does so once both
	/// are known. The first-person camera gets a near clip plane of 0.01. The static currentCam
	/// keeps the choice for later setups.
	/// </summary>
	public void ChangeCam(){
		
		if(this.firstPersonCam == null){
			this.firstPersonCam = this.transform.FindChild("camera_first_person").gameObject;
		}
		
		if(this.wowCam != null && this.firstPersonCam != null){
			if(currentCam == CameraType.WoWCamera)
			{
				
				this.wowCam.gameObject.SetActive(false);
				this.firstPersonCam.SetActive(true);
				this.firstPersonCam.GetComponent<Camera>().nearClipPlane = 0.01f;
				
				currentCam = CameraType.FirstPerson;
			}
			else{
				this.wowCam.gameObject.SetActive(true);
				this.firstPersonCam.SetActive(false);
				
				currentCam = CameraType.WoWCamera;
			}
			
			StartCoroutine(LightController.ChangeActiveCam());
		}
	}
	
	/// <summary>
	/// Applies the stored static choice without toggling it. This runs when setup links the follow
	/// camera.
	/// </summary>
	private void SetCurrentCam(){
		
		if(this.firstPersonCam == null){
			this.firstPersonCam = this.transform.FindChild("camera_first_person").gameObject;
		}
		
		Debug.Log("SET CUREENT CAM!");
		
		if(currentCam == CameraType.FirstPerson){
			this.wowCam.gameObject.SetActive(false);
			this.firstPersonCam.SetActive(true);
			this.firstPersonCam.GetComponent<Camera>().nearClipPlane = 0.01f;
		}
		else{
			this.wowCam.gameObject.SetActive(true);
			this.firstPersonCam.SetActive(false);
		}
	}
	
}
