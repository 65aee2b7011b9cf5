/*
 * Activates the selected level inside a scene that holds every stage. Awake only requests
 * activation, and Update spreads the work over two frames. On the first frame the speed
 * accelerator is told to show its loading screen. On the next frame the loading camera is shown
 * and ActivateLevelInternal runs. That method deactivates all stages and reactivates only the
 * child named after LevelManager.SelectedLevelNr. It then hides the level's end sequence and
 * initialises its rank, driving, minimap, logo and bonus point scripts. A flag set at the end of
 * that method hides the loading camera later in the same Update call.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using EasyRoads3D;

public class LevelManagerTestscene : MonoBehaviour {

    bool activateLevelInternal;

    bool deactivateLoadingScreen;

    Camera loadingScreen;

    public ScreenObjectPositioner screenObjectPositioner;

    static LevelManager instance;
    /// <summary>
    /// On first access this finds the object named level_manager and caches its LevelManager
    /// component.
    /// </summary>
    public static LevelManager Instance {
        get {
            if (instance == null) {
                instance = (GameObject.Find ("level_manager").GetComponent (typeof(LevelManager)) as LevelManager);
            }
            return instance;
        }
    }

    /// <summary>
    /// The field is static, so other scripts can read the name of the stage root that was
    /// activated.
    /// </summary>
    public static string StageName = "";

    public GameObject stagelevels;

    bool loadStagesInBackground;

    bool loadingScreenShown;

	void Awake (){
        EndSequence.startedFromLevelScene = true;
        // The camera is optional: when there is no child named camera, loadingScreen stays null.
        Transform loadingScreenTransform = this.transform.FindChild("camera");
        if (loadingScreenTransform != null) {
            loadingScreen = loadingScreenTransform.GetComponent<Camera>();
        }
        ActivateLevel ();
	}
    
    /// <summary>
    /// This only sets a flag, so callers can invoke it at any time. The real work runs from Update
    /// over the next two frames.
    /// </summary>
    public void ActivateLevel() {
        activateLevelInternal = true;
    }
		 
	public void ActivateLevelInternal() {
        StageName = stagelevels.name;

        Transform levelActiveTransform = null;

        if (stagelevels != null) {
            levelActiveTransform = stagelevels.transform.FindChild ("level_" + LevelManager.SelectedLevelNr);
        }
        // Every stage is deactivated first. Then only the root is turned back on, so that only the
        // chosen level beneath it becomes active.
        GOActivator.SetActiveRecursively(stagelevels, false);

        stagelevels.SetActive(true);
        GOActivator.SetActiveRecursively (levelActiveTransform.gameObject, true);

        // The end sequence sits inside the level's GUI and is kept hidden while the level starts.
        Transform scoreBoard = levelActiveTransform.FindChild("gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center/end_sequence");
        GOActivator.SetActiveRecursively (scoreBoard.gameObject, false);

        List<RankManager> rankScripts = new List<RankManager>(levelActiveTransform.transform.GetComponentsInChildren<RankManager>());
        Debug.Log ("DYNAMIC TRAKTOR LOGOS SCRIPTS: " + rankScripts.Count);
        for (int i = rankScripts.Count - 1; i >= 0; i--) {
            rankScripts [i].Init ();
        }

        // Searching from the stage root still returns only the chosen level's scripts.
        // GetComponentsInChildren skips inactive objects, and every other stage was just
        // deactivated.
        Driving[] drivingScripts = stagelevels.transform.GetComponentsInChildren<Driving>();
        foreach (Driving d in drivingScripts) {
            d.Init (null);
        }
        EndSequence.drivingScripts = drivingScripts;

        List<MinimapManager> minimapManagers = new List<MinimapManager>(levelActiveTransform.transform.GetComponentsInChildren<MinimapManager>());
        Debug.Log ("MINIMAPMANAGER SCRIPTS: " + minimapManagers.Count);
        for (int i = minimapManagers.Count - 1; i >= 0; i--) {
            minimapManagers [i].Init ();
        }

        List<DynamicTraktorLogo3D> dynamicTraktorLogoManagers = new List<DynamicTraktorLogo3D>(levelActiveTransform.transform.GetComponentsInChildren<DynamicTraktorLogo3D>());
        Debug.Log ("DYNAMIC TRAKTOR LOGOS SCRIPTS: " + dynamicTraktorLogoManagers.Count);
        for (int i = dynamicTraktorLogoManagers.Count - 1; i >= 0; i--) {
            dynamicTraktorLogoManagers [i].Init ();
        }

        List<BonuspointController> bonuspointControllers = new List<BonuspointController>(levelActiveTransform.transform.GetComponentsInChildren<BonuspointController>());
        Debug.Log ("BONUSPOINTS: " + bonuspointControllers.Count);
        for (int i = bonuspointControllers.Count - 1; i >= 0; i--) {
            bonuspointControllers [i].ActivateBonuspoint ();
        }

        // This flag is checked later in the same Update, which hides the loading camera that was
        // shown just before this method ran.
        deactivateLoadingScreen = true;
        LevelManager.SetSpecialLevelRenderSettings();
    }

	IEnumerator LoadStages() {
        AsyncOperation async = Application.LoadLevelAdditiveAsync("level_scene_empty");
        yield return async;
        
        GOActivator.SetActiveRecursively (loadingScreen.gameObject, false);

        loadStagesInBackground = false;
        ActivateLevelInternal();
	}
		
	void Update() {

        // First frame: the loading screen is requested here, and the activation itself waits until
        // the next frame.
        if(activateLevelInternal && loadingScreenShown == false) {
            loadingScreenShown = true;

            GameObject speedAnchor = GameObject.Find("speed_accelerator_anchor");

            if (speedAnchor != null){
                speedAnchor.GetComponent<SpeedAccelerator>().ActivateLoadingScreen();
            }

            Debug.Log("GAMEOBJECT FOUND: " + (speedAnchor != null));

        }else if (activateLevelInternal && loadingScreenShown) {
            activateLevelInternal = false;
            loadingScreenShown = false;
            if (loadingScreen != null){
                GOActivator.SetActiveRecursively (loadingScreen.gameObject, true);
            }

            ActivateLevelInternal();
        }

        if (deactivateLoadingScreen){
            if (loadingScreen != null) {
                GOActivator.SetActiveRecursively (loadingScreen.gameObject, false);
            }
            deactivateLoadingScreen = false; 
        }

        if(loadStagesInBackground) {
            GOActivator.SetActiveRecursively (loadingScreen.gameObject, true);
        }
	}

	public void DestroyStages() {
        // This removes the whole stage root, including the active level.
        Destroy(stagelevels);
	}
}
