/*
 * Drives the main menu through its start parameters and its sections: language and brands from the
 * start string, tooltips, the main buttons and their transitions, tractor selection, the level
 * selection grid and the options pages. Each test builds the menu with GameTest.MainMenu, then
 * acts through EngineHost's hover, press, release and click or by sending the menu's messages.
 * FinishTweens or timed waits let camera moves and delayed changes finish before anything is
 * checked.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Most labels in the menu are children named "Label"; other paths are passed explicitly.
    /// </summary>
    static UILabel Label(GameObject go, string path = "Label")
    {
        return go.transform.FindChild(path).GetComponent<UILabel>();
    }

    [Fact]
    public void StartUpFollowsTheStartParameters()
    {
        // With no language in the parameters, the German system language leads to "de".
        EngineHost.systemLanguage = SystemLanguage.German;
        // Three brand names are given, and only Fendt and JD end up in the available list.
        GameObject mainMenu = MainMenu("firma=fendt/tractorx/jd&reseller=landwirt");
        GuiManager gui = GuiManager.Instance;
        Assert.Equal("de", LocaCodes.currentLanguage);
        Assert.Equal(new[] { SectionPreloader.TraktorBrand.Fendt, SectionPreloader.TraktorBrand.JD }, GuiManager.TraktorsAvailableInGame);
        Assert.Equal("landwirt", gui.GetReseller());
        Assert.True(mainMenu.transform.FindChild("logo_twm_de").gameObject.activeSelf);
        Assert.False(mainMenu.transform.FindChild("logo_twm_en").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("soundIsActivated"));
        Assert.True(gui.GetComponent<AudioSource>().enabled);
        Assert.Contains("pageview twm13 StandIn", gui.googleAnalytics.hits);
        Assert.Contains("event twm13 game_start StandIn", gui.googleAnalytics.hits);
        // After the first frame the camera is moving through an iTween component.
        Assert.NotNull(gui.cameraObject.GetComponent<iTween>());

        Assert.False(gui.tooltipKarriere.activeSelf);
        // The tooltips appear after about two seconds.
        EngineHost.Seconds(2.1f);
        Assert.True(gui.tooltipKarriere.activeSelf);
        Assert.True(gui.tooltipLogin.activeSelf);
        Assert.Equal(LocaCodes.Get(LocaCodes.MAINMENU_TOOLTIP_LOGIN), Label(gui.tooltipLogin).text);
        Assert.Equal(LocaCodes.Get(LocaCodes.BUTTON_MENU_CAREER), Label(Menu(mainMenu).menuCareer, "label").text);
    }

    [Fact]
    public void StartUpDefaultsAndSingleBrand()
    {
        // An empty firma gives all nine brands, Case first, and English as the language.
        MainMenu("firma=");
        Assert.Equal("en", LocaCodes.currentLanguage);
        Assert.Equal(9, GuiManager.TraktorsAvailableInGame.Count);
        Assert.Equal(SectionPreloader.TraktorBrand.Case, GuiManager.TraktorsAvailableInGame[0]);

        // The engine is reset so a second menu can be built from an empty engine within the same
        // test.
        EngineHost.Reset();
        // With a medal recorded for stage 2, the career tooltip stays hidden after two seconds
        // while the login tooltip shows.
        PlayerPrefs.SetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", "2"), 3);
        // With language hu the English logo is shown, and claas becomes the selected brand.
        MainMenu("language=hu&firma=claas");
        Assert.Equal(SectionPreloader.TraktorBrand.Claas, GuiManager.SelectedBrand);
        Assert.True(GameObject.Find("logo_twm_en").activeSelf);
        EngineHost.Seconds(2.1f);
        Assert.False(GuiManager.Instance.tooltipKarriere.activeSelf);
        Assert.True(GuiManager.Instance.tooltipLogin.activeSelf);
    }

    [Fact]
    public void MainMenuButtonsSwapTexturesAndChangeSection()
    {
        GameObject mainMenu = MainMenu("language=en");
        SectionMainmenu menu = Menu(mainMenu);
        // Waits for the opening camera move to end before the buttons are used.
        FinishTweens();
        GameObject fastRace = menu.menuFastRace;
        // The texture is On while hovered or pressed and Off otherwise.
        EngineHost.Hover(fastRace, true);
        Assert.Equal(menu.textureMenuFastraceOn, fastRace.renderer.material.mainTexture);
        EngineHost.Hover(fastRace, false);
        Assert.Equal(menu.textureMenuFastraceOff, fastRace.renderer.material.mainTexture);
        EngineHost.Press(fastRace);
        Assert.Equal(menu.textureMenuFastraceOn, fastRace.renderer.material.mainTexture);
        Assert.True(ButtonController.buttonAction);
        // Releasing starts the move to tractor selection, and GuiActive stays false while it runs.
        EngineHost.Release(fastRace);
        Assert.Equal(menu.textureMenuFastraceOff, fastRace.renderer.material.mainTexture);
        Assert.Equal(GuiManager.GuiSection.TraktorSelection, GuiManager.Instance.CurrentActiveGuiSection);
        Assert.False(AbstractGuiSection.GuiActive);
        EngineHost.Seconds(0.3f);
        // This click on training comes while the move is still running; the asserts after
        // FinishTweens show it changed neither the section nor the racing type.
        EngineHost.Click(menu.menuTraining);
        FinishTweens();
        Assert.True(AbstractGuiSection.GuiActive);
        Assert.Equal(GuiManager.GuiSection.TraktorSelection, GuiManager.Instance.CurrentActiveGuiSection);
        Assert.Equal(SectionMainmenu.MainmenuButtons.FastRace, SectionMainmenu.GetSelectedRacingType);
        Assert.True(menu.traktorSelectionLogos.activeSelf);

        // Home returns to the main menu and hides the tractor logos.
        EngineHost.Click(menu.buttonHome.gameObject);
        FinishTweens();
        Assert.Equal(GuiManager.GuiSection.MainMenu, GuiManager.Instance.CurrentActiveGuiSection);
        Assert.False(menu.traktorSelectionLogos.activeSelf);

        // Training opens the options on their instructions page.
        EngineHost.Click(menu.menuTraining);
        FinishTweens();
        SectionOptions options = Options(mainMenu);
        Assert.True(options.gameObject.activeSelf);
        Assert.True(options.instructions.activeSelf);

        // The message shows the app page and hides the instructions.
        menu.SendMessage("OnBauerButtonUp");
        FinishTweens();
        Assert.True(options.landwirtApp.activeSelf);
        Assert.False(options.instructions.activeSelf);
    }

    [Fact]
    public void TractorSelectionDrivesTheChosenBrandToThePodium()
    {
        GameObject mainMenu = MainMenu("language=en&firma=fendt/jd/claas");
        SectionMainmenu menu = Menu(mainMenu);
        FinishTweens();
        // JD is preselected before entering the career, so its model and logo are shown first.
        GuiManager.SelectedBrand = SectionPreloader.TraktorBrand.JD;
        EngineHost.Click(menu.menuCareer);
        FinishTweens();
        Transform table = menu.traktorSelectionLogos.transform.FindChild("table");
        // Only the active logos, in table order.
        Transform[] logos = Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i)).Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { "fendt", "jd", "claas" }, logos.Select(t => t.FindChild("sprite_inactive").GetComponent<UISprite>().spriteName));
        GameObject jd = menu.traktorSelectionParent.FindChild("traktor_jd").gameObject;
        Assert.True(jd.activeSelf);
        Assert.Equal("jd", menu.spriteLogoTraktor.spriteName);
        Assert.True(menu.traktorSelectionTip1.activeSelf);

        // Hovering the first logo marks it while the selected JD stays marked; claas is not
        // marked.
        EngineHost.Hover(logos[0].gameObject, true);
        Assert.True(logos[0].FindChild("sprite_marked").GetComponent<UISprite>().enabled);
        Assert.True(logos[1].FindChild("sprite_marked").GetComponent<UISprite>().enabled);
        Assert.False(logos[2].FindChild("sprite_marked").GetComponent<UISprite>().enabled);

        // Clicking claas selects it at once; the model swap and the second tip follow about a
        // second later.
        EngineHost.Click(logos[2].gameObject);
        Assert.Equal(SectionPreloader.TraktorBrand.Claas, GuiManager.SelectedBrand);
        Assert.False(menu.traktorSelectionTip1.activeSelf);
        EngineHost.Seconds(1.1f);
        Assert.False(jd.activeSelf);
        Assert.True(menu.traktorSelectionParent.FindChild("traktor_claas").gameObject.activeSelf);
        Assert.True(menu.traktorSelectionTip2.activeSelf);

        // Clicking the shown tractor moves on to level selection.
        EngineHost.Click(menu.traktorSelectionParent.FindChild("traktor_claas").gameObject);
        FinishTweens();
        Assert.Equal(GuiManager.GuiSection.LevelSelection, GuiManager.Instance.CurrentActiveGuiSection);
        Assert.True(menu.levelSelection.activeSelf);
    }

    [Fact]
    public void LevelSelectionBuildsTheStagesAndStartsALevel()
    {
        // Only these two pictures exist; other level pictures fall back to texturePicNotFound.
        DataWith("stage_1/button_lvl_1_idle", "stage_1/trophy_silver");
        // A medal value of 2 recorded for stage 1; its first level then shows the trophy_silver
        // picture.
        PlayerPrefs.SetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", "1"), 2);
        GameObject mainMenu = MainMenu("language=en");
        SectionMainmenu menu = Menu(mainMenu);
        SectionLevelSelection selection = menu.levelSelection.GetComponent<SectionLevelSelection>();
        menu.StartLevelSelection();
        EngineHost.Frame();

        Transform holder = selection.levelHolder.transform;
        Transform level1 = holder.FindChild("s_1_lvl_1");
        Assert.Equal(16, Enumerable.Range(0, holder.childCount).Count(i => holder.GetChild(i).name.StartsWith("s_")));
        Assert.Equal("button_lvl_1_idle", level1.FindChild("texture_idle").GetComponent<UITexture>().material.mainTexture.name);
        Assert.Same(selection.texturePicNotFound, holder.FindChild("s_1_lvl_2/texture_idle").GetComponent<UITexture>().material.mainTexture);
        Assert.False(level1.GetComponent<ButtonController>().enabled);
        Assert.Equal("trophy_silver", level1.FindChild("texture_trophy_1(Clone)").GetComponent<UITexture>().material.mainTexture.name);
        Assert.Equal("OnButtonStartCareer", holder.FindChild("s_2_lvl_4_b").GetComponent<ButtonController>().functionButtonUp);
        Assert.Null(holder.FindChild("s_3_lvl_4_b").GetComponent<ButtonController>());
        Assert.False(selection.windowPurchaseTracks.activeSelf);

        // Releasing the scroll panel hides the scrolling tooltip.
        EngineHost.Release(selection.scrollingPanel.gameObject);
        Assert.False(selection.tooltipScrolling.activeSelf);

        // Rebuilt for fast race, where the level buttons call OnButtonStartLevel instead of the
        // career handler.
        selection.InitLevelSelection(SectionMainmenu.MainmenuButtons.FastRace);
        EngineHost.Frame();
        Transform stage3Level2 = holder.FindChild("s_3_lvl_2");
        Assert.Equal("OnButtonStartLevel", stage3Level2.GetComponent<ButtonController>().functionButtonUp);
        // A bare level manager receives the start; the click shows the loading screen, and one
        // frame later the selected stage and level are 3 and 2.
        GameObject levelManager = Make("level_manager");
        levelManager.AddComponent<LevelManager>();
        EngineHost.Click(stage3Level2.gameObject);
        Assert.True(GuiManager.Instance.loadingScreen.activeSelf);
        EngineHost.Frame();
        Assert.Equal(3, LevelManager.SelectedStageNr);
        Assert.Equal(2, LevelManager.SelectedLevelNr);
        // Removed, and a frame run, so the manager is gone before the test ends.
        Object.Destroy(levelManager);
        EngineHost.Frame();
    }

    [Fact]
    public void OptionsPagesShowInstructionsCopyrightHighscoresAppAndLinks()
    {
        GameObject mainMenu = MainMenu("language=en");
        Menu(mainMenu).StartOptions(false);
        SectionOptions options = Options(mainMenu);
        Assert.True(options.instructionSide1.activeSelf);
        // Button "3" shows page 4 with the texture "instruction_mobile_4", following the names set
        // up by FillOptions.
        EngineHost.Click(options.instructionButtonsHolder.transform.FindChild("3").gameObject);
        Assert.True(options.instructionSide4.activeSelf);
        Assert.False(options.instructionSide1.activeSelf);
        Assert.Equal("instruction_mobile_4", options.textureScreenInstructions.material.mainTexture.name);
        Assert.True(options.instructionButtonsHolder.transform.FindChild("3/sprite_active").gameObject.activeSelf);

        options.SendMessage("OnButtonCopyright");
        Assert.True(options.copyright.activeSelf);
        Assert.False(options.instructions.activeSelf);
        Assert.Equal(LocaCodes.Get(LocaCodes.OPTIONS_COPYRIGHT_TEXT1), Label(options.copyright, "label_text_1").text);

        // Stage 1, level 1 is selected before the highscores open.
        SetLevel(1, 1);
        // The key is stage 2's score name followed by level number 1; 65.5 seconds shows as
        // "01:05:50", one minute, five seconds and fifty hundredths, in the second entry.
        PlayerPrefs.SetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", "2") + 1, 65.5f);
        PlayerPrefs.SetInt(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", "2") + "BONUS", 3100);
        options.SendMessage("OnButtonHighscores");
        EngineHost.Frame();
        UILabel[] level1 = options.GetComponentsInChildren<UILabel>().Where(l => l.name == "labelLevel1(Clone)").ToArray();
        Assert.Equal(new[] { "-", "01:05:50", "-", "-" }, level1.Select(l => l.text));
        UILabel[] bonus = options.GetComponentsInChildren<UILabel>().Where(l => l.name == "labelLevelBonus(Clone)").ToArray();
        // Stage 2's bonus shows in the second bonus label.
        Assert.Equal("3100", bonus[1].text);

        options.SendMessage("OnButtonLandwirtApp");
        Assert.True(options.landwirtApp.activeSelf);
        Assert.True(options.link_android.activeSelf);
        // Three link calls open three URLs, the first a mailto link to
        // UserDataSynchronizer.destinationMailtoLink.
        options.OnOpenLink();
        options.OnButtonGalritorCx();
        options.OnButtonAppAndroid();
        Assert.Equal("mailto:" + UserDataSynchronizer.destinationMailtoLink, EngineHost.openedUrls[0]);
        Assert.Equal(3, EngineHost.openedUrls.Count);
    }
}
