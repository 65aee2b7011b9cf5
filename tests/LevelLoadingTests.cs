/*
 * Checks the way from the main menu into a race and back: loading a stage scene, loading a stage
 * bundle as the web player does, a missing bundle, restarting, moving on to the next level,
 * returning to the menu, and the level test scene. The two fields carry the menu and the level
 * manager from StartFromMenu or WebPlayerMenu into the test body; xUnit creates a fresh instance
 * for each test, so nothing carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelLoadingTests : LevelTest
{
    GameObject mainMenu;
    LevelManager manager;

    void StartFromMenu(int stageNr, int levelNr)
    {
        mainMenu = StartLevel(stageNr, levelNr);
        // StartLevel does not return its level manager, so the instance is fetched here.
        manager = LevelManager.Instance;
    }

    /// <summary>The menu and level manager in the editor, loading stages as the web player does.</summary>
    void WebPlayerMenu()
    {
        // Editor mode together with simulated web-player loading makes the preloader fetch the
        // stage bundle instead of loading the scene; the bundle test checks that no scene was
        // loaded.
        EngineHost.isEditor = true;
        LevelPreloadManager.simulateWebPlayerLoading = true;
        mainMenu = MainMenu("language=en");
        manager = LevelManagerFor(mainMenu);
    }

    [Fact]
    public void ALevelStartsFromTheMenuWithItsRenderSettings()
    {
        StartFromMenu(1, 1);
        Transform level = Loaded(1).transform.FindChild("level_1");
        // Only stage_1_level_1 was loaded, through the scene registered by RegisterStages.
        Assert.Equal(new[] { "stage_1_level_1" }, EngineHost.levelsLoaded);
        Assert.True(level.gameObject.activeInHierarchy);
        Assert.False(Loaded(1).transform.FindChild("level_2").gameObject.activeInHierarchy);
        Assert.False(level.FindChild(Anchor + "/anchor_center/end_sequence").gameObject.activeSelf);
        Assert.Equal(0f, manager.loadingScreenFade.GetComponent<TweenAlpha>().from);

        Driving player = Player();
        Assert.Same(manager.physicMaterialCar, player.transform.FindChild("main_colliders/t_collider2").GetComponent<BoxCollider>().material);
        Assert.True(player.transform.FindChild("traktor_models/traktor_fendt").gameObject.activeSelf);
        Assert.False(player.transform.FindChild("traktor_models/traktor_jd").gameObject.activeSelf);
        Assert.Equal(2, RankManager.trackLaps);
        // The actors panel's children less one come to three: the player and the two default
        // rivals.
        Assert.Equal(3, level.FindChild("minimap/gui_root/camera/panel/actors").childCount - 1);
        DynamicTraktorLogo3D banner = level.GetComponentInChildren<DynamicTraktorLogo3D>();
        Assert.Same(banner.logoFendt, banner.bannerModel.renderer.materials[1].mainTexture);
        Assert.True(level.FindChild("bonuspoints/row/bonus_1/whiteshine").gameObject.activeSelf);

        Assert.False(mainMenu.transform.FindChild("gui_manager").gameObject.activeSelf);
        Assert.False(mainMenu.transform.FindChild("root/camera/anchor/panel_main").gameObject.activeSelf);
        Assert.Contains("event twm13 level_start stage_1_lvl_1", GuiManager.Instance.googleAnalytics.hits);
        // 0.05 is level 1's fog from the stage builder.
        Assert.Equal(0.05f, RenderSettings.fogDensity);
        Assert.Equal(0.5f, RenderSettings.haloStrength);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        Assert.True(RenderSettingsManager.defaultRenderSettingsSet);

        Assert.False(player.soundDrivingLoop.isPlaying);
        // 3.2 seconds in, the driving sound has started; one second later it has still been played
        // only once.
        EngineHost.Seconds(3.2f);
        Assert.True(player.soundDrivingLoop.isPlaying);
        Assert.Equal(1f, AudioListener.volume);
        EngineHost.Seconds(1f);
        Assert.Single(player.soundDrivingLoop.played);
    }

    [Fact]
    public void TheWebPlayerLoadsTheStageBundleWithTheLoadingBar()
    {
        WebPlayerMenu();
        RegisterStages();
        GuiManager.Instance.StartLevelPreloader(2, 1);
        // Every width the loading bar takes on is collected, so values passed during the load can
        // be checked afterwards.
        HashSet<float> bar = new HashSet<float>();
        Assert.True(EngineHost.RunUntil(() =>
        {
            bar.Add(manager.lvlPreloadManager.loadingBar.transform.localScale.x);
            return Loaded(2) != null && !mainMenu.activeSelf;
        }));
        // Empty because the stage came from the bundle and no scene was loaded.
        Assert.Empty(EngineHost.levelsLoaded);
        Assert.Contains(101f, bar);
        Assert.Contains(151.5f, bar);
        Assert.True(Loaded(2).transform.FindChild("level_1").gameObject.activeInHierarchy);
        Assert.Equal(2, LevelManager.SelectedStageNr);
    }

    [Fact]
    public void AMissingStageBundleIsReportedAndLetGo()
    {
        WebPlayerMenu();
        // No stages were registered, so the bundle cannot be found.
        GuiManager.Instance.StartLevelPreloader(2, 1);
        EngineHost.Seconds(2f);
        Assert.Contains(EngineHost.log, line => line.StartsWith("Error: Couldn't load assetbundle from: file://"));
        Assert.Null(Loaded(2));
    }

    [Fact]
    public void RestartNextLevelAndBackToTheMenu()
    {
        StartFromMenu(1, 1);
        GameObject firstStage = Loaded(1);
        // 5.2 seconds in, the race is past its countdown.
        EngineHost.Seconds(5.2f);
        Player().RestartGame();
        // After the restart and one frame, the menu is shown again and the start sequence runs
        // again.
        EngineHost.Frame();
        Assert.True(StartSequence.sequenceRunning);
        Assert.True(mainMenu.activeSelf);
        Assert.True(EngineHost.RunUntil(() => !mainMenu.activeSelf));
        // Still one loaded scene: the restart reuses the stage already loaded, with level_1 active
        // again.
        Assert.Single(EngineHost.levelsLoaded);
        Assert.True(firstStage.transform.FindChild("level_1").gameObject.activeInHierarchy);
        AssertTheRaceStartsAgain();

        manager.ActivateLevel(1, 2);
        Assert.True(EngineHost.RunUntil(() => Loaded(1) != null && Loaded(1).transform.FindChild("level_2").gameObject.activeInHierarchy));
        // Checked with == rather than Assert.Null: the first stage was destroyed when level 2
        // loaded, and a destroyed object compares equal to null without being a null reference.
        Assert.True(firstStage == null);
        Assert.Equal("stage_1_level_2", EngineHost.levelsLoaded.Last());
        // 0.1 is level 2's fog.
        Assert.Equal(0.1f, RenderSettings.fogDensity);

        // Counted before going back to the menu, so the later assert can check that exactly one
        // more game_start event was sent.
        int starts = GuiManager.Instance.googleAnalytics.hits.Count(h => h.Contains("game_start"));
        EngineHost.Frames(2);
        Loaded(1).GetComponentInChildren<SpeedAccelerator>().OnButtonMainMenu();
        EngineHost.Frame();
        Assert.True(Loaded(1).transform.FindChild("level_2/" + Anchor + "/anchor_bottom_right/loading_screen").gameObject.activeSelf);
        EngineHost.Seconds(1f);
        // Either a removed or an inactive stage passes.
        Assert.False(Loaded(1) == null ? false : Loaded(1).activeInHierarchy);
        Assert.True(mainMenu.transform.FindChild("gui_manager").gameObject.activeSelf);
        Assert.True(mainMenu.transform.FindChild("root/camera/anchor/panel_main").gameObject.activeSelf);
        Assert.False(GuiManager.Instance.loadingScreen.activeSelf);
        Assert.Equal(starts + 1, GuiManager.Instance.googleAnalytics.hits.Count(h => h.Contains("game_start")));
        Assert.Equal(0.01f, RenderSettings.fogDensity);
    }

    [Fact]
    public void TheLevelTestSceneActivatesTheSelectedLevel()
    {
        LevelManagerTestscene testScene = TestScene(1, 2);
        GameObject stage = testScene.stagelevels;
        GameObject loadingCamera = testScene.transform.FindChild("camera").gameObject;
        // Already true after the build, before any frame has run.
        Assert.True(EndSequence.startedFromLevelScene);
        EngineHost.Frame();
        // The first frame switches level_1's loading screen on once.
        Assert.Equal(1, stage.transform.FindChild("level_1/" + Anchor + "/anchor_bottom_right/loading_screen").GetComponent<Probe>().enables);
        EngineHost.Frame();
        // After the second frame the loading camera is off, only level_2 stays active, and the fog
        // is level 2's 0.1.
        Assert.False(loadingCamera.activeSelf);
        Assert.Equal("stage_1", LevelManagerTestscene.StageName);
        Assert.False(stage.transform.FindChild("level_1").gameObject.activeSelf);
        Assert.True(stage.transform.FindChild("level_2").gameObject.activeSelf);
        Assert.False(stage.transform.FindChild("level_2/" + Anchor + "/anchor_center/end_sequence").gameObject.activeSelf);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        EngineHost.Frames(2);
        // Three driving scripts: the player and the two default rivals.
        Assert.Equal(3, EndSequence.drivingScripts.Length);
        Assert.True(Player().transform.FindChild("traktor_lights/general_lights").gameObject != null);
        Assert.Equal(Player().speedAccelerator, stage.transform.FindChild("level_2/" + Anchor).GetComponent<SpeedAccelerator>());
    }
}
