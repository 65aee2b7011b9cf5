/*
 * Runs the level lifecycle: it loads, shows and starts a stage's level, and returns to the main
 * menu through a full-screen fade. ActivateLevel picks one of two routes. If the stage is not in
 * loadedStages, every cached stage is destroyed and LevelPreloadManager preloads the new one. If
 * it is cached, the screen fades in, and the fade's finish callback either resumes or reloads
 * before ContinueStartingLevel brings the level up. Control moves between steps through coroutines
 * and the tween callbacks named in callWhenFinished, so the order of these steps matters. The
 * selected stage and level are static and outlive any single instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	public LevelPreloadManager lvlPreloadManager;
	/// <summary>
	/// Level number whose stage content is currently registered. FinishFadings compares it with
	/// SelectedLevelNr to decide whether to reload; 0 means nothing is loaded.
	/// </summary>
	private int loadedLevel = 0;
	public GameObject mainMenuMain;
	public GameObject cameraMain;
	
	/// <summary>
	/// Maps a stage number to its instantiated root object. ContinueStartingLevel and StartMainMenu
	/// index it directly, so the selected stage must be present before either runs.
	/// </summary>
	private Dictionary<int, GameObject> loadedStages = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// Created lazily on first use by LevelOutFadings, StartFadingsScene or StartFadings, and then
	/// shared by all of them. Its callWhenFinished is overwritten each time, so only the last
	/// assigned callback fires.
	/// </summary>
	private TweenAlpha tweenLoadingScreenFade;
	private TweenPosition tweenLoadingScreenSprite;
	public List<GameObject> loadingScreenObjects = new List<GameObject>();
	public GameObject loadingScreenFade;
	public GameObject loadingScreenSprite;
	private float fadeDuration = 0.4f;
	
	private List<Driving> drivingScripts;
	private string currentSceneName = "main_menu";
	
	public SectionMainmenu mainMenu;
	public PhysicMaterial physicMaterialCar;
	
	/// <summary>
	/// Static, so the selection persists across scenes and across ActivateLevel calls that pass 0.
	/// </summary>
	private static int selectedLevelNr = 1;
	private static int selectedStageNr = 3;
	/// <summary>
	/// When true, only the alpha fade plays and the sprite slide from y -450 is skipped.
	/// </summary>
	private bool fastFading = false;
	
	public static int SelectedLevelNr {
		get {
			return selectedLevelNr; 
		}
	}
	
	public static int SelectedStageNr {
		get {
			return selectedStageNr; 
		}
	}
	
	private static LevelManager instance;
	/// <summary>
	/// Lazily resolves the component on the scene object named "level_manager" and caches it in the
	/// static field.
	/// </summary>
	public static LevelManager Instance {
  		get {
      		if (instance == null) {
          		instance = GameObject.Find("level_manager").GetComponent<LevelManager>();
      		}
     		return instance;
   		}
	}
	
	/// <summary>
	/// A stageNr or levelNr of 0 keeps the previous static selection. For example, ActivateLevel(0,
	/// 2) keeps stage 3 and selects level 2. The levelNr == 1 test reads the raw parameter, so a 0
	/// that resolves to level 1 does not count as level 1.
	/// </summary>
	public void ActivateLevel(int stageNr = 0, int levelNr = 0, bool fastFading = false,  bool isRestarting = false) {
		
		selectedStageNr = (stageNr == 0) ? selectedStageNr : stageNr;
		selectedLevelNr = (levelNr == 0) ? selectedLevelNr : levelNr;
		this.fastFading = fastFading;
		
		if (!loadedStages.ContainsKey(selectedStageNr)) {
			
			// The stage is not cached, so all stages are dropped and loaded anew.
			StartCoroutine(DestroyOldAndStartLoadingNew());
			
		} else {
			
			// LEVEL 1 --> just wait until assetbundle is loaded before starting fading!
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || (levelNr == 1 || isRestarting || (Application.isEditor && LevelPreloadManager.simulateWebPlayerLoading))) {
				// Fade with FinishFadings as the callback; it resumes or reloads depending on
				// loadedLevel.
				StartCoroutine(StartLevel());
			} else {
				// Fade with FinishFadingsSceneNextLevel as the callback, which always destroys and
				// reloads the stage before starting.
				StartCoroutine(StartLevel( true));
			}
		}
	}
	
	
	private IEnumerator DestroyOldAndStartLoadingNew () {
		
		// Destroy does not change the dictionary, so iterating its keys here is fine. The keys are
		// cleared only after the loop.
		foreach(int stNr in loadedStages.Keys) {
			// Wait a moment before erasing the old level, to make title switch smoother...
			yield return new WaitForEndOfFrame();
			
			Destroy(loadedStages[stNr]);
			
			yield return new WaitForEndOfFrame();
			
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		}
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// The cache is reset, audio is muted and the GUI is hidden before preloading. Audio comes
		// back when ContinueStartingLevel finishes.
		loadedLevel = 0;
		loadedStages.Clear();
		AudioListener.volume = 0;
		GuiManager.Instance.gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// Activate object loading assetbundle and preload the new stage
		GOActivator.SetActiveRecursively(lvlPreloadManager.gameObject, true);
		// Web player, or the editor simulating it: preload only level 1 and show no fade.
		// Otherwise, fade in first, hide the preloader's bottom anchor and preload the selected
		// level.
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || (Application.isEditor && LevelPreloadManager.simulateWebPlayerLoading)) {
			lvlPreloadManager.StartCoroutine(lvlPreloadManager.PreloadStage(selectedStageNr, 1, true));
		} else {
			// Passes no argument, so the fade has no finish callback; the screen stays covered
			// while preloading runs.
			StartFadingsScene();			
			lvlPreloadManager.transform.FindChild("anchor_bottom").gameObject.SetActive(false);			
			lvlPreloadManager.StartCoroutine(lvlPreloadManager.PreloadStage(selectedStageNr, selectedLevelNr, true));
		}
	}
	
	/// <summary>
	/// Same teardown as DestroyOldAndStartLoadingNew, but without the extra frame waits or fade. It
	/// waits for PreloadStage (last argument false) to complete, so the caller can continue right
	/// after.
	/// </summary>
	private IEnumerator DestroyOldAndLoadNew () {
		
		foreach(int stNr in loadedStages.Keys) {
			// Wait a moment before erasing the old level, to make title switch smoother...
			yield return new WaitForEndOfFrame();
			
			Destroy(loadedStages[stNr]);
			
			yield return new WaitForEndOfFrame();
			
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		}
		
		loadedLevel = 0;
		loadedStages.Clear();
		AudioListener.volume = 0;
		GuiManager.Instance.gameObject.SetActive(false);
		
		// Activate object loading assetbundle and preload the new stage
		GOActivator.SetActiveRecursively(lvlPreloadManager.gameObject, true);
		yield return lvlPreloadManager.StartCoroutine(lvlPreloadManager.PreloadStage(selectedStageNr, selectedLevelNr, false));
		yield return null;
	}
	
	public void DeactivateCurrentRunningLevel() {
		// Fades to opaque; FinishLevelOutFadings then switches back to the menu.
		LevelOutFadings();
	}
	
	private void StartMainMenu() {
		
		// Throws KeyNotFoundException if the selected stage is not cached.
		GOActivator.SetActiveRecursively(loadedStages[LevelManager.SelectedStageNr], false);
		
        mainMenuMain.transform.FindChild("root/camera/anchor/level_selection").gameObject.SetActive(true);
        mainMenuMain.transform.FindChild("root/camera/anchor/panel_main").gameObject.SetActive(true);
		mainMenuMain.transform.FindChild("gui_manager").gameObject.SetActive(true);
       	mainMenuMain.transform.FindChild("light").gameObject.SetActive(true);
        mainMenuMain.transform.FindChild("terrains").gameObject.SetActive(true);
        mainMenuMain.transform.FindChild("traktor_selection").gameObject.SetActive(true);
        mainMenuMain.transform.FindChild("way_menu").gameObject.SetActive(true);

		mainMenuMain.SetActive(true);
        
        GOActivator.SetActiveRecursively(mainMenuMain.transform.FindChild("root/camera/anchor/panel_options").gameObject, false);
			
		// Traktors sitting exactly at local origin are deactivated; the others keep their state.
		Transform traktors = mainMenuMain.transform.FindChild("traktor_selection/traktors");
		for (int i = 0; i < traktors.childCount; i++) {
			if (traktors.GetChild(i).localPosition == Vector3.zero) {
				GOActivator.SetActiveRecursively(traktors.GetChild(i).gameObject, false);
			} 
		}
		
		GuiManager.Instance.StartGuiManager();
		GuiManager.Instance.RemoveLoadingScreen();
		
		// restore default render settings from beginning (activated special render settings in while loaded stages so far)
		if (RenderSettingsManager.defaultRenderSettingsSet) {
			RenderSettingsManager.ResetDefaultRenderSettings();
		}
	}
	
	private void LevelOutFadings() {
		
		if (tweenLoadingScreenFade == null) {			
			tweenLoadingScreenSprite = loadingScreenSprite.AddComponent<TweenPosition>();			
			tweenLoadingScreenFade = loadingScreenFade.AddComponent<TweenAlpha>();			
		} 
		
		tweenLoadingScreenFade.from = 0;
		tweenLoadingScreenFade.to = 1;
		
		tweenLoadingScreenFade.eventReceiver = this.gameObject;
		tweenLoadingScreenFade.callWhenFinished = "FinishLevelOutFadings";
		tweenLoadingScreenFade.duration = fadeDuration;
		tweenLoadingScreenFade.Play(true);

		mainMenuMain.SetActive(true);
		
		// Moves the first active object named "camera" to a fixed menu viewpoint.
		GameObject.Find("camera").transform.localPosition = new Vector3(79.29f, 136.39f, 188.85f);
	}
	
	private void FinishLevelOutFadings() {
		
		// The callback is cleared first, so that the reverse play finishing does not call this
		// method again.
		tweenLoadingScreenFade.eventReceiver = null;
		tweenLoadingScreenFade.callWhenFinished = string.Empty;
		tweenLoadingScreenFade.Play(false);
		
		StartMainMenu();
	
	}
	
	/// <summary>
	/// Registers a preloaded stage root under SelectedStageNr. A duplicate replaces the entry and
	/// logs an error, and leaves loadedLevel unchanged. Asset-bundle objects are instantiated;
	/// scene objects are kept but given the "(Clone)" suffix. Either way the root ends up as
	/// "stage_N(Clone)", which the fallback path in SetSpecialLevelRenderSettings relies on.
	/// </summary>
	public void ContinueStartingLvl(GameObject go, bool loadedFromAssetBundle, bool startAfterwards = true) {
		
		if (loadedStages.ContainsKey(SelectedStageNr)) {
			loadedStages[SelectedStageNr] = go;
			Debug.LogError("Error loadedStage that already exists!");
		} else if (loadedFromAssetBundle) {
			go = Instantiate(go) as GameObject;
			loadedStages.Add(SelectedStageNr, go);
			loadedLevel = LevelManager.SelectedLevelNr;
		} else {
			go.name += "(Clone)";
			loadedStages.Add(SelectedStageNr, go);
			loadedLevel = LevelManager.SelectedLevelNr;
		}
		
		if (startAfterwards) {
			StartCoroutine(StartLevel());
		}
	}
	
	/// <summary>
	/// Shows the menu, frees unused memory, then starts the fade one frame later. The fade's
	/// callback, not this coroutine, continues the flow.
	/// </summary>
	private IEnumerator StartLevel(bool isLoadingNextLevel = false) {
		
		mainMenuMain.SetActive(true);
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
		// Start first intro-level fadings, then continue with start of actual level
		yield return new WaitForEndOfFrame(); // Fix flashing transition!?!
		
		StartFadings(isLoadingNextLevel);
		yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();				
		Debug.Log("START LOADING FADE!");
	}
	
	/// <summary>
	/// Fade-in used while preloading a new stage. Unless isLoadingNextLevel is true it sets no
	/// finish callback. It also does not hide the preloader panel, unlike StartFadings.
	/// </summary>
	private void StartFadingsScene(bool isLoadingNextLevel = false) {
		mainMenuMain.SetActive(true);
		
		if (tweenLoadingScreenFade == null) {			
			tweenLoadingScreenSprite = loadingScreenSprite.AddComponent<TweenPosition>();			
			tweenLoadingScreenFade = loadingScreenFade.AddComponent<TweenAlpha>();			
		} 
		
		tweenLoadingScreenFade.from = 0;
		tweenLoadingScreenFade.to = 1;
		
		tweenLoadingScreenFade.eventReceiver = this.gameObject;
		if (!isLoadingNextLevel) {			
			tweenLoadingScreenFade.callWhenFinished = string.Empty;
		} else {
			tweenLoadingScreenFade.callWhenFinished = "FinishFadingsSceneNextLevel";			
		}
		
		// The loading sprite slides up from 450 units below to the centre in fadeDuration, which
		// is 0.4 s.
		tweenLoadingScreenSprite.from = new Vector3(0, -450, 0);
		tweenLoadingScreenSprite.to = new Vector3(0, 0, 0);
		tweenLoadingScreenSprite.eventReceiver = this.gameObject;
		tweenLoadingScreenSprite.duration = fadeDuration;
		tweenLoadingScreenFade.duration = fadeDuration;
		tweenLoadingScreenFade.Play(true);
		if (!fastFading) {
			tweenLoadingScreenSprite.Play(true);
		}
		
		Debug.Log("CHECK 0");
	}
	
	/// <summary>
	/// Fade-in for a stage that is already cached. It hides the preloader panel and sets the
	/// callback to FinishFadings or FinishFadingsSceneNextLevel.
	/// </summary>
	private void StartFadings(bool isLoadingNextLevel = false) {
        mainMenuMain.transform.FindChild("root/camera/anchor/panel_preloader").gameObject.SetActive(false);
		
		if (tweenLoadingScreenFade == null) {			
			tweenLoadingScreenSprite = loadingScreenSprite.AddComponent<TweenPosition>();			
			tweenLoadingScreenFade = loadingScreenFade.AddComponent<TweenAlpha>();			
		} 
		
		tweenLoadingScreenFade.from = 0;
		tweenLoadingScreenFade.to = 1;
		
		tweenLoadingScreenFade.eventReceiver = this.gameObject;
		if (!isLoadingNextLevel) {			
			tweenLoadingScreenFade.callWhenFinished = "FinishFadings";
		} else {
			tweenLoadingScreenFade.callWhenFinished = "FinishFadingsSceneNextLevel";			
		}
		
		tweenLoadingScreenSprite.from = new Vector3(0, -450, 0);
		tweenLoadingScreenSprite.to = new Vector3(0, 0, 0);
		tweenLoadingScreenSprite.eventReceiver = this.gameObject;
		// The sprite tween shares the event receiver but must not trigger a second continuation,
		// so its callback is cleared.
		tweenLoadingScreenSprite.callWhenFinished = string.Empty;
		tweenLoadingScreenSprite.duration = fadeDuration;
		tweenLoadingScreenFade.duration = fadeDuration;
		tweenLoadingScreenFade.Play(true);
		if (!fastFading) {
			tweenLoadingScreenSprite.Play(true);
		}
		
		Debug.Log("CHECK 0");
	}
	
	public void FinishFadingsSceneNextLevel() {	
		StartCoroutine(StartNextLevelFromScene());	
	}
	
	/// <summary>
	/// Reload path: waits for teardown and preload, hides the preloader, then brings up the level.
	/// </summary>
	public IEnumerator StartNextLevelFromScene() {
		yield return StartCoroutine(DestroyOldAndLoadNew());
		GOActivator.SetActiveRecursively(lvlPreloadManager.gameObject, false);
		StartCoroutine(ContinueStartingLevel());
	}
	
	public void FinishFadings() {
		
		// Fading finished (incl. loading bar) --> Show scene and finish menu intro!
		// WEB PLAYER ONLY: Activate startlevel!
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || (Application.isEditor && LevelPreloadManager.simulateWebPlayerLoading)) {
			StartCoroutine(ContinueStartingLevel());
		} else {
			// The cached stage holds another level's content; for example, loadedLevel 2 with
			// level 3 selected forces a reload.
			if (loadedLevel != LevelManager.SelectedLevelNr) {
				StartCoroutine(StartNextLevelFromScene());
			} else {
				StartCoroutine(ContinueStartingLevel());
			}
		}
	}
	
	private void FinishLevelLoadingTweeners() {
		mainMenuMain.SetActive(false);
		StartCoroutine(ReadyToPlayLevel());	
	}
	
	/// <summary>
	/// Builds the selected level behind the opaque fade. It saves render defaults once, hides the
	/// menu, and activates only the chosen level's subtree. It then initialises its scripts in
	/// stages a few frames apart and fades out. The fade-out callback leads to ReadyToPlayLevel.
	/// </summary>
	private IEnumerator ContinueStartingLevel() {
		
		// save default render settings when starting very first time
		if (!RenderSettingsManager.defaultRenderSettingsSet) {
			RenderSettingsManager.SaveDefaultRenderSettings();
		}
		
		SetSpecialLevelRenderSettings();
		
		yield return new WaitForEndOfFrame(); // Fix flashing transition!?!
		yield return new WaitForEndOfFrame(); // Fix flashing transition!?!		
		yield return new WaitForFixedUpdate(); // Fix flashing transition!?!
		
		// Deactivate menu
		mainMenuMain.transform.FindChild("root/camera/anchor/level_selection").gameObject.SetActive(false);
        mainMenuMain.transform.FindChild("root/camera/anchor/panel_main").gameObject.SetActive(false);
		mainMenuMain.transform.FindChild("gui_manager").gameObject.SetActive(false);
      	mainMenuMain.transform.FindChild("light").gameObject.SetActive(false);
        mainMenuMain.transform.FindChild("terrains").gameObject.SetActive(false);
        mainMenuMain.transform.FindChild("traktor_selection").gameObject.SetActive(false);
        mainMenuMain.transform.FindChild("way_menu").gameObject.SetActive(false);
        
        yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();
		
		

		// The child must be named "level_" plus the level number, for example "level_2".
		Transform level = loadedStages[SelectedStageNr].transform.FindChild("level_" + SelectedLevelNr);
		
		// The whole stage is deactivated and only its root is reactivated, so sibling levels stay
		// inactive. The selected level is then activated recursively.
		GOActivator.SetActiveRecursively(loadedStages[SelectedStageNr], false);
		loadedStages[SelectedStageNr].SetActive(true);
		
		GOActivator.SetActiveRecursively(level.gameObject, true);
		// Close VICTORY ANIMATION VIEW!
		level.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center/end_sequence").gameObject.SetActive(false);
		
		if (!RenderSettingsManager.defaultRenderSettingsSet) {
			RenderSettingsManager.SaveDefaultRenderSettings();
		}
		// Called again because GameObject.Find only finds active objects, and the level's
		// render_settings object becomes active only now.
		SetSpecialLevelRenderSettings();

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		List<RankManager> rankManagers = new List<RankManager>(level.transform.GetComponentsInChildren<RankManager>());
		Debug.Log ("DYNAMIC TRAKTOR LOGOS SCRIPTS: " + rankManagers.Count);
		for (int i = rankManagers.Count - 1; i >= 0; i--) {
			rankManagers[i].Init();
		}
		
		yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();		

		drivingScripts = new List<Driving>(level.transform.GetComponentsInChildren<Driving>());
		Debug.Log ("DRIVING SCRIPTS: " + drivingScripts.Count);
		for (int i = drivingScripts.Count - 1; i >= 0; i--) {
			drivingScripts[i].Init(physicMaterialCar);
		}
		// EndSequence receives the same Driving instances that ReadyToPlayLevel later starts.
		EndSequence.drivingScripts = drivingScripts.ToArray();
		
		yield return new WaitForFixedUpdate(); // Fix flashing transition!?!
		yield return new WaitForEndOfFrame();		
		yield return new WaitForEndOfFrame();
		
		// Activate minimaps
		List<MinimapManager> minimapManagerScripts = new List<MinimapManager>(level.transform.GetComponentsInChildren<MinimapManager>());
		for (int i = minimapManagerScripts.Count - 1; i >= 0; i--) {
			minimapManagerScripts[i].Init();
		}
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		
		yield return new WaitForFixedUpdate(); // Fix flashing transition!?!
		
		// Reverses the fade. It is started only after drivingScripts is set, because
		// FinishLevelLoadingTweeners leads to ReadyToPlayLevel, which reads it.
		tweenLoadingScreenFade.callWhenFinished = "FinishLevelLoadingTweeners";
		tweenLoadingScreenFade.Play(false);
		if (!fastFading) {
			tweenLoadingScreenSprite.Play(false);
		}
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForFixedUpdate(); // Fix flashing transition!?!
		
		// Activate dynamic logo elements (textures, brand logo etc.)
		List<DynamicTraktorLogo3D> dynamicTraktorLogos = new List<DynamicTraktorLogo3D> (level.transform.GetComponentsInChildren<DynamicTraktorLogo3D>());
		Debug.Log ("DYNAMIC TRAKTOR LOGOS SCRIPTS: " + dynamicTraktorLogos.Count);
		for (int i = dynamicTraktorLogos.Count - 1; i >= 0; i--) {
			dynamicTraktorLogos[i].Init();
		}
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		List<BonuspointController> bonuspoints_norm = new List<BonuspointController>(level.transform.GetComponentsInChildren<BonuspointController>());
		List<BonuspointControllerSnow> bonuspoints_snow = new List<BonuspointControllerSnow>(level.transform.GetComponentsInChildren<BonuspointControllerSnow>());
		List<GameObject> bonuspoints = new List<GameObject>();
		foreach(BonuspointController bc in bonuspoints_norm) {
			bonuspoints.Add(bc.gameObject);
		}
		foreach(BonuspointControllerSnow bcs in bonuspoints_snow) {
			bonuspoints.Add(bcs.gameObject);
		}
		Debug.Log ("DYNAMIC TRAKTOR LOGOS SCRIPTS: " + bonuspoints.Count);
		for (int i = bonuspoints.Count - 1; i >= 0; i--) {
			// An object with a snow controller is activated through that one; all others use the
			// standard controller.
			if (bonuspoints[i].GetComponent<BonuspointControllerSnow>()) {
				bonuspoints[i].GetComponent<BonuspointControllerSnow>().ActivateBonuspoint();
			} else {
				bonuspoints[i].GetComponent<BonuspointController>().ActivateBonuspoint();
			}
		}
		
		// Google analytics (for custom events)
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "level_start", "stage_" + LevelManager.SelectedStageNr + "_lvl_" + LevelManager.SelectedLevelNr);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		
		AudioListener.volume = 1;
		
		Debug.Log("INITED ALL!");
		
	}
	
	/// <summary>
	/// Starts every Driving script gathered by ContinueStartingLevel after a fixed 3-second pause.
	/// </summary>
	private IEnumerator ReadyToPlayLevel() {
	
		// Little pause before driving starts
		yield return new WaitForSeconds(3);
		for(int i = drivingScripts.Count - 1; i >= 0; i--) {
			drivingScripts[i].StartDrivingLoop();
		}
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Tries the scene path first and then the "(Clone)" path. For stage 3, level 1 these are
	/// "stage_3/level_1/render_settings" and "stage_3(Clone)/level_1/render_settings". Nothing is
	/// applied if neither is found or no RenderSettingsManager is attached.
	/// </summary>
	public static void SetSpecialLevelRenderSettings () {
		
		GameObject go = GameObject.Find("stage_" + LevelManager.SelectedStageNr + "/level_" + LevelManager.SelectedLevelNr + "/render_settings");
		if (go == null) {
			go = GameObject.Find("stage_" + LevelManager.SelectedStageNr + "(Clone)/level_" + LevelManager.SelectedLevelNr + "/render_settings");
		}
		
		Debug.Log("SET SPECIAL RENDER SETTINGS 2! stage_" + LevelManager.SelectedStageNr + "/level_" + LevelManager.SelectedLevelNr + "/render_settings");
		
		if (go != null && go.GetComponent<RenderSettingsManager>() != null) {
			Debug.Log("SET SPECIAL RENDER SETTINGS 3!");
			go.GetComponent<RenderSettingsManager>().SetSpecialRenderSettings();
		}
	}
}
