using UnityEngine;
using System.Collections.Generic;

public class SectionOptions : MonoBehaviour 
{
	/// <summary>
	/// Bracketed hex tags in the form NGUI labels read as inline color markup; prepend one to a
	/// label string to color the text after it.
	/// </summary>
	public static string TXT_COLOR_GREY = "[524641]";
	public static string TXT_COLOR_GREEN = "[9aae1b]";
	public static string TXT_COLOR_RED = "[c75c2e]";

	/// <summary>
	/// Keys for optionSections and sectionButtons; Init registers all six values in both
	/// dictionaries.
	/// </summary>
	public enum OptionsSection
	{
		Highscores = 0,
		Copyright = 1,
		Instructions = 2,
		Halloffame = 3,
		Users = 4,
		LandwirtApp = 5
	}

	public GameObject users;
	public GameObject landwirtApp;

	public ButtonController buttonCopyright;
	public ButtonController buttonInstructions;
	public ButtonController buttonHalloffame;
	public ButtonController buttonHighscores;
	public ButtonController buttonUsers;
	public ButtonController buttonLandwirtApp;
	public ButtonController buttonSettings;

	public UILabel labelTop1;
	public UILabel labelTop2;

	public GameObject link_iphone;
	public GameObject link_android;
	public GameObject texture_screen_iphone;
	public GameObject texture_screen_android;
	public GameObject link_web_iphone;
	public GameObject link_web_android;
	public GameObject texture_screen_web;

	/// <summary>
	/// Content root for each section. An entry may hold null, and SetOptionsSectionVisible then
	/// skips that section entirely, including its button.
	/// </summary>
	private Dictionary<OptionsSection, GameObject> optionSections = new Dictionary<OptionsSection, GameObject>();
	/// <summary>
	/// Tab button for each section, looked up with the same key as optionSections; every key
	/// present in optionSections must also be present here.
	/// </summary>
	private Dictionary<OptionsSection, ButtonController> sectionButtons = new Dictionary<OptionsSection, ButtonController>();

