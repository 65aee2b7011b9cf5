/*
 * Builds the level-selection screen as a grid with one row per stage and four buttons per row, and
 * routes button presses to level or career starts. InitLevelSelection stores the mode (Career or
 * FastRace), loads each stage's button textures and, outside the online version, builds the level
 * name list and the buttons. BuildLevelButtons rebuilds everything from scratch and reads medal
 * progress and purchase flags from PlayerPrefs to decide what is locked, shown or clickable.
 * Button presses come back through ButtonController's named callbacks, then a coroutine shows the
 * loading screen and starts the level preloader. The purchase flags are PlayerPrefs strings equal
 * to "purchase_done"; in the editor they can be set and cleared by hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SectionLevelSelection : MonoBehaviour
{
    public GameObject tooltipScrolling;
    public UIDraggablePanel scrollingPanel;

    /// <summary>
    /// Purchase banner. It is hidden once either purchase flag is set, and also whenever the
    /// platform is neither Android nor iPhone while in-app purchase is inactive.
    /// </summary>
    public GameObject inappPurchaseBanner;

    /// <summary>
    /// PlayerPrefs key for the purchase flag; the stage is counted as bought when its value is
    /// "purchase_done". Each check reads both this key and iabProductnameAdditionalTracks.
    /// </summary>
    public static string iapProductnameAdditionalTracks = "com.example.traktorwm.racetracks";
    public static string iabProductnameAdditionalTracks = "com.example.traktorwm.racetracks";

    public GameObject prefabLevelButton;
    public GameObject levelHolder;
    public UITable panelTable;

    /// <summary>
    /// Level names in the form "s_&lt;stage&gt;_lvl_&lt;level&gt;", with a "_b" suffix on the last
    /// level of a row. BuildLevelButtons parses them in list order.
    /// </summary>
    private List<string> availableLevelNames = new List<string>();
    public Shader textureShader;
    public Texture texturePicNotFound;
    public UIAtlas atlasLevelSelection;
    public Texture textureStageBackground;
    private readonly bool isInappPurchaseActive = false;
    /// <summary>
    /// One dictionary per stage in stage order, each mapping a zero-based level index (0 to 3) to
    /// its button. The list is cleared and refilled on every rebuild.
    /// </summary>
    private List<Dictionary<int, GameObject>> createdLevelButtons = new List<Dictionary<int, GameObject>>();
    /// <summary>
    /// Textures per stage, keyed by stage number from 1 to availableStages. BuildLevelButtons
    /// indexes this by the parsed stage number, so it must be filled before a build runs.
    /// </summary>
    private Dictionary<int, Dictionary<TextureLoader.CareerButtonParts, Texture2D>> careerButtonTextures = new Dictionary<int, Dictionary<TextureLoader.CareerButtonParts, Texture2D>>();

    private SectionMainmenu.MainmenuButtons levelSelectionType = SectionMainmenu.MainmenuButtons.Career;

    public UIFont fontStartTrophy;

    public UIPanel panelLevelSelection;

    /// <summary>
    /// Horizontal step between buttons in one row. With the start at 145, levels 1 to 4 sit at x =
    /// 145, 265, 385 and 505.
    /// </summary>
    private readonly float offsetLevelButtonsX = 120.0f;
    /// <summary>
    /// Vertical step between stage rows, applied after each "_b" button, so stage n sits at y =
    /// -164 * (n - 1).
    /// </summary>
    private readonly float offsetLevelButtonsY = 164.0f;

    /// <summary>
    /// Local placement and size of the trophy texture that is added under each stage's first
    /// button.
    /// </summary>
    private readonly Vector3 trophyPosition = new Vector3(-134.0f, 25.0f, -30.0f);
    private readonly Vector3 trophyScaling = new Vector3(128.0f, 128.0f, 0.0f);
    /// <summary>
    /// Scale given to the custom idle and down sprites of the career start button.
    /// </summary>
    private readonly Vector3 startCareerButtonScaling = new Vector3(120.0f, 160.0f, 0.0f);
    public Texture textureBonusMedalReached;

    public UIAtlas atlasLevelGui;
    public UIFont font24;
    public UILabel labelTopText;
    public GameObject windowPurchaseTracks;

    /// <summary>
    /// Editor-only test toggle on the P key. When a purchase flag is set, it removes that key and
    /// rebuilds the buttons as unpurchased; when neither is set, it runs the purchase path, which
    /// sets both keys in the editor. If both keys are set, one press removes only the first.
    /// </summary>
    public void Update()
    {
        if (Application.isEditor && Input.GetKeyDown(KeyCode.P))
        {
            if (PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) == "purchase_done")
            {
                PlayerPrefs.DeleteKey(iapProductnameAdditionalTracks);
                BuildLevelButtons();
            }
            else if (PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) == "purchase_done")
            {
                PlayerPrefs.DeleteKey(iabProductnameAdditionalTracks);
                BuildLevelButtons();
            }
            else
                OnButtonPurchaseTracks();
        }
    }

    /// <summary>
    /// Hooks the drag-finished callback, so the scrolling tooltip is hidden after the first
    /// completed drag on the panel.
    /// </summary>
    public void Start()
    {
        scrollingPanel.onDragFinished = new UIDraggablePanel.OnDragFinished(OnDragFinished);
    }

    public void OnDragFinished()
    {
        tooltipScrolling.SetActive(false);
    }

    /// <summary>
    /// Must run before the screen is used, because it fills careerButtonTextures, which
    /// BuildLevelButtons indexes by stage. The purchase window is always closed here. In the online
    /// version no list or buttons are built.
    /// </summary>
    public void InitLevelSelection(SectionMainmenu.MainmenuButtons levelSelectionType)
    {
        // The banner and tooltip are handled per platform. Off mobile with purchases inactive, the
        // banner is hidden and the localized scrolling tooltip is shown. Otherwise the tooltip is
        // hidden, and the banner is hidden only if a purchase flag is set.
        if ((Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) && (!isInappPurchaseActive))
        {
            inappPurchaseBanner.SetActive(false);
            tooltipScrolling.SetActive(true);
            tooltipScrolling.transform.FindChild("Label").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.LEVELSELECTION_TOOLTIP_SCROLLING);
        }
        else
        {
            if ((PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) == "purchase_done" || PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) == "purchase_done"))
            {
                inappPurchaseBanner.SetActive(false);
            }
            tooltipScrolling.SetActive(false);
        }
        windowPurchaseTracks.SetActive(false);
        this.levelSelectionType = levelSelectionType;
        // Cleared before refilling, because Dictionary.Add would throw on a stage key left over
        // from an earlier call.
        careerButtonTextures.Clear();
        for (int i = 0; i < OfflineGameSettings.availableStages; i++)
        {
            this.careerButtonTextures.Add(i + 1, TextureLoader.LoadLevelButtonTexture(i + 1));
        }

        if (SectionPreloader.gameVersion != SectionPreloader.GameVersion.Online)
        {
            availableLevelNames = InitOfflineLevels();
            BuildLevelButtons();
        }
    }

    /// <summary>
    /// Produces four names per stage in stage order. For two stages the list is s_1_lvl_1,
    /// s_1_lvl_2, s_1_lvl_3, s_1_lvl_4_b, then s_2_lvl_1 and so on; the "_b" suffix marks the row
    /// end. If availableStages is 0 or less, the list is empty.
    /// </summary>
    private List<string> InitOfflineLevels()
    {
        List<string> result = new List<string>();

        for (int i = 0; i < OfflineGameSettings.availableStages; i++)
        {
            result.Add("s_" + (i + 1) + "_lvl_1");
            result.Add("s_" + (i + 1) + "_lvl_2");
            result.Add("s_" + (i + 1) + "_lvl_3");
            result.Add("s_" + (i + 1) + "_lvl_4_b");
        }
        return result;
    }

    /// <summary>
    /// Rebuilds the whole grid. It destroys old children, then places each button and sets its
    /// textures, wiring and lock overlay, and finally adds a "coming soon" row below the last stage
    /// and resizes the holder collider. It can be called again at any time, for example after a
    /// purchase toggle, and it rereads all PlayerPrefs state each time.
    /// </summary>
    private void BuildLevelButtons()
    {
        if (levelSelectionType == SectionMainmenu.MainmenuButtons.Career)
            labelTopText.text = LocaCodes.Get(LocaCodes.LEVELSELECTION_TOP_CAREER);
        else if (levelSelectionType == SectionMainmenu.MainmenuButtons.FastRace)
            labelTopText.text = LocaCodes.Get(LocaCodes.LEVELSELECTION_TOP_RACE);

        float offsetX = 145.0f;
        float offsetY = 0.0f;

        createdLevelButtons.Clear();
        int stageNr = 0;

        //Destroy all childs from levelHolder game object
        for (int i = levelHolder.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(levelHolder.transform.GetChild(i).gameObject);
        }

        foreach (string levelName in availableLevelNames)
        {
            // Splitting "s_2_lvl_4_b" on '_' gives ["s","2","lvl","4","b"]. Index 1 is the stage,
            // index 3 is the level, and the optional index 4 marks the row end.
            string[] splitName = levelName.Split('_');
            stageNr = int.Parse(splitName[1]);
            int levelNr = int.Parse(splitName[3]);
            // Each stage's first button starts at x = 145, whatever the previous row left in
            // offsetX.
            if (levelNr == 1)
                offsetX = 145.0f;

            bool newLine = false;
            if (splitName.Length >= 5 && splitName[4] == "b")
                newLine = true;

            GameObject levelButton = Instantiate(this.prefabLevelButton) as GameObject;
            levelButton.layer = this.levelHolder.layer;
            levelButton.transform.parent = this.levelHolder.transform;
            levelButton.transform.localPosition = new Vector3(offsetX, offsetY, -100.0f);
            levelButton.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
            levelButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            levelButton.name = levelName;
            // The prefab's own UIPanel is removed, so the button is drawn by the surrounding
            // panel.
            Destroy(levelButton.GetComponent<UIPanel>());

            // Only the first button of a stage gets the stage name label. It sits 150 to the left
            // of the button (x = -5) and 55 below it.
            if (levelNr == 1)
            {
                GameObject labelBgObject = new GameObject();
                labelBgObject.transform.parent = levelButton.transform.parent;
                labelBgObject.layer = levelButton.transform.parent.gameObject.layer;
                UILabel labelBg = labelBgObject.AddComponent<UILabel>();
                labelBg.font = font24;
                labelBg.text = LocaCodes.Get("stagename_" + stageNr);
                labelBgObject.transform.localPosition = new Vector3(levelButton.transform.localPosition.x-150.0f, levelButton.transform.localPosition.y-55.0f, levelButton.transform.localPosition.z-250.0f);
                labelBgObject.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                labelBgObject.transform.localScale = new Vector3(24.0f, 24.0f, 24.0f);
                labelBgObject.name = "label_sprite_name_" + stageNr;
                labelBg.color = new Color(0.38f, 0.33f, 0.27f);
            }

            Transform textureIdleButton = levelButton.transform.FindChild("texture_idle");
            Transform textureDownButton = levelButton.transform.FindChild("texture_down");
            Transform textureBonusMedal = levelButton.transform.FindChild("texture_bonus_medal");
            GameObject inActiveSprite = levelButton.transform.FindChild("sprite_inactive").gameObject;
            textureIdleButton.GetComponent<UITexture>().material = new Material(this.textureShader);
            textureDownButton.GetComponent<UITexture>().material = new Material(this.textureShader);
            textureBonusMedal.GetComponent<UITexture>().material = new Material(this.textureShader);

            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, false);
            // Also adds the row background behind the first button. Each null texture falls back
            // to texturePicNotFound, so a missing image still shows a placeholder.
            if (careerButtonTextures[stageNr] != null)
            {
                if (levelNr == 1)
                {
                    GameObject background = new GameObject();
                    background.layer = levelHolder.gameObject.layer;
                    background.transform.parent = levelHolder.transform;
                    background.transform.localPosition = new Vector3(0.0f, offsetY, 50.0f);
                    background.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                    background.transform.localScale = new Vector3(160.0f, 160.0f, 1.0f);
                    background.name = "background";
                    UISprite bgSprite = background.AddComponent<UISprite>();
                    bgSprite.atlas = atlasLevelSelection;
                    bgSprite.spriteName = "trophy_none";
                    bgSprite.depth = -2;
                    textureIdleButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl1Idle] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl1Idle];
                    textureDownButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl1Over] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl1Over];
                }
                else if (levelNr == 2)
                {
                    textureIdleButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl2Idle] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl2Idle];
                    textureDownButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl2Over] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl2Over];
                }
                else if (levelNr == 3)
                {
                    textureIdleButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl3Idle] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl3Idle];
                    textureDownButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl3Over] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonLvl3Over];
                }
                else if (levelNr == 4 && levelSelectionType != SectionMainmenu.MainmenuButtons.Career)
                {
                    textureIdleButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonBonusIdle] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonBonusIdle];
                    textureDownButton.GetComponent<UITexture>().material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonBonusOver] == null ? texturePicNotFound : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.ButtonBonusOver];

                    // The PlayerPrefs key comes from replacing "%1" with the stage number. A
                    // missing key reads as 0, which is CareerMedal.None, and the bonus medal stays
                    // hidden.
                    int bonusMedalReached = PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalBonus.Replace("%1", stageNr.ToString()));
                    Debug.Log("BONUS MEDAL REACHED: "+bonusMedalReached);
                    if (bonusMedalReached != 0)
                    {
                        if (bonusMedalReached == (int)CareerMedal.Gold)
                        {
                            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, true);
                            textureBonusMedal.GetComponent<UITexture>().material.mainTexture = (careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusGold] == null ? null : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusGold]);
                        }
                        else if (bonusMedalReached == (int)CareerMedal.Silver)
                        {
                            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, true);
                            textureBonusMedal.GetComponent<UITexture>().material.mainTexture = (careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusSilver] == null ? null : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusSilver]);
                        }
                        else if (bonusMedalReached == (int)CareerMedal.Bronze)
                        {
                            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, true);
                            textureBonusMedal.GetComponent<UITexture>().material.mainTexture = (careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusBronze] == null ? null : careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBonusBronze]);
                        }
                        else
                            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, false);

                        // A medal with no loaded texture is hidden rather than drawn empty.
                        if (textureBonusMedal.GetComponent<UITexture>().material.mainTexture == null)
                            GOActivator.SetActiveRecursively(textureBonusMedal.gameObject, false);
                    }
                }
            }

            // A new per-stage dictionary starts when the list length falls behind the stage
            // number. This assumes stages arrive in order 1, 2, 3 with no gaps; a repeated level
            // within one stage would make Dictionary.Add throw.
            if (createdLevelButtons.Count != stageNr)
            {
                createdLevelButtons.Add(new Dictionary<int, GameObject>());
            }

            createdLevelButtons[createdLevelButtons.Count -1].Add(levelNr - 1, levelButton);

            // A "_b" button ends the row: x resets and y drops one row. The first button of the
            // next row then sets x back to 145 itself.
            if (newLine)
            {
                offsetX = 0.0f;
                offsetY -= offsetLevelButtonsY;
            }
            else
                offsetX += offsetLevelButtonsX;

            // Medal values of this stage and of the previous one. For stage 1 the previous key is
            // built with "0". A value of 0 means no medal.
            int stageProgressReached = PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", stageNr.ToString()));
            int stageBeforeProgressReached = PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", (stageNr - 1).ToString()));
            Debug.Log("SHOW STAGE PROGRESS: " + stageProgressReached + " " + stageBeforeProgressReached + " " + UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", stageNr.ToString()) + " " + UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", (stageNr - 1).ToString()));

            ButtonController buttonController = levelButton.GetComponent<ButtonController>();
            // Every prefab child is scaled to button size here. The custom career sprites added
            // later set their own scale.
            for (int i = 0; i < buttonController.transform.childCount; i++)
            {
                buttonController.transform.GetChild(i).localScale = new Vector3(120.0f, 160.0f, 0.0f);
            }

            // Outside career mode every button starts its own level. The receiver gets
            // "stage_level", for example "2_3".
            if (levelSelectionType != SectionMainmenu.MainmenuButtons.Career)
            {
                buttonController.eventReceiver = this.gameObject;
                buttonController.functionButtonUp = "OnButtonStartLevel";
                buttonController.SetObjectPassedToReceiver(stageNr + "_" + levelNr);
            }
            else if (levelNr == 4)
            {
                //Destroy all but no "sprite_inactive" object in button when career is selected, because we must build a custom starttrophy button there
                for (int i = levelButton.transform.childCount - 1; i >= 0; i--)
                {
                    if (levelButton.transform.GetChild(i).name != "sprite_inactive")
                        Destroy(levelButton.transform.GetChild(i).gameObject);
                    else
                    {
                        levelButton.transform.GetChild(i).GetComponent<UISprite>().spriteName = "button_start_career_locked";
                        levelButton.transform.GetChild(i).GetComponent<UISprite>().UpdateUVs(true);
                        levelButton.transform.GetChild(i).GetComponent<UISprite>().Update();
                    }
                }

                // The career start of a stage is open for stage 1, when the previous stage has any
                // medal, or when a purchase flag is set.
                if (stageNr == 1 || stageBeforeProgressReached != 0 || (PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) == "purchase_done" || PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) == "purchase_done"))
                {
                    levelButton.transform.FindChild("sprite_inactive").gameObject.SetActive(false);

                    // The idle and down sprites are added as children, and UpdateTextures is
                    // called after they exist so the ButtonController picks them up.
                    GameObject startTrophyIdle = new GameObject("start_trophy_" + stageNr + "_idle");
                    UISprite spriteIdle = startTrophyIdle.AddComponent<UISprite>();
                    spriteIdle.atlas = atlasLevelSelection;
                    spriteIdle.spriteName = "button_start_career_1_idle";
                    startTrophyIdle.transform.parent = levelButton.transform;
                    startTrophyIdle.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    startTrophyIdle.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                    startTrophyIdle.transform.localScale = this.startCareerButtonScaling;
                    GameObject startTrophyDown = new GameObject("sprite_trophy_" + stageNr + "_down");
                    UISprite spriteDown = startTrophyDown.AddComponent<UISprite>();
                    spriteDown.atlas = atlasLevelSelection;
                    spriteDown.spriteName = "button_start_career_1_over";
                    startTrophyDown.transform.parent = levelButton.transform;
                    startTrophyDown.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    startTrophyDown.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                    startTrophyDown.transform.localScale = this.startCareerButtonScaling;
                    buttonController.eventReceiver = this.gameObject;
                    buttonController.functionButtonUp = "OnButtonStartCareer";
                    buttonController.SetObjectPassedToReceiver(stageNr);
                    buttonController.UpdateTextures();

                    GameObject partName = new GameObject("label_idle");
                    UILabel partNameLabel = partName.AddComponent<UILabel>();
                    partNameLabel.font = fontStartTrophy;
                    partNameLabel.text = LocaCodes.Get(LocaCodes.BUTTON_START_CAREER);
                    partNameLabel.lineWidth = 135;
                    partName.transform.parent = levelButton.transform;
                    partName.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    partName.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                    partName.transform.localScale = new Vector3(26.0f, 26.0f, 1.0f);
                    partNameLabel.pivot = UIWidget.Pivot.TopLeft;
                    partNameLabel.color = new Color(0.58f, 0.75f, 0.16f);
                    partName.transform.localPosition = new Vector3(-41.0f, 27.5f, 0.0f);
                    // The down label is a white copy of the green idle label, placed at the same
                    // local position and scale.
                    GameObject partNameDown = Instantiate(partName, UnityEngine.Vector3.zero, partName.transform.rotation) as GameObject;
                    partNameDown.name = "label_down";
                    partNameDown.transform.parent = partName.transform.parent;
                    partNameDown.transform.GetComponent<UILabel>().color = Color.white;
                    partNameDown.transform.localPosition = partName.transform.localPosition;
                    partNameDown.transform.localScale = partName.transform.localScale;

                    // The collider is widened to span the whole row. The button sits at x = 505,
                    // so a center at -180 with a width of 475 covers x from 87.5 to 562.5, which
                    // includes all four level buttons.
                    BoxCollider collider = levelButton.GetComponent<BoxCollider>();
                    collider.center = new Vector3(-180.0f, 0.0f, -70.0f);
                    collider.size = new Vector3(475.0f, 160.0f, 1.0f);
                }
                else if (isInappPurchaseActive)
                {
                    buttonController.enabled = true;
                    buttonController.eventReceiver = this.gameObject;
                    buttonController.functionButtonUp = "ShowInappPurchaseWindow";
                    buttonController.SetObjectPassedToReceiver(stageNr);
                    buttonController.UpdateTextures();

                    BoxCollider collider = levelButton.GetComponent<BoxCollider>();
                    collider.center = new Vector3(-180.0f, 0.0f, -200.0f);
                    collider.size = new Vector3(475.0f, 160.0f, 1.0f);
                }
                else
                {
                    Debug.Log("DISABLING BUTTON!");
                    // Removing the controller leaves the locked career button visible but
                    // unclickable.
                    Destroy(buttonController);
                }
            }
            else
            {
                // In career mode levels 1 to 3 are only pictures: the pressed image is shown and
                // the controller is disabled.
                GOActivator.SetActiveRecursively(buttonController.transform.FindChild("texture_idle").gameObject, false);
                GOActivator.SetActiveRecursively(buttonController.transform.FindChild("texture_down").gameObject, true);
                buttonController.enabled = false;
            }


            // The stage trophy hangs under the first button and is shown only when the stage has a
            // nonzero medal. A value outside 1 to 3 activates it without assigning a texture.
            if (levelNr == 1)
            {
                GameObject trophy = new GameObject("texture_trophy_" + stageNr + "(Clone)");
                UITexture trophyTexture = trophy.AddComponent<UITexture>();
                trophy.transform.parent = levelButton.transform;
                trophy.transform.localPosition = this.trophyPosition;
                trophy.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                trophy.transform.localScale = this.trophyScaling;

                if (stageProgressReached != 0)
                {
                    trophyTexture.material = new Material(this.textureShader);
                    Debug.Log("SHOW TROPHY: " + (CareerMedal)stageProgressReached);
                    switch ((CareerMedal)stageProgressReached)
                    {
                        case CareerMedal.Bronze: trophyTexture.material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyBronze];
                            break;
                        case CareerMedal.Silver: trophyTexture.material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophySilver];
                            break;
                        case CareerMedal.Gold: trophyTexture.material.mainTexture = careerButtonTextures[stageNr][TextureLoader.CareerButtonParts.TrophyGold];
                            break;
                        default:
                            break;
                    }
                    GOActivator.SetActiveRecursively(trophy, true);
                }
                else
                    GOActivator.SetActiveRecursively(trophy, false);
            }


            if (isInappPurchaseActive)
            {
                // When a purchase flag is set, the overlay is lifted from levels 1 to 3 regardless
                // of progress.
                if ((PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) == "purchase_done" || PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) == "purchase_done"))
                {
                    if (!newLine)
                    {
                        GOActivator.SetActiveRecursively(inActiveSprite, false);
                    }
                }
                if (PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) != "purchase_done" && PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) != "purchase_done")
                {

                    // Without a purchase, the overlay collider is disabled except on stage 1's
                    // bonus button.
                    if (!newLine || stageNr > 1)
                    {
                        inActiveSprite.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }


            // Levels 1 to 3 unlock when the stage is 1 or the previous stage has any medal.
            // continue skips the bonus rule below.
            if (stageNr == 1 || stageBeforeProgressReached != 0)
            {
                if (!newLine)
                {
                    GOActivator.SetActiveRecursively(inActiveSprite, false);
                    continue;
                }
            }
			// A row-end button unlocks only with this stage's own Gold (1) or Silver (2) medal.
			// With Bronze (3) or no medal, the overlay stays.
			if (stageProgressReached != 0 && stageProgressReached != (int)CareerMedal.Bronze && newLine)
			{
				GOActivator.SetActiveRecursively(inActiveSprite, false);
			}
        }

        // After the loop stageNr holds the last stage, so -164 * stageNr is the row just below it.
        // With 3 stages that is y = -492, and with an empty list it is y = 0. offsetX is 0 here
        // after a row-end button.
        GameObject showLockedLabelBg = new GameObject();
        showLockedLabelBg.transform.parent = levelHolder.transform;
        showLockedLabelBg.transform.localPosition = new Vector3(offsetX, -offsetLevelButtonsY * stageNr, 50.0f);
        showLockedLabelBg.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        showLockedLabelBg.transform.localScale = new Vector3(160.0f, 160.0f, 1.0f);
        showLockedLabelBg.name = "background";
        UISprite showLockedbg = showLockedLabelBg.AddComponent<UISprite>();
        showLockedbg.atlas = atlasLevelSelection;
        showLockedbg.spriteName = "trophy_none";
        showLockedbg.depth = -2;

        //TEXT
        GameObject levelLockedLabel = new GameObject();
        levelLockedLabel.transform.parent = levelHolder.transform;
        UILabel showLockedLabel = levelLockedLabel.AddComponent<UILabel>();
        showLockedLabel.font = font24;
        showLockedLabel.text = LocaCodes.Get(LocaCodes.STAGE_COMMING_SOON);
        // The label uses its own row step of 154 plus 10, not offsetLevelButtonsY, and a left
        // pivot set further down.
        levelLockedLabel.transform.localPosition = new Vector3(320.0f, -154.0f * stageNr - 10.0f, 0.0f);
        levelLockedLabel.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        levelLockedLabel.transform.localScale = new Vector3(24.0f, 24.0f, 24.0f);
        levelLockedLabel.name = "label_comming_soon";
        showLockedLabel.color = new Color(0.38f, 0.33f, 0.27f);

        GameObject levelLockedBg = new GameObject();
        levelLockedBg.transform.parent = levelHolder.transform;
        UISlicedSprite showLockedbgSprite = levelLockedBg.AddComponent<UISlicedSprite>();
        showLockedbgSprite.transform.localPosition = new Vector3(322.7f, -offsetLevelButtonsY * stageNr, 50.0f);
        showLockedbgSprite.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        showLockedbgSprite.transform.localScale = new Vector3(476.0f, 159.7f, 1.0f);
        showLockedbgSprite.name = "background_comming_soon";
        showLockedbgSprite.atlas = atlasLevelGui;
        showLockedbgSprite.spriteName = "screen_levelfinished_microbg_5x5";
        showLockedbgSprite.depth = -2;
        showLockedLabel.pivot = UIWidget.Pivot.Left;


        offsetX = 0.0f;
        // Reposition is called after all children are added, so the table lays out the rebuilt
        // content.
        panelTable.Reposition();

        BoxCollider levelHolderCollider = levelHolder.GetComponent<BoxCollider>();
        // The holder collider grows with the stage count and its top edge stays at y = +200. With
        // 3 stages the height is 1000 and the center is -300, so it spans -800 to 200.
        levelHolderCollider.size = new Vector3(820.0f, (OfflineGameSettings.availableStages + 2) * 200.0f, 1.0f);
        levelHolderCollider.center = new Vector3(150.0f, -levelHolderCollider.size.y/2.0f + 200.0f, 0.0f);
    }

    /// <summary>
    /// Receives "stage_level" from the non-career buttons. Without a purchase, stages above 1
    /// return early when the purchase window opened and purchases are active. The log line calls
    /// ShowInappPurchaseWindow, so the window may be shown or hidden there before the check runs.
    /// </summary>
    private void OnButtonStartLevel(string stageLevel)
    {
        int stageNr = System.Convert.ToInt32(stageLevel.Split('_')[0]);
        Debug.Log("ON BUTTON START LEVEL INAPP PURCHASE!! "+(stageNr > 1)+" "+this.ShowInappPurchaseWindow()+" "+this.isInappPurchaseActive);
        if (PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) != "purchase_done" && PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) != "purchase_done" && stageNr > 1 && this.ShowInappPurchaseWindow() && this.isInappPurchaseActive)
        {
            GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_unpurchased_level");
            return;
        }

        windowPurchaseTracks.gameObject.SetActive(false);
        StartCoroutine(StartLevelInCoroutine(stageLevel));
    }

    /// <summary>
    /// Shows the loading screen and waits one frame before starting the preloader, so the loading
    /// screen gets a frame before preloading starts. The stage and level are parsed from
    /// "stage_level".
    /// </summary>
    private IEnumerator StartLevelInCoroutine(string stageLevel)
    {
        GuiManager.Instance.StartLoadingScreen();

        yield return 0;

        GuiManager.Instance.StartLevelPreloader(System.Convert.ToInt32(stageLevel.Split('_')[0]), System.Convert.ToInt32(stageLevel.Split('_')[1]));
    }

    /// <summary>
    /// Receives the stage number from a career start button and applies the same purchase gate as
    /// OnButtonStartLevel. The EndSequence ranking collections are cleared so a new career starts
    /// without earlier standings.
    /// </summary>
    private void OnButtonStartCareer(int careerNr)
    {
        if (PlayerPrefs.GetString(iapProductnameAdditionalTracks, string.Empty) != "purchase_done" && PlayerPrefs.GetString(iabProductnameAdditionalTracks, string.Empty) != "purchase_done" && careerNr > 1 && this.ShowInappPurchaseWindow() && this.isInappPurchaseActive)
        {
            GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_unpurchased_stage");
            return;
        }

        windowPurchaseTracks.gameObject.SetActive(false);

        EndSequence.rankingByTraktorname.Clear();
        EndSequence.sumRankingByTraktorname.Clear();
        EndSequence.sortedTraktornamesByRanking.Clear();

        StartCoroutine(StartCareerInCoroutine(careerNr));
    }

    /// <summary>
    /// Every career starts at level 1 of the chosen stage, after one frame of loading screen.
    /// </summary>
    private IEnumerator StartCareerInCoroutine(int careerNr)
    {
        GuiManager.Instance.StartLoadingScreen();

        yield return 0;

        GuiManager.Instance.StartLevelPreloader(careerNr, 1);
    }

    /// <summary>
    /// Opens the purchase window only in the editor with purchases active, fills its localized
    /// texts and returns true. Otherwise it closes the window and returns false. Callers use the
    /// result as part of the unpurchased-stage gate.
    /// </summary>
    public bool ShowInappPurchaseWindow()
    {
        if (Application.isEditor && this.isInappPurchaseActive)
        {
            windowPurchaseTracks.gameObject.SetActive(true);
            inappPurchaseBanner.SetActive(false);
            windowPurchaseTracks.transform.FindChild("label_text").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.LEVELSELECTION_PURCHASETRACKS_LABEL);
            windowPurchaseTracks.transform.FindChild("button_purchase_tracks").GetComponent<ButtonController>().SetButtonLabelText(LocaCodes.Get(LocaCodes.LEVELSELECTION_PURCHASETRACKS_BUTTON));
            windowPurchaseTracks.transform.FindChild("button_restore_purchase").GetComponent<ButtonController>().SetButtonLabelText(LocaCodes.Get(LocaCodes.LEVELSELECTION_PURCHASETRACKS_RESTORE));
            return true;
        }
        else
        {
            windowPurchaseTracks.gameObject.SetActive(false);
            return false;
        }
    }

    public void OnButtonPurchaseBanner()
    {
        GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_purchase_tracks_banner");
        ShowInappPurchaseWindow();
    }

    /// <summary>
    /// Logs the press. Only in the editor does it mark both purchase keys as done and rebuild the
    /// grid, which unlocks the stages that depend on the purchase flag.
    /// </summary>
    public void OnButtonPurchaseTracks()
    {
        Debug.Log("PURCHASE BUTTON PRESSED!");
        GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_purchase_tracks");

        if (Application.isEditor)
        {
            PlayerPrefs.SetString(iapProductnameAdditionalTracks, "purchase_done");
            PlayerPrefs.SetString(iabProductnameAdditionalTracks, "purchase_done");
            BuildLevelButtons();
        }
    }

    public void OnButtonRestorePurchase()
    {
        GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_restore_purchase");
    }

    public void OnButtonClosePurchaseTracks()
    {
        GuiManager.Instance.googleAnalytics.logEvent("twm13", "button", "button_close_windowpurchase");
        windowPurchaseTracks.gameObject.SetActive(false);
    }

    /// <summary>
    /// Values match the integers stored in PlayerPrefs. None is 0, the default of
    /// PlayerPrefs.GetInt, so a stage with no saved progress reads as None.
    /// </summary>
    public enum CareerMedal
    {
        None,
        Gold = 1,
        Silver = 2,
        Bronze = 3,
    }
}
