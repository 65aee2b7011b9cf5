/*
 * Loads a stage either as an additive scene or as an asset bundle fetched through WWW, then hands
 * the stage's root GameObject to LevelManager.Instance.ContinueStartingLvl. PreloadStage picks the
 * bundle path on web player platforms, or in the editor when simulateWebPlayerLoading is set, and
 * the scene path otherwise. The www field is shared with Update: while it holds an unfinished
 * request, Update shows the loading bar and scales it to the download progress. The bundle path
 * disposes www and sets it to null when it finishes, which stops the bar updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelPreloadManager : MonoBehaviour
{
  /// <summary>
  /// Editor-only switches: the first forces the asset bundle path, the second loads the "_low"
  /// variant of a stage scene.
  /// </summary>
  public static bool simulateWebPlayerLoading = false;
  public static bool simulateLowStageLoading = false;

  public GameObject loadingBarHolder;
  public UISprite loadingBar;
  WWW www;

  /// <summary>
  /// Width of a full bar in local scale units; a progress of 0.5 gives an x scale of 101.
  /// </summary>
  readonly float loadingBarMaxScaleX = 202;

  /// <summary>
  /// Keyed by bundle URL; a hit reuses the cached bundle's main asset without downloading it.
  /// </summary>
  Dictionary<string, AssetBundle> loadedAssetbundles = new Dictionary<string, AssetBundle>();

  void OnEnable()
  {
    // Hiding is deferred to the end of the frame by a coroutine.
    StartCoroutine(SetLoadingBarHolderInactive());
  }

  void Start()
  {
		// High background priority makes asynchronous loads finish sooner at the cost of frame
		// rate while they run.
		Application.backgroundLoadingPriority = ThreadPriority.High;
  }

  public IEnumerator PreloadStage(int stageNr, int levelNr = 1, bool startAfterwards = true)
  {
    if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || (Application.isEditor && simulateWebPlayerLoading))
      yield return StartCoroutine(LoadStageFromStreamingAssets(stageNr));
    else
      yield return StartCoroutine(LoadStageFromScenes(stageNr, levelNr, startAfterwards));
  }

  IEnumerator LoadStageFromScenes(int stageNr, int levelNr, bool startAfterwards = true)
  {
    // Stage 2, level 1 gives "stage_2_level_1", or "stage_2_level_1_low" in the editor with
    // simulateLowStageLoading set.
    var sceneName = "stage_" + stageNr + "_level_" + levelNr;

    if (Application.isEditor)
    {
      if (simulateLowStageLoading)
        sceneName += "_low";
    }

    // Additive loading keeps the current scene's objects; the loop polls once per frame until the
    // load is done.
    var ao = Application.LoadLevelAdditiveAsync(sceneName);

    while (!ao.isDone)
    {
      yield return null;
    }

    // The loaded scene must contain a root object named "stage_N", because it is found by name.
    GameObject go = GameObject.Find("stage_" + stageNr);

    LevelManager.Instance.ContinueStartingLvl(go, false, startAfterwards);

  }

  IEnumerator SetLoadingBarHolderInactive()
  {
    Debug.Log("WAIT FOR ENDOFFRAME!");
    yield return new WaitForEndOfFrame();
    Debug.Log("TEST ON ENABLE LEVEL PRELOAD MANAGER!");
    GOActivator.SetActiveRecursively(loadingBarHolder, false);
  }

  void Update()
  {
    // www is non-null only while LoadStageFromStreamingAssets holds a request, so the bar is shown
    // and scaled only during a download.
    if (www != null)
    {
      if (!www.isDone)
      {
        if (!loadingBarHolder.activeInHierarchy)
          GOActivator.SetActiveRecursively(loadingBarHolder, true);

        loadingBar.transform.localScale = new Vector3(www.progress * loadingBarMaxScaleX, loadingBar.transform.localScale.y, loadingBar.transform.localScale.z);
      }
    }
  }

  IEnumerator LoadStageFromStreamingAssets(int stageNr)
  {
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
    }
    else if (Application.platform == RuntimePlatform.Android)
    {
      // On Android the bundle is read from inside the application package through a jar:file URL.
      www = new WWW("jar:file://" + Application.dataPath + "!/assets/prefab_android_stage_" + stageNr + ".unity3d");
    }
    else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
    {
      www = new WWW("StreamingAssets/prefab_default_stage_" + stageNr + ".unity3d");
    }
    else
    {
      www = new WWW("file://" + (Application.dataPath) + "/StreamingAssets/prefab_default_stage_" + stageNr + ".unity3d");
    }

    // The request is created before this check, because the cache key is its URL.
    if (loadedAssetbundles.ContainsKey(www.url))
    {     
      yield return new WaitForFixedUpdate();
      LevelManager.Instance.ContinueStartingLvl(loadedAssetbundles[www.url].mainAsset as GameObject, true, true);
    }
    else
    {
      yield return www;
      Debug.Log("Finished loading assetbundle from: " + www.url);
      // On error, www is disposed and cleared so Update stops drawing the bar, and
      // ContinueStartingLvl is not called.
      if (www.error != null)
      {
        Debug.LogError("Couldn't load assetbundle from: " + www.url + " " + www.error);
        www.Dispose();
        www = null;
        yield break;
      }

      yield return new WaitForFixedUpdate();
      // The main asset is read before Unload(false), which frees the bundle's data but keeps
      // objects already loaded from it, so go stays usable.
      GameObject go = www.assetBundle.mainAsset as GameObject;

      www.assetBundle.Unload(false);
      www.Dispose();
      www = null;

			// Frees assets that nothing references any more once the bundle has been unloaded.
			Resources.UnloadUnusedAssets();

      yield return new WaitForFixedUpdate();

      LevelManager.Instance.ContinueStartingLvl(go, true, true);
    }
  }
}