	/// <summary>
	/// Rebuilds both lookup tables and prepares shared materials; called on every StartOptionsMenu,
	/// so it has to tolerate running more than once.
	/// </summary>
	private void Init()
	{
		// Clearing first is required because Dictionary.Add throws on a duplicate key when Init
		// runs a second time.
		this.optionSections.Clear();
		this.optionSections.Add(OptionsSection.Copyright, 		this.copyright);
		this.optionSections.Add(OptionsSection.Instructions, 		this.instructions);
		this.optionSections.Add(OptionsSection.Halloffame, 		this.halloffame);
		this.optionSections.Add(OptionsSection.Highscores, 		this.highscores);
		this.optionSections.Add(OptionsSection.Users, 		this.users);
		this.optionSections.Add(OptionsSection.LandwirtApp, 		this.landwirtApp);

		this.sectionButtons.Clear();
		this.sectionButtons.Add(OptionsSection.Copyright,    		this.buttonCopyright);
		this.sectionButtons.Add(OptionsSection.Instructions,    		this.buttonInstructions);
		this.sectionButtons.Add(OptionsSection.Highscores,    		this.buttonHighscores);
		this.sectionButtons.Add(OptionsSection.Halloffame,    		this.buttonHalloffame);
		this.sectionButtons.Add(OptionsSection.Users,    		this.buttonUsers);
		this.sectionButtons.Add(OptionsSection.LandwirtApp,    		this.buttonLandwirtApp);

		// Gives a tab button a collider only when its section object exists, so buttons for
		// missing sections cannot be clicked.
		foreach(OptionsSection section in this.optionSections.Keys)
		{
			if(this.optionSections[section] != null)
			{
				NGUITools.AddWidgetCollider(this.sectionButtons[section].gameObject);
			}
		}

		// A new Material is created on each Init and shared by both textures, so setting
		// mainTexture through either one changes what the other shows until it is set again.
		Material mat = new Material(this.defaultShader);
		this.textureScreenCopyright.material = mat;
		this.textureScreenInstructions.material = mat;

		// set Label-Texts

		this.labelTop1.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_1);
	}

	/// <summary>
	/// Only writes a debug log; no input field is changed.
	/// </summary>
	public void RemoveDefaultInputText()
	{
		Debug.Log("CLICKED REMOVE DEFAULT INPUT TEXT!!");
	}

	//////////////
	public void StartOptionsMenu(bool straightToLandwirtApp = false)
	{
		// Init must come before any tab handler, since SetOptionsSectionVisible reads the
		// dictionaries it fills.
		this.Init();
		this.CloseErrorScreen();

		// The flag picks the first tab shown: the app section when true, otherwise the
		// instructions.
		if(straightToLandwirtApp)
		{
			OnButtonLandwirtApp();
		}
		else
		{
			OnButtonInstructions();
		}
	}

	#region button functions
	/// <summary>
	/// All tab handlers follow the same order: hide any error, log the event, set the second header
	/// line, switch the visible section, then fill it.
	/// </summary>
	private void OnButtonCopyright()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_copyright");	
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_2_COPYRIGHT);
		this.SetOptionsSectionVisible(OptionsSection.Copyright);
		this.StartCopyrightMenu();
	}

	private void OnButtonInstructions()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_instructions");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_2_INSTRUCTIONS);
		this.SetOptionsSectionVisible(OptionsSection.Instructions);
		this.StartInstructionsMenu();
	}

	private void OnButtonHighscores()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_personalhighscore");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_2_HIGHSCORE);
		this.SetOptionsSectionVisible(OptionsSection.Highscores);
		this.StartHighscoreMenu();
	}

	private void OnButtonHalloffame()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_halloffame");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_2_HALLOFFAME);
		this.SetOptionsSectionVisible(OptionsSection.Halloffame);
		this.StartHalloffameMenu();
	}

	/// <summary>
	/// Shows the users section with the login form, then overrides the intro texts when credentials
	/// are already stored.
	/// </summary>
	public void OnButtonNewLogin()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_changePlayer");
		Debug.Log("ON BUTTON NEW LOGIN!");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_LOGIN);
		this.SetOptionsSectionVisible(OptionsSection.Users);
		this.ShowLoginScreen();

		// Both stored values must be non-empty; with only one saved, the form keeps the texts
		// ShowLoginScreen just set. The "%1" in each localized text is replaced by the stored
		// username.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername)) && 
			!string.IsNullOrEmpty(PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNamePassword)))
		{
			this.usersInputLoginPassword.text = PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNamePassword);
			this.usersInputLoginUsername.text = PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername);
			this.usersLabelLoginText1.text = LocaCodes.Get(LocaCodes.LOGIN_TEXT_1_LOGGED_IN).Replace("%1", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername));
			this.usersLabelLoginText2.text = LocaCodes.Get(LocaCodes.LOGIN_TEXT_2_LOGGED_IN).Replace("%1", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername));

			Debug.Log("ENTERED TEXT: " + LocaCodes.Get(LocaCodes.LOGIN_TEXT_1_LOGGED_IN).Replace("%1", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername)));
		}
	}

	private void OnButtonLogin()
	{
		this.CloseErrorScreen();
		Debug.Log("ON BUTTON LOGIN!");
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_login");
		// Passes the raw input texts plus this component, so the synchronizer holds a reference
		// back to this menu.
		UserDataSynchronizer.Instance.TryLoginUser(this.usersInputLoginUsername.text, this.usersInputLoginPassword.text, this);
	}

	/// <summary>
	/// Only swaps the login form for the registration form inside the users section; the visible
	/// tab does not change.
	/// </summary>
	private void OnButtonRegister()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_register");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_LOGIN);
		this.showRegisterScreen();
	}

	private void OnButtonSendRegistration()
	{
		this.CloseErrorScreen();
		this.sendRegistration();
	}

	private void OnButtonShowPrivacyScreen()
	{
		this.CloseErrorScreen();
		this.showPrivacyScreen();
	}

	/// <summary>
	/// Every link and screen object is switched twice; the second set of calls runs last, so the
	/// section ends with the Android link and Android screen shown and the iPhone and web items
	/// hidden.
	/// </summary>
	private void OnButtonLandwirtApp()
	{
		this.CloseErrorScreen();
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_landwirtapp");
		this.labelTop2.text = LocaCodes.Get(LocaCodes.OPTIONSMENU_TOP_2_LANDWIRTAPP);
		this.SetOptionsSectionVisible(OptionsSection.LandwirtApp);

		// init section
		this.link_iphone.SetActive(false);
		this.link_android.SetActive(false);
		this.texture_screen_iphone.SetActive(false);
		this.texture_screen_android.SetActive(false);
		this.link_web_iphone.SetActive(true);
		this.link_web_android.SetActive(true);
		this.texture_screen_web.SetActive(true);

		this.link_iphone.SetActive(false);
		this.link_android.SetActive(true);
		this.texture_screen_iphone.SetActive(false);
		this.texture_screen_android.SetActive(true);
		this.link_web_iphone.SetActive(false);
		this.link_web_android.SetActive(false);
		this.texture_screen_web.SetActive(false);
	}
	#endregion

	#region
	/// <summary>
	/// Shows only the requested section and marks its tab as pressed; every other registered
	/// section is hidden and its tab reset.
	/// </summary>
	private void SetOptionsSectionVisible(OptionsSection section)
	{
		foreach(OptionsSection oSection in this.optionSections.Keys)
		{
			// A null section object is skipped, so its button keeps whatever collider and sprite
			// state it had.
			if(this.optionSections[oSection] != null)
			{
				if(oSection == section)
				{
					GOActivator.SetActiveRecursively(this.optionSections[oSection], true);
					// Turning off the collider of the active tab stops it being clicked again
					// while already shown.
					this.sectionButtons[oSection].GetComponent<BoxCollider>().enabled = false;
					// The pressed-state child is looked up as "sprite_down" or, failing that,
					// "sprite_dow"; a button with neither gets no sprite change. Depth 10 draws it
					// above the normal sprite, depth 2 below.
					if(this.sectionButtons[oSection].transform.FindChild("sprite_down") != null)
					{
						GOActivator.SetActiveRecursively(this.sectionButtons[oSection].transform.FindChild("sprite_down").GetComponent<UISprite>().gameObject, true);
						this.sectionButtons[oSection].transform.FindChild("sprite_down").GetComponent<UISprite>().depth = 10;
					}
					else if(this.sectionButtons[oSection].transform.FindChild("sprite_dow") != null)
					{
						GOActivator.SetActiveRecursively(this.sectionButtons[oSection].transform.FindChild("sprite_dow").GetComponent<UISprite>().gameObject, true);
						this.sectionButtons[oSection].transform.FindChild("sprite_dow").GetComponent<UISprite>().depth = 10;
					}
				}
				else
				{
					// Non-selected tabs get their collider back so they can be clicked to switch
					// sections.
					this.sectionButtons[oSection].GetComponent<BoxCollider>().enabled = true;
					GOActivator.SetActiveRecursively(this.optionSections[oSection], false);
					if(this.sectionButtons[oSection].transform.FindChild("sprite_down") != null)
					{
						GOActivator.SetActiveRecursively(this.sectionButtons[oSection].transform.FindChild("sprite_down").GetComponent<UISprite>().gameObject, false);
						this.sectionButtons[oSection].transform.FindChild("sprite_down").GetComponent<UISprite>().depth = 2;
					}
					else if(this.sectionButtons[oSection].transform.FindChild("sprite_dow") != null)
					{
						GOActivator.SetActiveRecursively(this.sectionButtons[oSection].transform.FindChild("sprite_dow").GetComponent<UISprite>().gameObject, false);
						this.sectionButtons[oSection].transform.FindChild("sprite_dow").GetComponent<UISprite>().depth = 2;
					}
				}
			}
		}
	}
	#endregion

	#region section instructions
	public GameObject instructions;
	public GameObject instructionButtonsHolder;
	public GameObject instructionSide1;
	public GameObject instructionSide2;
	public GameObject instructionSide3;
	public GameObject instructionSide4;
	public GameObject instructionSide5;
	public GameObject instructionSide6;

	public UITexture textureScreenInstructions;

	/// <summary>
	/// Instruction page buttons ordered by page index; filled once on the first
	/// StartInstructionsMenu and reused afterwards.
	/// </summary>
	private List<ButtonController> sideButtons = new List<ButtonController>();
	public List<Texture> texturesInstructions = new List<Texture>();

	/// <summary>
	/// Wires up the page buttons under instructionButtonsHolder on first use, then opens page 0.
	/// </summary>
	private void StartInstructionsMenu()
	{
		// An empty list means setup has not happened yet; later calls only show page 0 again.
		if(this.sideButtons.Count == 0)
		{
			Dictionary<int, ButtonController> tmpSideButtons = new Dictionary<int, ButtonController>();
			for(int i = 0; i < this.instructionButtonsHolder.transform.childCount; i++)
			{
				// Each child's name must be an integer page index; a non-numeric name throws
				// FormatException and two children with the same number throw on Add.
				tmpSideButtons.Add(int.Parse(this.instructionButtonsHolder.transform.GetChild(i).gameObject.name), this.instructionButtonsHolder.transform.GetChild(i).GetComponent<ButtonController>());
			}

			// Reads keys 0 to Count-1, so child names must run from 0 without gaps; names 0, 1, 3
			// would throw KeyNotFoundException at j = 2.
			for(int j = 0; j < tmpSideButtons.Count; j++)
			{
				this.sideButtons.Add(tmpSideButtons[j]);
				ButtonController sideButton = this.sideButtons[this.sideButtons.Count - 1];
				sideButton.eventReceiver = this.gameObject;
				sideButton.functionButtonUp = "OnInstructionButtonSide";
				// Each button calls OnInstructionButtonSide on button-up with its own page index
				// as the argument, parsed again from the object name.
				sideButton.SetObjectPassedToReceiver(int.Parse(sideButton.gameObject.name));

				BoxCollider collider = NGUITools.AddWidgetCollider(sideButton.gameObject);
				// Replaces the collider size NGUITools computed from the widget with a fixed
				// 102-unit cube.
				collider.size = new Vector3(102, 102, 102);
			}
		}

		// Page 0 is always shown when the instructions tab opens, regardless of which page was
		// open before.
		OnInstructionButtonSide(0);
	}

	/// <summary>
	/// Shows one instruction page by index: picks its picture, marks its button active and switches
	/// on its content object.
	/// </summary>
	private void OnInstructionButtonSide(int side)
	{
		bool isWebVersion = true;
		isWebVersion = false;

		// With isWebVersion false, only textures named "instruction_mobile_N" match and the mobile
		// texts are applied.
		Texture tex = null;
		foreach(Texture texture in this.texturesInstructions)
		{
			// Texture names are 1-based while side is 0-based: side 2 matches
			// "instruction_mobile_3". The first matching texture in the list wins.
			if((texture.name == "instruction_web_" + (side + 1) && isWebVersion) || (texture.name == "instruction_mobile_" + (side + 1) && !isWebVersion))
			{
				tex = texture;
				break;
			}
		}
		// The picture is hidden first and shown again only when a matching texture exists, so a
		// page without one shows no stale image.
		this.textureScreenInstructions.gameObject.SetActive(false);

		if(tex != null)
		{
			this.textureScreenInstructions.gameObject.SetActive(true);
			this.textureScreenInstructions.material.mainTexture = tex;
		}

		// Each button needs "sprite_active" and "sprite_inactive" children; only the button at
		// index side gets its active sprite.
		for(int i = 0; i < this.sideButtons.Count; i++)
		{
			if(side == i)
			{
				GOActivator.SetActiveRecursively(this.sideButtons[i].transform.FindChild("sprite_active").gameObject, true);
				GOActivator.SetActiveRecursively(this.sideButtons[i].transform.FindChild("sprite_inactive").gameObject, false);
			}
			else
			{
				GOActivator.SetActiveRecursively(this.sideButtons[i].transform.FindChild("sprite_active").gameObject, false);
				GOActivator.SetActiveRecursively(this.sideButtons[i].transform.FindChild("sprite_inactive").gameObject, true);
			}
		}

		// Six fixed page objects; an index outside 0 to 5 hides all of them.
		this.instructionSide1.SetActive(side == 0);
		this.instructionSide2.SetActive(side == 1);
		this.instructionSide3.SetActive(side == 2);
		this.instructionSide4.SetActive(side == 3);
		this.instructionSide5.SetActive(side == 4);
		this.instructionSide6.SetActive(side == 5);

		SetLocaTextInstructions(isWebVersion);
	}

	/// <summary>
	/// Writes the generic texts to all six pages, then overwrites pages 1 to 4 with mobile variants
	/// when isWebVersion is false; pages 5 and 6 keep the generic text in both modes.
	/// </summary>
	private void SetLocaTextInstructions(bool isWebVersion)
	{
		instructionSide1.transform.FindChild("label_head").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS1_HEAD);
		instructionSide1.transform.FindChild("label_text").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS1_TEXT);

		instructionSide2.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS2_TEXT1);
		instructionSide2.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS2_TEXT2);
		instructionSide2.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS2_TEXT3);
		instructionSide2.transform.FindChild("label_text_4").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS2_TEXT4);

		instructionSide3.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS3_TEXT1);
		instructionSide3.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS3_TEXT2);
		instructionSide3.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS3_TEXT3);

		instructionSide4.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS4_TEXT1);
		instructionSide4.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS4_TEXT2);
		instructionSide4.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS4_TEXT3);

		instructionSide5.transform.FindChild("label_text").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS5_TEXT);
		instructionSide6.transform.FindChild("label_text").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS6_TEXT);

		if(!isWebVersion)
		{
			instructionSide1.transform.FindChild("label_head").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_1_HEAD);
			instructionSide1.transform.FindChild("label_text").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_1_TEXT);
			
			instructionSide2.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT1);
			instructionSide2.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT2);
			instructionSide2.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT3);
			instructionSide2.transform.FindChild("label_text_4").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT4);
			
			instructionSide3.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT1);
			instructionSide3.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT2);
			instructionSide3.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT3);
			
			instructionSide4.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT1);
			instructionSide4.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT2);
			instructionSide4.transform.FindChild("label_text_3").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT3);
		}
	}
	#endregion

	#region section copyright
	public GameObject copyright;
	public UITexture textureScreenCopyright;
	

	public List<Texture> texturesCopyright = new List<Texture>();
	public Shader defaultShader;

	private void StartCopyrightMenu()
	{
		this.textureScreenCopyright.material.mainTexture = this.texturesCopyright[0];

		// set Label-Texts
		this.copyright.transform.FindChild("label_text_1").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_COPYRIGHT_TEXT1);
		this.copyright.transform.FindChild("label_text_2").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.OPTIONS_COPYRIGHT_TEXT2);
	}
	#endregion

	#region highscore
	public GameObject highscores;

	public UILabel labelLevel1Title;
	public UILabel labelLevel2Title;
	public UILabel labelLevel3Title;
	public UILabel labelLevelBonusTitle;
	public UILabel labelStageTitle;
	public UILabel labelButtonNewRegistration;
	public UILabel labelButtonNewLogin;
	public UILabel labelSumPointsTitle;

	public UILabel labelLevel1;
	public UILabel labelLevel2;
	public UILabel labelLevel3;
	public UILabel labelLevelBonus;
	public UILabel labelStage;
	public UILabel labelSumPoints;

	public GameObject errorScreen;

	/// <summary>
	/// Rebuilds the personal score table: one row per available stage with times for three levels,
	/// a bonus value, the stage number and a total.
	/// </summary>
	private void StartHighscoreMenu()
	{
		this.labelLevel1Title.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_LEVEL_1);
		this.labelLevel2Title.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_LEVEL_2);
		this.labelLevel3Title.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_LEVEL_3);
		this.labelLevelBonusTitle.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_LEVEL_BONUS);
		this.labelStageTitle.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_STAGE);
		this.labelSumPointsTitle.text = LocaCodes.Get(LocaCodes.HIGHSCORE_TOP_TOTAL);
		
		// Instantiate names copies "<name>(Clone)", so this removes the rows from a previous call
		// while keeping the templates. Clones are removed only from labelLevel1's parent, so the
		// other column templates are expected to share that parent.
		for(int i = this.labelLevel1.transform.parent.childCount - 1; i >= 0; i--)
		{
			if(this.labelLevel1.transform.parent.GetChild(i).gameObject.name.Contains("(Clone)"))
				Destroy(this.labelLevel1.transform.parent.GetChild(i).gameObject);
		}

		// Row i holds stage i+1; the templates themselves are not counted as rows.
		for(int i = 0; i < OfflineGameSettings.availableStages; i++)
		{
			// create first level labels
			GameObject currentLabelL1 = Instantiate(this.labelLevel1.gameObject) as GameObject;
			currentLabelL1.transform.parent = this.labelLevel1.transform.parent;
			// Each row sits 25 units below the previous one, starting at the template's own
			// position: row 0 at y, row 2 at y - 50.
			currentLabelL1.transform.localPosition = new Vector3(this.labelLevel1.transform.localPosition.x, this.labelLevel1.transform.localPosition.y - 25 * i, this.labelLevel1.transform.localPosition.z);
			currentLabelL1.transform.localScale = this.labelLevel1.transform.localScale;
			UILabel userLabelL1 = currentLabelL1.GetComponent<UILabel>();
			// The key is playerPrefNameScoreStage with "%1" replaced by the stage number and the
			// level number appended. A missing key reads as 0 and is shown as "-"; any other value
			// goes through GetTimeFormat.
			if(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 1) == 0)
				userLabelL1.text = "-";
			else
				userLabelL1.text = GetTimeFormat(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 1));

			// create second level labels
			GameObject currentLabelL2 = Instantiate(this.labelLevel2.gameObject) as GameObject;
			currentLabelL2.transform.parent = this.labelLevel2.transform.parent;
			currentLabelL2.transform.localPosition = new Vector3(this.labelLevel2.transform.localPosition.x, this.labelLevel2.transform.localPosition.y - 25 * i, this.labelLevel2.transform.localPosition.z);
			currentLabelL2.transform.localScale = this.labelLevel2.transform.localScale;
			UILabel userLabelL2 = currentLabelL2.GetComponent<UILabel>();
			if(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 2) == 0)
				userLabelL2.text = "-";
			else
				userLabelL2.text = GetTimeFormat(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 2));
			
			// create third level labels
			GameObject currentLabelL3 = Instantiate(this.labelLevel3.gameObject) as GameObject;
			currentLabelL3.transform.parent = this.labelLevel3.transform.parent;
			currentLabelL3.transform.localPosition = new Vector3(this.labelLevel3.transform.localPosition.x, this.labelLevel3.transform.localPosition.y - 25 * i, this.labelLevel3.transform.localPosition.z);
			currentLabelL3.transform.localScale = this.labelLevel3.transform.localScale;
			UILabel userLabelL3 = currentLabelL3.GetComponent<UILabel>();
			if(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 3) == 0)
				userLabelL3.text = "-";
			else
				userLabelL3.text = GetTimeFormat(PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 3));
			
			// create bonus labels
			GameObject currentLabelBonus = Instantiate(this.labelLevelBonus.gameObject) as GameObject;
			currentLabelBonus.transform.parent = this.labelLevelBonus.transform.parent;
			currentLabelBonus.transform.localPosition = new Vector3(this.labelLevelBonus.transform.localPosition.x, this.labelLevelBonus.transform.localPosition.y - 25 * i, this.labelLevelBonus.transform.localPosition.z);
			currentLabelBonus.transform.localScale = this.labelLevelBonus.transform.localScale;
			UILabel userLabelBonus = currentLabelBonus.GetComponent<UILabel>();
			// Bonus is read as an int from the same stage key with "BONUS" appended and shown as a
			// plain number, or "-" when 0.
			if(PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + "BONUS") == 0)
				userLabelBonus.text = "-";
			else
				userLabelBonus.text =  PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + "BONUS").ToString();
			
			// create stage labels
			GameObject currentLabelStage = Instantiate(this.labelStage.gameObject) as GameObject;
			currentLabelStage.transform.parent = this.labelStage.transform.parent;
			currentLabelStage.transform.localPosition = new Vector3(this.labelStage.transform.localPosition.x, this.labelStage.transform.localPosition.y - 25 * i, this.labelStage.transform.localPosition.z);
			currentLabelStage.transform.localScale = this.labelStage.transform.localScale;
			UILabel userLabelStage = currentLabelStage.GetComponent<UILabel>();
			// The stage column shows the 1-based stage number.
			userLabelStage.text = (i+1).ToString();
			
			// create total score labels
			GameObject currentLabelTotal = Instantiate(this.labelSumPoints.gameObject) as GameObject;
			currentLabelTotal.transform.parent = this.labelSumPoints.transform.parent;
			currentLabelTotal.transform.localPosition = new Vector3(this.labelSumPoints.transform.localPosition.x, this.labelSumPoints.transform.localPosition.y - 25 * i, this.labelSumPoints.transform.localPosition.z);
			currentLabelTotal.transform.localScale = this.labelSumPoints.transform.localScale;
			UILabel userLabelTotal = currentLabelTotal.GetComponent<UILabel>();
			float  currentStageScore = 0;
				currentStageScore += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 1) > 0) ? UserDataSynchronizer.defaultTimeLvl1[LevelManager.SelectedStageNr - 1] : 0;
				currentStageScore += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 2) > 0) ? UserDataSynchronizer.defaultTimeLvl2[LevelManager.SelectedStageNr - 1] : 0;
				currentStageScore += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 3) > 0) ? UserDataSynchronizer.defaultTimeLvl3[LevelManager.SelectedStageNr - 1] : 0;
			
			var totalNumber = 0f;
				totalNumber += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 1) > UserDataSynchronizer.defaultTimeLvl1[LevelManager.SelectedStageNr - 1]) ? UserDataSynchronizer.defaultTimeLvl1[LevelManager.SelectedStageNr - 1] : PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 1);
				totalNumber += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 2) > UserDataSynchronizer.defaultTimeLvl1[LevelManager.SelectedStageNr - 1]) ? UserDataSynchronizer.defaultTimeLvl2[LevelManager.SelectedStageNr - 1] : PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 2);
				totalNumber += (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 3) > UserDataSynchronizer.defaultTimeLvl1[LevelManager.SelectedStageNr - 1]) ? UserDataSynchronizer.defaultTimeLvl3[LevelManager.SelectedStageNr - 1] : PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", (i+1).ToString()) + 3);

			// The displayed total comes from UserDataSynchronizer.CalculateStageScores with the
			// 0-based stage index i.
			userLabelTotal.text = UserDataSynchronizer.Instance.CalculateStageScores(i);
		}
	}

	/// <summary>
	/// Formats seconds as "MM:SS:CC" with two-digit zero padding. Example: 125.678 gives min 2, sec
	/// 125 % 60 = 5, hundredths round(0.678 * 100) = 68, so "02:05:68".
	/// </summary>
	private string GetTimeFormat(float time)
	{
		int min = (int)(time / 60);
		int sec = ((int)time % 60);
		// Hundredths are rounded rather than truncated, so the value ranges from 0 to 100.
		int msec = (int)Mathf.Round((time - Mathf.Floor(time)) * 100);

		// Padding adds a single "0" only to values below 10; minutes of 100 or more print with
		// three digits.
		return string.Empty + ((min > 9) ? "" + min : "0" + min) + ":" + ((sec > 9) ? "" + sec : "0" + sec) + ":" + ((msec > 9) ? "" + msec: "0" + msec);
	}

	private void OnButtonNewRegistration()
	{

	}
	#endregion

	#region Halloffame 
	public GameObject halloffame;

	public GameObject halloffameMenu;
	
	public UILabel labelHalloffameRank;
	public UILabel labelHalloffameUsername;
	public UILabel labelHalloffamePoints;

	public UILabel labelTopHalloffameRank;
	public UILabel labelTopHalloffameUsername;
	public UILabel labelTopHalloffamePoints;

	public UILabel labelOwnHalloffameRank;
	public UILabel labelOwnHalloffameUsername;
	public UILabel labelOwnHalloffamePoints;

	public GameObject highscoreBg;
	public GameObject screenLoginfirst;

	/// <summary>
	/// Static, so the logged-in state is shared by every instance of this menu and survives
	/// recreating it.
	/// </summary>
	public static bool playerIsLoggedIn = false;

	/// <summary>
	/// When the player is not logged in, shows only the login-first notice; otherwise shows the
	/// list and background and requests the scores.
	/// </summary>
	private void StartHalloffameMenu()
	{
		if(!playerIsLoggedIn)
		{
			this.screenLoginfirst.SetActive(true);
			this.halloffameMenu.SetActive(false);
			this.highscoreBg.SetActive(false);

			screenLoginfirst.transform.FindChild("Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.HALLOFFAME_LOGINFIRST);
		}
		else
		{
			this.screenLoginfirst.SetActive(false);
			this.halloffameMenu.SetActive(true);
			this.highscoreBg.SetActive(true);
			this.ShowHalloffame();
		}
	}

	/// <summary>
	/// Makes the list visible and asks UserDataSynchronizer for the scores; the rows are filled by
	/// ParseHighscores, which takes the raw response string.
	/// </summary>
	public void ShowHalloffame()
	{
		this.halloffameMenu.SetActive(true);
		UserDataSynchronizer.Instance.GetHighscore();
	}

	private string getHighscoreUrl = "/_gethighscore_user.php?";

	/// <summary>
	/// Expects "name#points#third#name#points#third...&amp;key=ownRank&amp;key=ownPoints". The raw
	/// string needs at least three '&amp;'-separated parts, the second and third each containing
	/// '=', or an index exception is thrown.
	/// </summary>
	public void ParseHighscores(string rawHighscores)
	{
		Debug.Log("PARSE HIGHSCORES: " + rawHighscores);

		this.labelTopHalloffameRank.text = LocaCodes.Get(LocaCodes.HALLOFFAME_TOP_RANK);
		this.labelTopHalloffameUsername.text = LocaCodes.Get(LocaCodes.HALLOFFAME_TOP_USERNAME);
		this.labelTopHalloffamePoints.text = LocaCodes.Get(LocaCodes.HALLOFFAME_TOP_POINTS);

		// Only the part before the first '&' holds the ranking; its fields are split on '#'.
		string[] ranks = rawHighscores.Split('&')[0].Split('#');
		List<string> rankFields = new List<string>(ranks);
		List<string> dataList = new List<string>();

		// Groups fields in threes: the first starts an entry, the second is appended after '#',
		// the third is dropped and the counter resets. Example: "anna#120#x#ben#90#y" gives
		// "anna#120" and "ben#90".
		int count = 0;
		foreach(string rankField in rankFields)
		{
			switch(count)
			{
				case 0:
					dataList.Add(rankField);
					break;
				case 1:
					dataList[dataList.Count - 1] += "#" + rankField;
					break;
				case 2:
					count = -1;
					break;
				default:
					break;
			}
			count++;
		}

		// Removes the rows built by an earlier call, scanning backwards over the children of the
		// rank template's parent.
		for(int i = this.labelHalloffameRank.transform.parent.childCount - 1; i >= 0; i--)
		{
			if(this.labelHalloffameRank.transform.parent.GetChild(i).gameObject.name.Contains("(Clone)"))
				Destroy(this.labelHalloffameRank.transform.parent.GetChild(i).gameObject);
		}
		int rankView = 1;
		int x = 0;
		foreach(string str in dataList)
		{
			// An entry without a '#', such as the empty field left by a trailing '#', ends the
			// list; later entries are not shown.
			if(str.Split('#').Length <= 1)
			{
				break;
			}
			// create rank label
			GameObject currentLabelRank = Instantiate(this.labelHalloffameRank.gameObject) as GameObject;
			currentLabelRank.transform.parent = this.labelHalloffameRank.transform.parent;
			// x counts created rows, so row x is placed 25 * x units below the templates; ranks
			// are numbered from 1 in list order.
			currentLabelRank.transform.localPosition = new Vector3(this.labelHalloffameRank.transform.localPosition.x, this.labelHalloffameRank.transform.localPosition.y - 25 * x, this.labelHalloffameRank.transform.localPosition.z);
			currentLabelRank.transform.localScale = this.labelHalloffameRank.transform.localScale;
			UILabel userLabelRank = currentLabelRank.GetComponent<UILabel>();
			userLabelRank.text = rankView.ToString();
			rankView++;

			// create username label
			GameObject currentLabelUsername = Instantiate(this.labelHalloffameUsername.gameObject) as GameObject;
			currentLabelUsername.transform.parent = this.labelHalloffameUsername.transform.parent;
			currentLabelUsername.transform.localPosition = new Vector3(this.labelHalloffameUsername.transform.localPosition.x, this.labelHalloffameUsername.transform.localPosition.y - 25 * x, this.labelHalloffameUsername.transform.localPosition.z);
			currentLabelUsername.transform.localScale = this.labelHalloffameUsername.transform.localScale;
			UILabel userLabelUsername = currentLabelUsername.GetComponent<UILabel>();
			userLabelUsername.text = str.Split('#')[0];

			// create points label
			GameObject currentLabelPoints = Instantiate(this.labelHalloffamePoints.gameObject) as GameObject;
			currentLabelPoints.transform.parent = this.labelHalloffamePoints.transform.parent;
			currentLabelPoints.transform.localPosition = new Vector3(this.labelHalloffamePoints.transform.localPosition.x, this.labelHalloffamePoints.transform.localPosition.y - 25 * x, this.labelHalloffamePoints.transform.localPosition.z);
			currentLabelPoints.transform.localScale = this.labelHalloffamePoints.transform.localScale;
			UILabel userLabelPoints = currentLabelPoints.GetComponent<UILabel>();
			userLabelPoints.text = str.Split('#')[1];
			x ++;
		}
		
		// The templates stay in place as the first row position, so their own text is cleared to
		// avoid an extra visible row.
		this.labelHalloffameRank.text = string.Empty;
		this.labelHalloffamePoints.text = string.Empty;
		this.labelHalloffameUsername.text = string.Empty;

		// Own rank and points are the text after the first '=' in the second and third '&' parts;
		// the username comes from PlayerPrefs, not from the response.
		this.labelOwnHalloffameRank.text = rawHighscores.Split('&')[1].Split('=')[1];
		this.labelOwnHalloffamePoints.text= rawHighscores.Split('&')[2].Split('=')[1];
		this.labelOwnHalloffameUsername.text= PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername);

	}

	/// <summary>
	/// Shows the message as the label of the error screen's button; every handler calls
	/// CloseErrorScreen first, so an error stays visible only until the next action.
	/// </summary>
	public void ShowErrorScreen(string errorMessage)
	{
		this.errorScreen.GetComponent<ButtonController>().SetButtonLabelText(errorMessage);
		this.errorScreen.SetActive(true);
	}

	public void CloseErrorScreen()
	{
		this.errorScreen.SetActive(false);
	}

	public void OnOpenLink()
	{
		// Opens the mail client with a "mailto:" address taken from UserDataSynchronizer.
		Application.OpenURL("mailto:" + UserDataSynchronizer.destinationMailtoLink);
	}

	public void OnButtonGalritorCx()
	{
		Application.OpenURL("http://www.studio.example");
	}

	public void OnButtonAppIphone()
	{
		Application.OpenURL("https://itunes.apple.com/at/app/sample-app/id000000000?mt=8");
	}

	public void OnButtonAppAndroid()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}

	#endregion

	#region LogIn
	public GameObject loginMenu;
	public UILabel usersLabelLoginText1;
	public UILabel usersLabelLoginText2;
	public UILabel usersLabelLoginUsername;
	public UILabel usersLabelLoginPassword;
	public ButtonController usersButtonLogin;
	public ButtonController usersButtonRegister;
	public UIInput usersInputLoginUsername;
	public UIInput usersInputLoginPassword;

	/// <summary>
	/// Replaces "%1" in the success text with the stored username; only the first intro label
	/// changes.
	/// </summary>
	public void ShowTextLoggedIn()
	{
		this.usersLabelLoginText1.text = LocaCodes.Get(LocaCodes.LOGIN_TEXT_SUCCESS).Replace("%1", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername));
		Debug.Log("ENTERED TEXT SUCESS: " + LocaCodes.Get(LocaCodes.LOGIN_TEXT_SUCCESS).Replace("%1", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername)));
	}

	/// <summary>
	/// Resets the users section to the login form with localized labels, filling the inputs from
	/// PlayerPrefs when possible.
	/// </summary>
	private void ShowLoginScreen()
	{
		this.users.SetActive(true);
		this.registerMenu.SetActive(false);
		this.privacyScreen.SetActive(false);

		this.usersLabelLoginText1.text = LocaCodes.Get(LocaCodes.LOGIN_TEXT_1);
		this.usersLabelLoginText2.text = LocaCodes.Get(LocaCodes.LOGIN_TEXT_2);
		this.usersLabelLoginUsername.text = LocaCodes.Get(LocaCodes.LOGIN_LABEL_USER);
		this.usersLabelLoginPassword.text = LocaCodes.Get(LocaCodes.LOGIN_LABEL_PASSWORD);
		this.usersButtonLogin.SetButtonLabelText(LocaCodes.Get(LocaCodes.LOGIN_BUTTON_LOGIN));
		this.usersButtonRegister.SetButtonLabelText(LocaCodes.Get(LocaCodes.LOGIN_BUTTON_REGISTER));

		// if inputfields are empty --> set DefaultText
		if(this.usersInputLoginUsername.text == string.Empty)
		{
			// Only runs when the username input is empty, so text the player already typed is
			// kept. Without a stored name both fields get placeholder texts; otherwise both are
			// filled from the stored values.
			if(string.IsNullOrEmpty(PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername)))
			{
				this.usersInputLoginUsername.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.LOGIN_INPUT_USER));
				this.usersInputLoginPassword.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.LOGIN_INPUT_PASSWORD));
			}
			else
			{
				this.usersInputLoginUsername.text = PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername);
				this.usersInputLoginPassword.text = PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNamePassword);
				this.usersInputLoginPassword.selected = true;
				this.usersInputLoginPassword.selected = false;
			}
		}

		// Registration placeholders are set here as well, so they are in place before the
		// registration form is opened.
		this.inputUsername.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.REGISTER_INPUT_USERNAME));
		this.inputPassword1.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.REGISTER_INPUT_PASSWORD_1));
		this.inputPassword2.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.REGISTER_INPUT_PASSWORD_2));
		this.inputEmail.GetComponent<InputFieldImprovement>().SetDefaultText(LocaCodes.Get(LocaCodes.REGISTER_INPUT_EMAIL));
	}
	#endregion

	#region Register
	public GameObject registerMenu;
	public UILabel labelUsername;
	public UILabel labelPassword;
	public UILabel labelEmail;
	public UIInput inputUsername;
	public UIInput inputPassword1;
	public UIInput inputPassword2;
	public UIInput inputEmail;
	public ButtonController buttonPrivacy;
	public ButtonController buttonBack;
	public ButtonController buttonSend;
	public UICheckbox checkboxSendMag;
	public UICheckbox checkboxSendMag2;
	public UILabel labelCheckboxSendMag;
	/// <summary>
	/// Controls whether the second newsletter checkbox is shown and sent; starts false.
	/// </summary>
	private bool secondNewsletterCheckboxActive = false;
	
	/// <summary>
	/// Swaps the login form for the registration form, sets its localized labels and arranges the
	/// newsletter checkboxes.
	/// </summary>
	private void showRegisterScreen()
	{
		this.registerMenu.SetActive(true);
		this.loginMenu.SetActive(false);
		this.privacyScreen.SetActive(false);
		
		this.labelUsername.text = LocaCodes.Get(LocaCodes.REGISTER_LABEL_USERNAME);
		this.labelPassword.text = LocaCodes.Get(LocaCodes.REGISTER_LABEL_PASSWORD);
		this.labelEmail.text = LocaCodes.Get(LocaCodes.REGISTER_LABEL_EMAIL);
		this.buttonPrivacy.SetButtonLabelText(LocaCodes.Get(LocaCodes.REGISTER_BUTTON_PRIVACY));
		this.buttonBack.SetButtonLabelText(LocaCodes.Get(LocaCodes.REGISTER_BUTTON_BACK));
		this.buttonSend.SetButtonLabelText(LocaCodes.Get(LocaCodes.REGISTER_BUTTON_SEND));
		this.labelCheckboxSendMag.text = LocaCodes.Get(LocaCodes.REGISTER_BUTTON_SENDMAG);
		// With the flag on, the second checkbox is shown with its own label; with it off, the
		// first checkbox is moved to a fixed local y of -88.5, keeping its x and z.
		if(this.secondNewsletterCheckboxActive)
		{
			this.checkboxSendMag2.gameObject.SetActive(true);
			this.checkboxSendMag2.transform.FindChild("Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.REGISTER_BUTTON_SENDMAG_2);
		}
		else
		{
			this.checkboxSendMag.transform.localPosition = new Vector3(this.checkboxSendMag.transform.localPosition.x, -88.5f, this.checkboxSendMag.transform.localPosition.z);
		}
	}

	#endregion

	#region PrivacyScreen
	public GameObject privacyScreen;
	public UILabel labelPrivacyText;
	public ButtonController buttonBackToRegistration;

	/// <summary>
	/// Hides the registration, login and hall-of-fame forms and shows the localized privacy text
	/// with a back button.
	/// </summary>
	private void showPrivacyScreen()
	{
		this.registerMenu.SetActive(false);
		this.loginMenu.SetActive(false);
		this.halloffameMenu.SetActive(false);
		this.privacyScreen.SetActive(true);
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_datenschutzxy");
		this.labelPrivacyText.text = LocaCodes.Get(LocaCodes.PRIVACY_TEXT);
		this.buttonBackToRegistration.SetButtonLabelText(LocaCodes.Get(LocaCodes.REGISTER_BUTTON_BACK));
	}

	/// <summary>
	/// Checks the registration inputs in a fixed order and stops at the first failure, so only one
	/// error message is shown at a time.
	/// </summary>
	private void sendRegistration()
	{
		// An input still equal to its localized placeholder counts as empty, since the placeholder
		// is compared as the field's text.
		if(string.IsNullOrEmpty(this.inputUsername.text) || this.inputUsername.text == LocaCodes.Get(LocaCodes.REGISTER_INPUT_USERNAME))
		{
			Debug.Log("ERROR USERNAME: " + string.IsNullOrEmpty(this.inputUsername.text) + " " + (this.inputUsername.text == LocaCodes.Get(LocaCodes.REGISTER_INPUT_USERNAME)));
			this.ShowErrorScreen(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_USERNAME));
			return;
		}
		if(string.IsNullOrEmpty(this.inputPassword1.text) || this.inputPassword1.text == LocaCodes.Get(LocaCodes.REGISTER_INPUT_PASSWORD_1))
		{
			this.ShowErrorScreen(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_PASSWORD));
			return;
		}
		// The email must be non-empty, not the placeholder, free of spaces and contain '@': "a
		// b@c" fails, "ab@c" passes.
		if(string.IsNullOrEmpty(this.inputEmail.text) || this.inputEmail.text == LocaCodes.Get(LocaCodes.REGISTER_INPUT_EMAIL) || this.inputEmail.text.Contains(" ") || !this.inputEmail.text.Contains("@"))
		{
			this.ShowErrorScreen(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_EMAIL));
			return;
		}
		// Password match is checked last, so an empty first password reports the missing-password
		// error, not a mismatch.
		if(this.inputPassword1.text != this.inputPassword2.text)
		{
			this.ShowErrorScreen(LocaCodes.Get(LocaCodes.ERROR_REGISTER_PASSWORD_WRONG));
			return;
		}

		Debug.Log("ADD NEW USER!");
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_send_registration");

		// Checkbox states are sent as lowercase "true" or "false"; the second is always "false"
		// while its checkbox is not in use.
		string secondCheckbox = "false";
		if(this.secondNewsletterCheckboxActive)
			secondCheckbox = this.checkboxSendMag2.isChecked.ToString().ToLower();

		UserDataSynchronizer.Instance.RegisterUser(this.inputUsername.text, this.inputPassword1.text, this.inputEmail.text, this.checkboxSendMag.isChecked.ToString().ToLower(), secondCheckbox);
	}
	#endregion
}
