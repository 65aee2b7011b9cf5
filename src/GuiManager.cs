/*
 * Runs the main menu: Start sets an editor quality level, shows the logo for the current language,
 * builds a SectionPreloader from input data, then calls StartMainMenu and StartGuiManager and
 * schedules two tooltips. StartMainMenu applies the music preference, stores the tractor list in
 * static fields and plays the camera's intro path. Section changes go through ChangeGuiSection,
 * which points the camera's iTweenEvent components at a path and Y rotation and sets
 * AbstractGuiSection.GuiActive to false. OnCompleteTweenTransition is the iTween completion
 * callback: it sets GuiActive back to true and opens the target section on the SectionMainmenu.
 * InitializeGuiSections must run before any transition, because transitions look up the MainMenu
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GuiManager : MonoBehaviour
{

    /// <summary>
    /// Keys of the iTween argument hash written into iTweenEvent.Values; iTween calls the method
    /// named under "oncomplete" on the "oncompletetarget" object, passing "oncompleteparams". Only
    /// the three oncomplete keys are written in this class.
    /// </summary>
    public const string ITWEEN_VALUE_TIME = "time";
    public const string ITWEEN_VALUE_DELAY = "delay";
    public const string ITWEEN_VALUE_ONCOMPLETE = "oncomplete";
    public const string ITWEEN_VALUE_ONCOMPLETEPARAMS = "oncompleteparams";
    public const string ITWEEN_VALUE_ONCOMPLETETARGET = "oncompletetarget";
    public const string ITWEEN_VALUE_ONSTART = "onstart";
    public const string ITWEEN_VALUE_ONSTARTPARAMS = "onstartparams";
    public const string ITWEEN_VALUE_ONSTARTTARGET = "onstarttarget";

    /// <summary>
    /// Filled lazily by Instance on first access.
    /// </summary>
    private static GuiManager instance;

    private GuiManager.GuiSection currentActiveGuiSection;
    public GameObject loadingScreen;
    public GameObject tooltipKarriere;
    public GameObject tooltipLogin;
    /// <summary>
    /// Overwritten on every ChangeGuiSection call and read only when the Options tween completes,
    /// where it is passed to StartOptions.
    /// </summary>
    private bool optionsStraightToLandwirtApp;
    /// <summary>
    /// Static, so the value lives with the class rather than with one component; it stays None
    /// unless StartMainMenu finds exactly one tractor or SelectedBrand is set.
    /// </summary>
    private static SectionPreloader.TraktorBrand selectedBrand = SectionPreloader.TraktorBrand.None;
    public static bool loadFromPreloader = false;
    private static List<SectionPreloader.TraktorBrand> traktorsAvailableInGame = new List<SectionPreloader.TraktorBrand>();
    /// <summary>
    /// Holds only the MainMenu entry, added by InitializeGuiSections; looking up MainMenu before
    /// that throws KeyNotFoundException.
    /// </summary>
    private Dictionary<GuiManager.GuiSection, AbstractGuiSection> guiLayerSections = new Dictionary<GuiManager.GuiSection, AbstractGuiSection>();
    public GameObject guiLayerMainmenu;
    public GameObject guiLayerPreloaderScreen;
    public GameObject cameraObject;
    public bool stageObjectsLoaded = false;
    public bool startLevelImmediately = false;
    public GameObject guiLayerDeviceError;

    public Google googleAnalytics;


    /// <summary>
    /// Target Y angles in degrees, written to the camera's RotateTo tween for each destination.
    /// </summary>
    private float rotationAfterTraktorSelectionTween = 120;
    private float rotationAfterLevelSelectionTween = 270;
    private float rotationOnBackToMainMenu = 180;
    private float rotationAfterOptionsTween = 190;

    /// <summary>
    /// Pose the camera is reset to before the intro path starts, so the path always begins from the
    /// same place.
    /// </summary>
    private readonly Vector3 cameraStartPosition = new Vector3(79.29802f, 136.3684f, 188.8512f);
    private readonly Vector3 cameraStartRotation = new Vector3(0, 180, 0);

    /// <summary>
    /// showKarriereTooltip shows its tooltip only while the first flag is true;
    /// hideLoginTooltip(true) clears the second flag, and showLoginTooltip then stops showing it.
    /// </summary>
    private bool tooltipKarriereShown = true;
    private bool tooltipLoginShown = true;

    SectionPreloader sectionPreloader;


    public static SectionPreloader.TraktorBrand SelectedBrand
    {
        get
        {
            return GuiManager.selectedBrand;
        }
        set
        {
            GuiManager.selectedBrand = value;
        }
    }

    /// <summary>
    /// Finds the component by hierarchy path on first use; if "main_menu/gui_manager" is not found,
    /// Find returns null and GetComponent throws NullReferenceException.
    /// </summary>
    public static GuiManager Instance
    {
        get
        {
            if (GuiManager.instance == null)
            {
                GuiManager.instance = GameObject.Find("main_menu/gui_manager").GetComponent<GuiManager>();
            }
            return GuiManager.instance;
        }
    }


    public GuiManager.GuiSection CurrentActiveGuiSection
    {
        get
        {
            return this.currentActiveGuiSection;
        }
    }



    public SectionMainmenu.MainmenuButtons SelectedMainmenu { get; set; }

    
    public static List<SectionPreloader.TraktorBrand> TraktorsAvailableInGame
    {
        get
        {
            return GuiManager.traktorsAvailableInGame;
        }
    }

    /// <summary>
    /// On first run, music and sound default to on (1). The AudioSource stays off until
    /// StartMainMenu reads the music preference.
    /// </summary>
    public void Awake()
    {
      if (!PlayerPrefs.HasKey("musicIsActivated"))
      {
        PlayerPrefs.SetInt("musicIsActivated", 1);
      }

      if (!PlayerPrefs.HasKey("soundIsActivated"))
      {
        PlayerPrefs.SetInt("soundIsActivated", 1);
      }
      
      gameObject.GetComponent<AudioSource>().enabled = false;
    }

    public void StartMainMenu(bool startedFromOutside, List<SectionPreloader.TraktorBrand> traktorsAvailableInGame)
    {
      // Music is off only when the key exists and holds 0; any other stored value turns the
      // AudioSource on.
      if(PlayerPrefs.HasKey("musicIsActivated") && PlayerPrefs.GetInt("musicIsActivated") == 0)
      {
        gameObject.GetComponent<AudioSource>().enabled = false;
      }
      else
      {
        gameObject.GetComponent<AudioSource>().enabled = true;
      }
      
      
      // With exactly one tractor, that brand is chosen without asking; e.g. a list holding only
      // brand X sets selectedBrand to X. An empty or longer list leaves the selection unchanged.
      if (traktorsAvailableInGame.Count == 1)
      {
        GuiManager.selectedBrand = traktorsAvailableInGame[0];
      }

      // GameObject.Find only returns active objects, so an already inactive logo group is skipped.
      GameObject traktorLogosSelection = GameObject.Find("traktor_selection_logos");
      if (traktorLogosSelection != null)
      {
        GOActivator.SetActiveRecursively(traktorLogosSelection, false);
      }

      // Stores the caller's list reference in the static field; later changes to that list are
      // seen here.
      GuiManager.traktorsAvailableInGame = traktorsAvailableInGame;

      GameObject preloader = GameObject.Find("preloader");
      // The preloader object is destroyed only when the menu was started from outside; Start
      // always passes true.
      if (preloader != null && startedFromOutside)
      {
        Destroy(preloader);
      }

      cameraObject.SetActive(true);
      // Position and rotation are reset first, so the intro path starts from a known pose no
      // matter where an earlier tween left the camera.
      cameraObject.transform.localPosition = cameraStartPosition;
      cameraObject.transform.localEulerAngles = cameraStartRotation;
      iTweenEvent itEvent = cameraObject.GetComponent<iTweenEvent>();
      // When the intro path ends, iTween calls the method named "StartTweenFinished" on this
      // GameObject.
      itEvent.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETE] = "StartTweenFinished";
      itEvent.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETETARGET] = this.gameObject;
      itEvent.Values["path"] = "path_intro";

      itEvent.Play();
      Debug.Log("START STARTING ANIMATION TWEEN!");

      if (loadingScreen != null)
      {
        GOActivator.SetActiveRecursively(this.loadingScreen, false);

        // The label is localized while the loading screen is still hidden, so it is ready when
        // StartLoadingScreen shows it.
        loadingScreen.transform.FindChild("anchor_bottom/label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.LEVEL_LOADING_SCREEN);
      }
    }


// Use this for initialization
	void Start () {


    // Quality is switched only in the editor; the name lookup returns -1 when no level has that
    // name.
    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
    {
      if (LevelPreloadManager.simulateLowStageLoading)
      {
        QualitySettings.SetQualityLevel(getQualityLevelIndexByName("TWM Mobile"));
      }
      else
      {
        QualitySettings.SetQualityLevel(getQualityLevelIndexByName("TWM Rallye"));
      }
    }

    // translate logo
    if (LocaCodes.currentLanguage == "de")
    {
      // Both logos are looked up with GameObject.Find, which finds only active objects, so both
      // must be active when Start runs.
      GameObject.Find("logo_twm_de").SetActive(true);
      GameObject.Find("logo_twm_en").SetActive(false);
    }
    else
    {
      GameObject.Find("logo_twm_de").SetActive(false);
      GameObject.Find("logo_twm_en").SetActive(true);
    }

    // The preloader is created lazily and shared with GetReseller; whichever runs first parses the
    // input data, and the other reuses it.
    if (sectionPreloader == null)
    {
      this.sectionPreloader = new SectionPreloader();
      this.sectionPreloader.ParseInputData(this);
    }

    // StartMainMenu must run first so the static tractor list is set; StartGuiManager falls back
    // to the preloader's list only if that list is empty.
    StartMainMenu(true, this.sectionPreloader.GetTraktorsAvailableInGame());
    StartGuiManager();

    // hide tooltips
    tooltipKarriere.SetActive(false);
    // Tooltips are hidden at once and shown after 2 seconds. The coroutines are started by name so
    // that the hide methods can stop them with StopCoroutine(string).
    tooltipLogin.SetActive(false);

    StartCoroutine("ShowKarriereTooltipAfterSeconds", 2.0f);
    StartCoroutine("ShowLoginTooltipAfterSeconds", 2.0f);
	}

  /// <summary>
  /// Creates and parses the preloader on demand, so a reseller value is available even if Start has
  /// not run yet.
  /// </summary>
  public String GetReseller()
  {
    // Set section preloader here if not set yet. otherwise reseller will be not available
    if (sectionPreloader == null)
    {
      this.sectionPreloader = new SectionPreloader();
      this.sectionPreloader.ParseInputData(this);
    }

    if (this.sectionPreloader != null)
    {
      return this.sectionPreloader.GetReseller();
    }
    else
    {
      Debug.Log("SECTION PRELOADER IS NULL!");
      return String.Empty;
    }
  }


  public void StartGuiManager()
  {
    // Analytics go through Instance, so the googleAnalytics field of the found gui_manager is
    // used, not necessarily this one's.
    Instance.googleAnalytics.logPageView("twm13", SystemInfo.deviceModel);
    Instance.googleAnalytics.logEvent("twm13", "game_start", SystemInfo.deviceModel);

    GameObject analyticsObject = GameObject.Find("google_analytics");
    if (analyticsObject != null)
    {
      Analytics analytics = analyticsObject.GetComponent<Analytics>();
      analytics.RegisterView(SystemInfo.deviceModel);
    }

    this.currentActiveGuiSection = GuiManager.GuiSection.MainMenu;

    // Fallback for when StartMainMenu was given an empty list: take the list the preloader parsed.
    if (GuiManager.traktorsAvailableInGame.Count == 0)
    {
      GuiManager.traktorsAvailableInGame = this.sectionPreloader.traktorsAvailableInGame;
    }

    // Registers the main menu section before any transition can look it up.
    this.InitializeGuiSections();

    // enables animation in mainmenu after userdata was loaded from server
    UserDataSynchronizer.showAnimationAfterLoadingData = true;
    UserDataSynchronizer.Instance.TryLogginUserAtStart();
  }

  public void InitializeGuiSections()
  {
    this.guiLayerSections.Clear();
    this.guiLayerSections.Add(GuiManager.GuiSection.MainMenu, this.guiLayerMainmenu.GetComponent<SectionMainmenu>());
  }

    /// <summary>
    /// currentActiveGuiSection changes at once, before the camera tween ends; the section's GUI
    /// opens only in OnCompleteTweenTransition.
    /// </summary>
    public void ChangeGuiSection(GuiManager.GuiSection section, bool straightToApp = false)
    {
        Debug.Log("CHANGE GUI SECTION TO: " + section);

        if (straightToApp)
        {
            optionsStraightToLandwirtApp = true;
        }
        else
        {
            optionsStraightToLandwirtApp = false;
        }
        if(section == GuiManager.GuiSection.Options)
        {
            this.currentActiveGuiSection = section;
            this.PerformTweenTransitionOptions();
        }
        else
        {
            this.currentActiveGuiSection = section;
            this.PerformTweenTransition(section, false);
            Debug.Log("PREFORM TWEEN TRANSITION DONE! " + section);
        }
    }

    /// <summary>
    /// Hides the main menu GUI. MoveTo tweens get the options path and the completion callback,
    /// RotateTo tweens get the target Y angle, and every tween is played. GuiActive stays false
    /// until the callback runs.
    /// </summary>
    private void PerformTweenTransitionOptions()
    {
      SectionMainmenu start = this.guiLayerSections[GuiManager.GuiSection.MainMenu] as SectionMainmenu;
      start.MakeGuiInvisible();
      iTweenEvent[] tweenEvents = cameraObject.GetComponents<iTweenEvent>();

      foreach (iTweenEvent it in tweenEvents)
      {
          if (it.type == iTweenEvent.TweenType.MoveTo)
          {
              it.Values["path"] = "path_options";
              Debug.Log("PATH OPTIONS SET!");
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETE] = "OnCompleteTweenTransition";
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETETARGET] = this.gameObject;
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETEPARAMS] = GuiManager.GuiSection.Options;
              it.Play();
          }
          else if (it.type == iTweenEvent.TweenType.RotateTo)
          {
              it.Values["y"] = this.rotationAfterOptionsTween;
          }
          it.Play();
          AbstractGuiSection.GuiActive = false;
      }

    }

    /// <summary>
    /// The three cases differ only in path name and Y rotation. For MainMenu, nothing plays when
    /// the camera is inactive in the hierarchy, so no completion callback follows and GuiActive is
    /// not set back by this call.
    /// </summary>
    private void PerformTweenTransition(GuiManager.GuiSection section, bool reverse)
    {
      SectionMainmenu start = this.guiLayerSections[GuiManager.GuiSection.MainMenu] as SectionMainmenu;
      start.MakeGuiInvisible();

      switch (section)
      {
        case GuiManager.GuiSection.TraktorSelection:
          iTweenEvent[] tweenEvents = cameraObject.GetComponents<iTweenEvent>();
          foreach (iTweenEvent it in tweenEvents)
          {
            if (it.type == iTweenEvent.TweenType.MoveTo)
            {
              it.Values["path"] = "path_traktorselection";
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETE] = "OnCompleteTweenTransition";
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETETARGET] = this.gameObject;
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETEPARAMS] = section;
              it.Play();
            }
            else if (it.type == iTweenEvent.TweenType.RotateTo)
            {
              it.Values["y"] = this.rotationAfterTraktorSelectionTween;
            }
            it.Play();
            AbstractGuiSection.GuiActive = false;
          }
          break;
        case GuiManager.GuiSection.LevelSelection:
          iTweenEvent[] tweenEvents2 = cameraObject.GetComponents<iTweenEvent>();
          foreach (iTweenEvent it in tweenEvents2)
          {
            if (it.type == iTweenEvent.TweenType.MoveTo)
            {
              it.Values["path"] = "path_levelselection";
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETE] = "OnCompleteTweenTransition";
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETETARGET] = this.gameObject;
              it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETEPARAMS] = section;
              it.Play();
            }
            else if (it.type == iTweenEvent.TweenType.RotateTo)
            {
              it.Values["y"] = this.rotationAfterLevelSelectionTween;
            }
            it.Play();
            AbstractGuiSection.GuiActive = false;
          }
          break;
        case GuiManager.GuiSection.MainMenu:
          if (cameraObject.activeInHierarchy)
          {
            iTweenEvent[] tweenEvents3 = cameraObject.GetComponents<iTweenEvent>();
            foreach (iTweenEvent it in tweenEvents3)
            {
              if (it.type == iTweenEvent.TweenType.MoveTo)
              {
                it.Values["path"] = "path_back_to_main";
                it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETE] = "OnCompleteTweenTransition";
                it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETETARGET] = this.gameObject;
                it.Values[GuiManager.ITWEEN_VALUE_ONCOMPLETEPARAMS] = section;
                it.Play();
              }
              else if (it.type == iTweenEvent.TweenType.RotateTo)
              {
                it.Values["y"] = this.rotationOnBackToMainMenu;
              }
              it.Play();
              AbstractGuiSection.GuiActive = false;
            }
          }
          break;
      }
    }

  public void StartLoadingScreen()
  {
    // Shows or hides the loading screen together with all of its children.
    GOActivator.SetActiveRecursively(this.loadingScreen, true);
  }

  public void RemoveLoadingScreen()
  {
    GOActivator.SetActiveRecursively(this.loadingScreen, false);
  }

  /// <summary>
  /// The tooltip is skipped if any stage has a non-zero medal preference. Keys replace "%1" with
  /// the 1-based stage number, so with 3 available stages the keys for "1", "2" and "3" are
  /// checked. The check runs before the wait, not after it.
  /// </summary>
  public IEnumerator ShowKarriereTooltipAfterSeconds(float time)
  {
    bool showTooltip = true;
    for(int i = 0; i < OfflineGameSettings.availableStages; i++)
    {
      string stageNr = (i + 1).ToString();
      if(PlayerPrefs.HasKey(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", stageNr)) && PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", stageNr)) != 0)
      {
          showTooltip = false;
      }
    }

    if(showTooltip == true)
    {
      yield return new WaitForSeconds(time);

      this.showKarriereTooltip();
    }
  }

  public IEnumerator ShowLoginTooltipAfterSeconds(float time)
  {

      yield return new WaitForSeconds(time);

      this.showLoginTooltip();
  }

  public void showKarriereTooltip()
  {
    if (this.tooltipKarriereShown)
    {
      GOActivator.SetActiveRecursively(tooltipKarriere, true);
      tooltipKarriere.transform.FindChild("Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.MAINMENU_TOOLTIP_KARRIERE);
    }
  }

  // show tooltip when user is not logged in
  public void showLoginTooltip()
  {
    
    // Shown only while the flag allows it and no username is stored under "CurrentUsername".
    if (this.tooltipLoginShown && string.IsNullOrEmpty(PlayerPrefs.GetString("CurrentUsername")))
    {
      GOActivator.SetActiveRecursively(this.tooltipLogin, true);
      this.tooltipLogin.transform.FindChild("Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.MAINMENU_TOOLTIP_LOGIN);
    }
  }

  public void hideKarriereTooltip()
  {
    // StopCoroutine(string) stops only coroutines started by name, such as the one started in
    // Start, not the one started in OnCompleteTweenTransition from an IEnumerator.
    StopCoroutine("ShowKarriereTooltipAfterSeconds");

    GOActivator.SetActiveRecursively(tooltipKarriere, false);
  }

  public void hideLoginTooltip(bool hideForever)
  {
    StopCoroutine("ShowLoginTooltipAfterSeconds");

    // Without hideForever the tooltip is hidden only for now and can show again on a later return
    // to the main menu.
    if (hideForever)
    {
      this.tooltipLoginShown = false;
    }
    GOActivator.SetActiveRecursively(this.tooltipLogin, false);
  }



  /// <summary>
  /// Called by iTween with the section stored under oncompleteparams. GUI input is enabled again
  /// before the section is opened.
  /// </summary>
  public void OnCompleteTweenTransition(GuiManager.GuiSection section)
  {
    AbstractGuiSection.GuiActive = true;
    SectionMainmenu start = this.guiLayerSections[GuiManager.GuiSection.MainMenu] as SectionMainmenu;

    switch (section)
    {
      case GuiManager.GuiSection.TraktorSelection:
        start.StartTraktorSelection();
        break;

      case GuiManager.GuiSection.LevelSelection:
        start.StartLevelSelection();
        break;
      case GuiManager.GuiSection.MainMenu:
        // A delay of 0 still applies the medal check, so players with any medal do not see this
        // tooltip.
        StartCoroutine(this.ShowKarriereTooltipAfterSeconds(0.0f));
        showLoginTooltip();
        break;
      case GuiManager.GuiSection.Options:
            start.StartOptions(optionsStraightToLandwirtApp);
        break;
    }
  }

  
  public void StartLevelPreloader(int stageNr, int levelNr)
  {
    // The label encodes both numbers; e.g. stage 2, level 5 gives "stage_2_lvl_5".
    Instance.googleAnalytics.logEvent("twm13", "twm13", "level_click", "stage_" + stageNr + "_lvl_" + levelNr);
  
    LevelManager.Instance.ActivateLevel(stageNr, levelNr, false, false);
  }



  /// <summary>
  /// Linear, case-sensitive search over QualitySettings.names that returns the first exact match or
  /// -1. E.g. for names {"TWM Mobile", "TWM Rallye"}, "TWM Rallye" gives 1.
  /// </summary>
  public int getQualityLevelIndexByName(String name)
  {
    List<String> qualitySettingsNames = new List<String>(QualitySettings.names);
    for (int i = 0; i < qualitySettingsNames.Count; i++)
    {
      if (qualitySettingsNames[i] == name)
      {
        return i;
      }
    }
    return -1;
  }

  /// <summary>
  /// Used as the dictionary key, as the current-section value and as the parameter passed to the
  /// tween completion callback.
  /// </summary>
  public enum GuiSection
    {
        MainMenu,
        TraktorSelection,
        LevelSelection,
        Options
    }
}
