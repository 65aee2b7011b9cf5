/*
 * Runs the main menu and the tractor and level choice that follows it. The three menu buttons get
 * colliders and ButtonController callbacks wired back to this object. They swap between off and on
 * textures, and on release either open the options section or store the racing type and switch to
 * tractor selection. Tractor selection builds, once, brand-keyed models, path tweens, wheel tweens
 * and a row of logo buttons cloned from a template; picking a brand moves the shown model out and
 * the new one in, with GUI input off until the arrival callback. Clicking the model leads to level
 * selection, and a level button loads a numbered scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SectionMainmenu : AbstractGuiSection {
	public GameObject menuCareer;
	public GameObject menuFastRace;
	public GameObject menuTraining;
	public Texture textureMenuCareerOff;
	public Texture textureMenuCareerOn;
	public Texture textureMenuFastraceOff;
	public Texture textureMenuFastraceOn;
	public Texture textureMenuTrainingOff;
	public Texture textureMenuTrainingOn;
	public UISprite spriteLogoTraktor;
	private UILabel labelButtonCareer;
	private UILabel labelButtonFastRace;
	private UILabel labelButtonTraining;
	public ButtonController buttonHome;
	public GameObject traktorSelectionLogos;
	public GameObject sectionOptions;
	public UITexture logoReseller;


	private bool initialisationDone;
	private bool resellerLogoLoaded;
	private bool traktorOutside;
	public Transform traktorSelectionParent;
	public GameObject traktorSelectionTip1;
	public GameObject traktorSelectionTip2;
	/// <summary>
	/// Counts every call to OnButtonTraktorSelected, including the automatic first one from
	/// StartTraktorSelection, so the user's first own pick is already the second; from then on tip
	/// 1 is hidden and tip 2 appears after arrival.
	/// </summary>
	private int countTimesSelectionChanged;
	/// <summary>
	/// Per button, index 0 holds the off texture and index 1 the on texture; filled once in
	/// InitialiseGui.
	/// </summary>
	private Dictionary<MainmenuButtons, Texture[]> guiTextures = new Dictionary<MainmenuButtons, Texture[]>();
	private Dictionary<MainmenuButtons, GameObject> mainMenuButtons = new Dictionary<MainmenuButtons, GameObject>();
	/// <summary>
	/// Template logo button found by scene path; while null the logo row has not been built, and
	/// once set later StartTraktorSelection calls skip the build.
	/// </summary>
	private GameObject buttonLogo;
	
	/// <summary>
	/// Template whose %1 is replaced by the reseller name in LoadResellerLogo.
	/// </summary>
	private string resellerDestination = "http://reseller.example/rallye/reseller/%1.png";
	
	/// <summary>
	/// The brand-keyed dictionaries below are filled once in StartTraktorSelection; startPosition
	/// is where ResetTraktor puts a model back, and wheelTweensDeselected holds 16 tweens per brand
	/// (four per wheel, four wheels), played both when a model enters and when it leaves.
	/// </summary>
	private Dictionary<SectionPreloader.TraktorBrand, GameObject> traktorModels = new Dictionary<SectionPreloader.TraktorBrand, GameObject>();
	private Dictionary<SectionPreloader.TraktorBrand, iTweenEvent> tweensTraktorSelected = new Dictionary<SectionPreloader.TraktorBrand, iTweenEvent>();
	private Dictionary<SectionPreloader.TraktorBrand, iTweenEvent> tweensTraktorDeselected = new Dictionary<SectionPreloader.TraktorBrand, iTweenEvent>();
	private Dictionary<SectionPreloader.TraktorBrand, Vector3> startPosition = new Dictionary<SectionPreloader.TraktorBrand, Vector3>();
	private Dictionary<SectionPreloader.TraktorBrand, ButtonController> logoButtons = new Dictionary<SectionPreloader.TraktorBrand, ButtonController>();
	private Dictionary<SectionPreloader.TraktorBrand, List<iTweenEvent>> wheelTweensDeselected = new Dictionary<SectionPreloader.TraktorBrand, List<iTweenEvent>>();
	/// <summary>
	/// Set to false in StartTraktorSelection when DEFAULT_FIRMA has no '/', and never set back to
	/// true in this class.
	/// </summary>
	private bool shouldTipsBeDisplayed = true;
	private Transform table;
	/// <summary>
	/// Brand whose logo stays marked; compared as the lower-case enum name against logo sprite
	/// names.
	/// </summary>
	private SectionPreloader.TraktorBrand currentSelectedBrand = SectionPreloader.TraktorBrand.None;
	public GameObject levelSelection;
	public GameObject levelOptions;
	public enum MainmenuButtons {
		FastRace,
		Career,
		Training
	}
	
	/// <summary>
	/// Static, so the choice outlives this instance; StartLevelSelection hands it to level
	/// selection.
	/// </summary>
	private static MainmenuButtons selectedRacingType = MainmenuButtons.Career;
	
	public static MainmenuButtons GetSelectedRacingType{
		get{
			return selectedRacingType;
		}
		set{
			selectedRacingType = value;
		}
	}
	
	
	/// <summary>
	/// Both this and OnGuiSectionEnabled call InitialiseGui behind the flag; a second run would
	/// throw on the duplicate dictionary keys and add second colliders to the buttons.
	/// </summary>
	protected override void SetLocalizedTextData() {
		if(!initialisationDone)InitialiseGui();
	}

	protected override void OnGuiSectionEnabled() {
		if(!initialisationDone)InitialiseGui();
		// Puts every button back on its off texture, so a button left hovered or pressed when the
		// section closed does not reopen highlighted.
		foreach(MainmenuButtons menuButton in mainMenuButtons.Keys){
			mainMenuButtons[menuButton].renderer.material.mainTexture = guiTextures[menuButton][0];
		}
		GOActivator.SetActiveRecursively(traktorSelectionLogos.gameObject, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip1, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip2, false);
		GOActivator.SetActiveRecursively(levelSelection, false);
		GOActivator.SetActiveRecursively(spriteLogoTraktor.gameObject, false);
	}
	
	/// <summary>
	/// Hides the same objects as OnGuiSectionEnabled except the tractor logo sprite, which keeps
	/// its state.
	/// </summary>
	public void MakeGuiInvisible(){
		GOActivator.SetActiveRecursively(traktorSelectionLogos.gameObject, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip1, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip2, false);
		GOActivator.SetActiveRecursively(levelSelection, false);
	}
	
	private void InitialiseGui() {
		
		// Each menu button needs a child named "label" carrying a UILabel.
		labelButtonCareer = this.menuCareer.transform.FindChild ("label").GetComponent<UILabel>();
		labelButtonFastRace = this.menuFastRace.transform.FindChild ("label").GetComponent<UILabel>();
		labelButtonTraining = this.menuTraining.transform.FindChild ("label").GetComponent<UILabel>();

		initialisationDone = true;
		guiTextures.Add(MainmenuButtons.Career, new Texture[]{textureMenuCareerOff, textureMenuCareerOn});
		guiTextures.Add(MainmenuButtons.FastRace, new Texture[]{textureMenuFastraceOff, textureMenuFastraceOn});
		guiTextures.Add(MainmenuButtons.Training, new Texture[]{textureMenuTrainingOff, textureMenuTrainingOn});
		
		mainMenuButtons.Add(MainmenuButtons.Career, menuCareer);
		mainMenuButtons.Add(MainmenuButtons.FastRace, menuFastRace);
		mainMenuButtons.Add(MainmenuButtons.Training, menuTraining);
		// Each button gets a 60 x 1.7 x 18 collider and a ButtonController that calls the named
		// methods on this object, passing the button's enum value; that is how OnMenuButtonDown
		// and the others receive their argument.
		foreach(MainmenuButtons menuButton in mainMenuButtons.Keys){
			BoxCollider bc = mainMenuButtons[menuButton].AddComponent<BoxCollider>();
			bc.size = new Vector3(60.0f, 1.7f, 18.0f);
			ButtonController bctrl = mainMenuButtons[menuButton].AddComponent<ButtonController>();
			bctrl.functionButtonDown = "OnMenuButtonDown";
			bctrl.functionButtonOut = "OnMenuButtonOut";
			bctrl.functionButtonOver = "OnMenuButtonOver";
			bctrl.functionButtonUp = "OnMenuButtonUp";
			bctrl.eventReceiver = this.gameObject;
			bctrl.SetObjectPassedToReceiver(menuButton);
		}
		
		GOActivator.SetActiveRecursively(sectionOptions.gameObject, false);
		// The logo download and the delayed label text run as separate coroutines, so neither
		// blocks the other.
		StartCoroutine(LoadResellerLogo());
		StartCoroutine(InitGuiAfterSeconds(0.1f));
		
	}
	
	
	/// <summary>
	/// Waits sec seconds, then writes the localized captions into the labels looked up in
	/// InitialiseGui.
	/// </summary>
	IEnumerator InitGuiAfterSeconds(float sec) {
		yield return new WaitForSeconds(sec);
	
		labelButtonCareer.text = LocaCodes.Get(LocaCodes.BUTTON_MENU_CAREER);
		labelButtonFastRace.text = LocaCodes.Get(LocaCodes.BUTTON_MENU_FASTRACE);
		labelButtonTraining.text = LocaCodes.Get(LocaCodes.BUTTON_MENU_TRAINING);
	}
	
	IEnumerator LoadResellerLogo() {
		
		// True when online with a non-empty reseller name, or offline whatever the name is;
		// otherwise the logo is hidden.
		if((SectionPreloader.gameVersion == SectionPreloader.GameVersion.Online && !string.IsNullOrEmpty(GuiManager.Instance.GetReseller())) || SectionPreloader.gameVersion == SectionPreloader.GameVersion.Offline) {
		
			string resellerName = GuiManager.Instance.GetReseller();
			// Downloads at most once per instance; the flag is set after errors too, so a failed
			// download is not retried on later calls.
			if(!resellerLogoLoaded) {
				WWW www = new WWW(resellerDestination.Replace("%1", resellerName));
				yield return www;
				if(www.error != null) {
					logoReseller.gameObject.SetActive(false);
					Debug.LogError("WWW Error: Could not load reseller logo from: " + resellerDestination.Replace("%1", resellerName));
				} else if(logoReseller != null) {
					logoReseller.mainTexture = www.texture;
				}
				resellerLogoLoaded = true;
			}
			
			// Shows the logo only when a texture has been assigned, whether by this call or an
			// earlier one.
			if(logoReseller != null && logoReseller.mainTexture != null) {
				logoReseller.gameObject.SetActive(true);
			} else if(logoReseller != null) {
				logoReseller.gameObject.SetActive(false);
			}
			
		} else {
			logoReseller.gameObject.SetActive(false);
			yield return null;
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Down and Over show the on texture (index 1); Up and Out restore the off texture (index 0),
	/// and only Up also runs the menu action.
	/// </summary>
	public void OnMenuButtonDown(MainmenuButtons button) {
		mainMenuButtons[button].renderer.material.mainTexture = guiTextures[button][1];
	}
	
	public void OnMenuButtonUp(MainmenuButtons button) {
		mainMenuButtons[button].renderer.material.mainTexture = guiTextures[button][0];
		ButtonMainMenuClicked(button);
	}
	
	public void OnMenuButtonOver(MainmenuButtons button) {
		mainMenuButtons[button].renderer.material.mainTexture = guiTextures[button][1];
	}
	
	public void OnMenuButtonOut(MainmenuButtons button) {
		mainMenuButtons[button].renderer.material.mainTexture = guiTextures[button][0];
	}
	
	
	/// <summary>
	/// Opens the options section with true, while the Training menu button opens it with false.
	/// </summary>
	public void OnBauerButtonUp() {
		GuiManager.Instance.hideKarriereTooltip();
		GuiManager.Instance.hideLoginTooltip(false);
		GuiManager.Instance.googleAnalytics.logEvent("twm13","button","button_bauer");
		GuiManager.Instance.ChangeGuiSection(GuiManager.GuiSection.Options, true);
	}
	
	
	/// <summary>
	/// Training opens options without touching selectedRacingType; Career and FastRace differ only
	/// in the logged event label, and both store the button as the racing type before switching to
	/// tractor selection.
	/// </summary>
	private void ButtonMainMenuClicked(MainmenuButtons button) {
		Debug.Log("BUTTON MAIN MENU CLICKED!");
		if(button == MainmenuButtons.Training){
			GuiManager.Instance.hideKarriereTooltip();
			GuiManager.Instance.hideLoginTooltip(false);
			GuiManager.Instance.googleAnalytics.logEvent("twm13","button","button_options");
			GuiManager.Instance.ChangeGuiSection(GuiManager.GuiSection.Options, false);
		}else{
			if(button == MainmenuButtons.Career){
				GuiManager.Instance.hideLoginTooltip(false);
				GuiManager.Instance.hideKarriereTooltip();
				GuiManager.Instance.googleAnalytics.logEvent("twm13","button","button_carreer");
			}
		
			if(button == MainmenuButtons.FastRace){
				GuiManager.Instance.hideKarriereTooltip();
				GuiManager.Instance.hideLoginTooltip(false);
				GuiManager.Instance.googleAnalytics.logEvent("twm13","button","button_race");
			}
			selectedRacingType = button;
			GuiManager.Instance.ChangeGuiSection(GuiManager.GuiSection.TraktorSelection, false);
		}
	}

	/// <summary>
	/// Returns to the main menu section and hides the options object.
	/// </summary>
	private void OnButtonHome(){
		GuiManager.Instance.ChangeGuiSection(GuiManager.GuiSection.MainMenu, false);
		GOActivator.SetActiveRecursively(sectionOptions, false);
		
	}
	
	public void StartTraktorSelection(){
		// A value such as "a/b" splits into two parts and keeps the tips; one with no '/' gives
		// one part and turns tips off.
		if(SectionPreloader.DEFAULT_FIRMA.Split('/').Length == 1){
			shouldTipsBeDisplayed = false;
		}
		
		GOActivator.SetActiveRecursively(levelSelection, false);
		
		if(shouldTipsBeDisplayed){
			GOActivator.SetActiveRecursively(traktorSelectionTip1, true);
			GOActivator.SetActiveRecursively(traktorSelectionTip2, false);
			UILabel tip1Label = traktorSelectionTip1.transform.FindChild("Label").GetComponent<UILabel>();
			UILabel tip2Label = traktorSelectionTip2.transform.FindChild("Label").GetComponent<UILabel>();
			tip1Label.text = LocaCodes.Get(LocaCodes.SELECTTRACTOR_SELECTMAKE);
			tip2Label.text = LocaCodes.Get(LocaCodes.SELECTTRACTOR_CLICKTRACTOR);
		}
		// Models are found once by scanning the children of traktorSelectionParent: a child
		// belongs to the first non-None brand whose lower-case name its own name contains, and the
		// break keeps it to one brand. A second child matching a brand already added would make
		// Add throw.
		if(this.traktorModels.Count <= 0) {
			Transform parent = traktorSelectionParent;
			for(int i = 0; i < parent.childCount; i++) {
				Transform child = parent.GetChild(i);
				
				foreach(SectionPreloader.TraktorBrand brand in System.Enum.GetValues(typeof(SectionPreloader.TraktorBrand))) {
					if(brand != SectionPreloader.TraktorBrand.None && child.gameObject.name.Contains(brand.ToString().ToLower())) {
						this.traktorModels.Add(brand, child.gameObject);
						
						BoxCollider bc = child.gameObject.AddComponent<BoxCollider>();
						bc.size = new Vector3(5.0f, 5.0f, 5.0f);
						
						// Clicking the model calls OnTraktorSelected with its brand; the model
						// stays hidden until selected.
						ButtonController bctrl = child.gameObject.AddComponent<ButtonController>();
						bctrl.functionButtonUp = "OnTraktorSelected";
						bctrl.eventReceiver = this.gameObject;
						bctrl.SetObjectPassedToReceiver(brand);
						GOActivator.SetActiveRecursively(child.gameObject, false);
						
						break;
					}
				}
			}
		}
		
		// Tweens are built once per found model, and the model's position is stored here before
		// any tween has moved it, which ResetTraktor relies on.
		if(this.tweensTraktorSelected.Count <= 0) {
			foreach(SectionPreloader.TraktorBrand brand in this.traktorModels.Keys) {
				iTweenEvent ievent = this.traktorModels[brand].AddComponent<iTweenEvent>();
				this.startPosition.Add(brand, this.traktorModels[brand].transform.position);
				// Entry tween: one second along the selected path, then TraktorReachedPodest.
				ievent.tweenName = "MoveTo";
				ievent.playAutomatically = false;
				ievent.Values["path"] = "path_traktor_logo_selected";
				ievent.Values["time"] = 1.0f;
				ievent.Values["easetype"] = iTween.EaseType.easeInOutCirc;
				ievent.Values["oncomplete"] = "TraktorReachedPodest";
				ievent.Values["oncompleteparams"] = brand;
				ievent.Values["oncompletetarget"] = this.gameObject;
				this.tweensTraktorSelected.Add(brand, ievent);
				
				// Exit tween: one second along the deselected path, then ResetTraktor with the
				// brand.
				iTweenEvent ievent2 = this.traktorModels[brand].AddComponent<iTweenEvent>();
				ievent2.tweenName = "MoveTo";
				ievent2.playAutomatically = false;
				ievent2.Values["path"] = "path_traktor_logo_deselected";
				ievent2.Values["time"] = 1.0f;
				ievent2.Values["easetype"] = iTween.EaseType.easeInOutCirc;
				ievent2.Values["oncomplete"] = "ResetTraktor";
				ievent2.Values["oncompleteparams"] = brand;
				ievent2.Values["oncompletetarget"] = this.gameObject;
				this.tweensTraktorDeselected.Add(brand, ievent2);
				
				
				// Each model needs four children with exactly these wheel names; FindChild
				// returning null would throw on .gameObject.
				this.AddITweenEventToWheel(this.traktorModels[brand].transform.FindChild("wheel_back_right").gameObject, false, brand);
				this.AddITweenEventToWheel(this.traktorModels[brand].transform.FindChild("wheel_back_left").gameObject, false, brand);
				this.AddITweenEventToWheel(this.traktorModels[brand].transform.FindChild("wheel_front_right").gameObject, true, brand);
				this.AddITweenEventToWheel(this.traktorModels[brand].transform.FindChild("wheel_front_left").gameObject, true, brand);
						
			}
		}	
		
		
		if(buttonLogo == null) {
			GOActivator.SetActiveRecursively(traktorSelectionLogos.gameObject, true);
			GOActivator.SetActiveRecursively(levelSelection, false);
			this.logoButtons.Clear();
			// The template's parent is the table holding the logo row; clones go beside the
			// template.
			buttonLogo = GameObject.Find("main_menu/root/camera/anchor/panel_main/anchor_bottom/traktor_selection_logos/table/button_logo");
			
			float count = 0;
			float buttonOffset = 88;
			
			// One clone per available brand: both sprites are named after the lower-case brand,
			// the transform is reset under the table, and the brand becomes the value passed to
			// the receiver.
			foreach(SectionPreloader.TraktorBrand brand in GuiManager.TraktorsAvailableInGame) {
				GameObject newButton = (GameObject)Instantiate(buttonLogo);
				newButton.transform.parent = buttonLogo.transform.parent;
				this.logoButtons.Add(brand, newButton.GetComponent<ButtonController>());
				
				newButton.transform.FindChild("sprite_marked").GetComponent<UISprite>().spriteName = brand.ToString().ToLower();
				newButton.transform.FindChild("sprite_inactive").GetComponent<UISprite>().spriteName = brand.ToString().ToLower();
				newButton.transform.localPosition = new Vector3(0f, 0f, 0f);
	            newButton.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				newButton.transform.localScale = new Vector3(1f, 1f, 1f);
				
				
				count++;
				
				this.logoButtons[brand].SetObjectPassedToReceiver (brand);
			}
			
			Transform parent = buttonLogo.transform.parent;
			// Offsets the row by 45 per logo from 405; for example four brands give x = 405 -
			// 90*4/2 = 225, and Reposition then lays out the children.
			parent.localPosition = new Vector3(405f-(90f*count/2f), parent.localPosition.y, parent.localPosition.z);
			parent.GetComponent<UITable>().Reposition();
		}
		
		
		GOActivator.SetActiveRecursively(traktorSelectionLogos.gameObject, true);
		// The template itself is hidden so only the clones show.
		GOActivator.SetActiveRecursively(buttonLogo, false);
		
		// OnGuiSectionEnabled hides this sprite, so on entering the section a tractor is put out:
		// the stored brand if any, else a random one.
		if(!spriteLogoTraktor.gameObject.activeInHierarchy) {
			
			SelectRandomTraktor();
			
		}
		
		// traktorOutside becomes true at the end of every OnButtonTraktorSelected and is not reset
		// in this class, so this branch only runs before the first selection.
		if(GuiManager.SelectedBrand != SectionPreloader.TraktorBrand.None && !traktorOutside) {
			 OnButtonTraktorSelected(GuiManager.SelectedBrand);
		}
		
		
		
	}
	
	/// <summary>
	/// Adds four RotateBy tweens of -2 on x over one second to one wheel, and appends them to the
	/// brand's list. The completion callback is picked by wheel name; an unknown name logs and
	/// leaves oncomplete unset.
	/// </summary>
	private void AddITweenEventToWheel(GameObject wheel, bool isFrontWheel, SectionPreloader.TraktorBrand brand) {
		iTweenEvent ievent = wheel.AddComponent<iTweenEvent>();
		ievent.tweenName = "RotateBy";
		ievent.type = iTweenEvent.TweenType.RotateBy;
		ievent.playAutomatically = false;
		
		ievent.Values["x"] = -2f;
		ievent.Values["time"] = 1.0f;
		ievent.Values["easetype"] = iTween.EaseType.easeInOutCirc;

		ievent.Values["oncompleteparams"] = brand;
		ievent.Values["oncompletetarget"] = this.gameObject;
		switch(wheel.name) {
		case "wheel_back_right":
			ievent.Values["oncomplete"] = "WheelRotationFinishedBackRight";
			break;
		case "wheel_back_left":
			ievent.Values["oncomplete"] = "WheelRotationFinishedBackLeft";
			break;
		case "wheel_front_right":
			ievent.Values["oncomplete"] = "WheelRotationFinishedFrontRight";
			break;
		case "wheel_front_left":
			ievent.Values["oncomplete"] = "WheelRotationFinishedFrontLeft";
			break;
		default:
			Debug.Log("ERROR: WHEEL NAME NOT FOUND: " + wheel.name);
			break;
		}
		
		
		iTweenEvent ievent2 = wheel.AddComponent<iTweenEvent>();
		ievent2.tweenName = "RotateBy2";
		ievent2.type = iTweenEvent.TweenType.RotateBy;
		ievent2.playAutomatically = false;


		ievent2.Values["x"] = -2f;
		ievent2.Values["time"] = 1.0f;
		ievent2.Values["easetype"] = iTween.EaseType.easeInOutCirc;
		ievent2.Values["oncompleteparams"] = brand;
		ievent2.Values["oncompletetarget"] = this.gameObject;
		switch(wheel.name) {
		case "wheel_back_right":
			ievent2.Values["oncomplete"] = "WheelRotationFinishedBackRight";
			break;
		case "wheel_back_left":
			ievent2.Values["oncomplete"] = "WheelRotationFinishedBackLeft";
			break;
		case "wheel_front_right":
			ievent2.Values["oncomplete"] = "WheelRotationFinishedFrontRight";
			break;
		case "wheel_front_left":
			ievent2.Values["oncomplete"] = "WheelRotationFinishedFrontLeft";
			break;
		default:
			Debug.Log("ERROR: WHEEL NAME NOT FOUND: " + wheel.name);
			break;
		}
		
		 
		
		iTweenEvent ievent3 = wheel.AddComponent<iTweenEvent>();
		ievent3.tweenName = "RotateBy2";
		ievent3.type = iTweenEvent.TweenType.RotateBy;
		ievent3.playAutomatically = false;


		ievent3.Values["x"] = -2f;
		ievent3.Values["time"] = 1.0f;
		ievent3.Values["easetype"] = iTween.EaseType.easeInOutCirc;
		ievent3.Values["oncompleteparams"] = brand;
		ievent3.Values["oncompletetarget"] = this.gameObject;
		switch(wheel.name) {
		case "wheel_back_right":
			ievent3.Values["oncomplete"] = "WheelRotationFinishedBackRight";
			break;
		case "wheel_back_left":
			ievent3.Values["oncomplete"] = "WheelRotationFinishedBackLeft";
			break;
		case "wheel_front_right":
			ievent3.Values["oncomplete"] = "WheelRotationFinishedFrontRight";
			break;
		case "wheel_front_left":
			ievent3.Values["oncomplete"] = "WheelRotationFinishedFrontLeft";
			break;
		default:
			Debug.Log("ERROR: WHEEL NAME NOT FOUND: " + wheel.name);
			break;
		}
		
		 
		
		iTweenEvent ievent4 = wheel.AddComponent<iTweenEvent>();
		ievent4.tweenName = "RotateBy2";
		ievent4.type = iTweenEvent.TweenType.RotateBy;
		ievent4.playAutomatically = false;


		ievent4.Values["x"] = -2f;
		ievent4.Values["time"] = 1.0f;
		ievent4.Values["easetype"] = iTween.EaseType.easeInOutCirc;
		ievent4.Values["oncompleteparams"] = brand;
		ievent4.Values["oncompletetarget"] = this.gameObject;
		switch(wheel.name) {
		case "wheel_back_right":
			ievent4.Values["oncomplete"] = "WheelRotationFinishedBackRight";
			break;
		case "wheel_back_left":
			ievent4.Values["oncomplete"] = "WheelRotationFinishedBackLeft";
			break;
		case "wheel_front_right":
			ievent4.Values["oncomplete"] = "WheelRotationFinishedFrontRight";
			break;
		case "wheel_front_left":
			ievent4.Values["oncomplete"] = "WheelRotationFinishedFrontLeft";
			break;
		default:
			Debug.Log("ERROR: WHEEL NAME NOT FOUND: " + wheel.name);
			break;
		}
		
		// The list is created by the first wheel of a brand; the other three append to it.
		if(!this.wheelTweensDeselected.ContainsKey(brand)) {
			this.wheelTweensDeselected.Add(brand, new List<iTweenEvent>());
		}
		this.wheelTweensDeselected[brand].Add(ievent);
		this.wheelTweensDeselected[brand].Add(ievent2);
		this.wheelTweensDeselected[brand].Add(ievent3);
		this.wheelTweensDeselected[brand].Add(ievent4);
	}
	
	private void SelectRandomTraktor() {
		if(GuiManager.SelectedBrand == SectionPreloader.TraktorBrand.None) {
			// Random.Range with int arguments excludes the upper bound, so the index runs 0 to
			// Count-1; an empty list yields 0 and the index then throws.
			int randomNr = Random.Range(0, GuiManager.TraktorsAvailableInGame.Count);
			OnButtonTraktorSelected(GuiManager.TraktorsAvailableInGame[randomNr]);
		} else {
			OnButtonTraktorSelected(GuiManager.SelectedBrand);
		}
	}
	
	/// <summary>
	/// Marks both the current brand's logo and the hovered one and unmarks every other active logo,
	/// matching by sprite name.
	/// </summary>
	public void OnButtonLogoOver(SectionPreloader.TraktorBrand brandOver) {
		if(this.table == null) {
			this.table = GameObject.Find("main_menu/root/camera/anchor/panel_main/anchor_bottom/traktor_selection_logos/table").transform;
		}
		for(int i = table.childCount-1; i >= 0 ; i--) {
			if(table.GetChild(i).gameObject.activeInHierarchy) {
				if(table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().spriteName == this.currentSelectedBrand.ToString().ToLower() || table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().spriteName == brandOver.ToString().ToLower()) {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = false;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = true;
				} else {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = true;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Marks only the current brand's logo, undoing any extra highlight from OnButtonLogoOver.
	/// </summary>
	private void OnButtonLogoOut(SectionPreloader.TraktorBrand brandOut) {
		if(this.table == null) {
			this.table = GameObject.Find("main_menu/root/camera/anchor/panel_main/anchor_bottom/traktor_selection_logos/table").transform;
		}
		for(int i = table.childCount-1; i >= 0 ; i--) {
			if(table.gameObject.activeInHierarchy) {
				if(table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().spriteName == this.currentSelectedBrand.ToString().ToLower()) {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = false;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = true;
				} else {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = true;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = false;
				}
			}
		}
	}
	
	
	public void OnButtonTraktorSelected(SectionPreloader.TraktorBrand brand) {
		
		countTimesSelectionChanged++;
		if(countTimesSelectionChanged >= 2 && shouldTipsBeDisplayed){
			GOActivator.SetActiveRecursively(traktorSelectionTip1, false);
		}
		
		currentSelectedBrand = brand;
		
		if(this.table == null) {
			this.table = GameObject.Find("main_menu/root/camera/anchor/panel_main/anchor_bottom/traktor_selection_logos/table").transform;
		}
		// Highlights only the chosen brand's logo among the active buttons.
		for(int i = table.childCount-1; i >= 0 ; i--) {
			if(table.GetChild(i).gameObject.activeInHierarchy) {
				if(table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().spriteName == brand.ToString().ToLower()) {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = false;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = true;
				} else {
					table.GetChild(i).FindChild("sprite_inactive").GetComponent<UISprite>().enabled = true;
					table.GetChild(i).FindChild("sprite_marked").GetComponent<UISprite>().enabled = false;
				}
			}
		}
		
		
		// The animation runs only for a known brand whose model is not already shown; choosing the
		// brand on display just updates the logo highlight.
		if(this.traktorModels.ContainsKey(brand) && !this.traktorModels[brand].activeInHierarchy) {
			
			GuiManager.Instance.googleAnalytics.logEvent("twm13","traktors",brand.ToString());
			GuiManager.SelectedBrand = brand;
			GOActivator.SetActiveRecursively(spriteLogoTraktor.gameObject, true);
			spriteLogoTraktor.spriteName = brand.ToString().ToLower();
			
			// GUI input stays off until the entry tween calls TraktorReachedPodest.
			AbstractGuiSection.GuiActive = false;
			
			// Every model still shown plays its exit tween and wheel tweens; the exit tween ends
			// in ResetTraktor, which hides it again.
			foreach(SectionPreloader.TraktorBrand key in this.traktorModels.Keys) {
				if(this.traktorModels[key].activeInHierarchy) {
					this.tweensTraktorDeselected[key].Play();
					
					foreach(iTweenEvent wheelTween in this.wheelTweensDeselected[key]) {
						wheelTween.Play();
					}
				}
			}
			
			// The model is activated before its tweens are played so they run on an active object.
			GOActivator.SetActiveRecursively(this.traktorModels[brand], true);
				
			this.tweensTraktorSelected[brand].Play();
			
			foreach(iTweenEvent wheelTween in this.wheelTweensDeselected[brand]) {
				wheelTween.Play();
			}
			
		}
		traktorOutside = true;
	}
	
	/// <summary>
	/// Reached by clicking the tractor model; hides the logos and tips and moves on to level
	/// selection.
	/// </summary>
	public void OnTraktorSelected(SectionPreloader.TraktorBrand brand) {
		GOActivator.SetActiveRecursively(traktorSelectionLogos.gameObject, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip1, false);
		GOActivator.SetActiveRecursively(traktorSelectionTip2, false);
		GuiManager.Instance.ChangeGuiSection(GuiManager.GuiSection.LevelSelection, false);
		
	}
	
	/// <summary>
	/// Re-enables GUI input after the entry tween and shows tip 2 from the second selection on.
	/// </summary>
	public void TraktorReachedPodest() {
		AbstractGuiSection.GuiActive = true;
		if(countTimesSelectionChanged >= 2 && shouldTipsBeDisplayed){
			GOActivator.SetActiveRecursively(traktorSelectionTip2, true);
		}
	}
	
	public void ResetTraktor(object brandObj) {
		// The brand arrives boxed as the tween's oncompleteparams value.
		SectionPreloader.TraktorBrand brand = (SectionPreloader.TraktorBrand)brandObj;
		traktorModels[brand].transform.position = startPosition[brand];
		GOActivator.SetActiveRecursively(this.traktorModels[brand], false);
	}
	
	public void StartLevelSelection() {
		GOActivator.SetActiveRecursively(levelSelection.gameObject, true);
		// Passes the stored static racing type to the level selection.
		levelSelection.GetComponent<SectionLevelSelection>().InitLevelSelection(selectedRacingType);
	}
	
	public void OnButtonSelectedLevel1() {
		StartLevel(1);
	}
	
	public void OnButtonSelectedLevel2() {
		StartLevel(2);
	}
	
	public void OnButtonSelectedLevel3() {
		StartLevel(3);
	}
	
	/// <summary>
	/// Resets the static sequence and demo flags before loading the scene; levelNr 2 loads
	/// "level2".
	/// </summary>
	private void StartLevel(int levelNr) {
		EndSequence.endSequenceRunning = false;
		StartSequence.sequenceRunning = true;
		Driving.playDemoMode = false;
		Application.LoadLevel("level"+levelNr);
	}
	
	/// <summary>
	/// Passes the flag through to SectionOptions.StartOptionsMenu; it defaults to false.
	/// </summary>
	public void StartOptions(bool optionsStraightToLandwirtApp = false){
		GOActivator.SetActiveRecursively(sectionOptions.gameObject, true);
		sectionOptions.GetComponent<SectionOptions>().StartOptionsMenu(optionsStraightToLandwirtApp);
	}
}
