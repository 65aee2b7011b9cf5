/*
 * Builds a stage scene in the shape the level scripts look up, and wires a level manager to the
 * main menu so tests can load and run a race. Stage makes stage_N with four levels, each holding a
 * GUI anchor with pause and end screens, waypoints, a minimap, the player's tractor, the rivals, a
 * banner and two bonus points, each level saved inactive. RegisterStages hands that builder to the
 * engine under every scene name and bundle name, LevelManagerFor adds the manager and preloader
 * beside the menu, and StartLevel runs the menu's own loading path. Loaded, InLevel and Player
 * find the running copy, whose root name ends in "(Clone)".
 */
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>A stage scene as far as the level scripts look it up, and the level manager beside the menu.</summary>
public abstract class LevelTest : GameTest
{
    /// <summary>
    /// The speed accelerator's place inside a level; tests use the same path to reach the loading
    /// screen and end sequence below it.
    /// </summary>
    protected const string Anchor = "gui_root/camera/anchor/gui_panel/speed_accelerator_anchor";
    /// <summary>
    /// Every brand model of a tractor gets these four wheel objects.
    /// </summary>
    static readonly string[] Wheels = { "wheel_back_left", "wheel_back_right", "wheel_front_left", "wheel_front_right" };

    /// <summary>stage_N with its four levels, saved inactive, each with a player and the rivals given.</summary>
    protected static GameObject Stage(int stageNr, int rivals = 2)
    {
        GameObject stage = null;
        EngineHost.Build(() =>
        {
            stage = Make("stage_" + stageNr);
            // Each level is switched off once it is built; loading then decides which one to show,
            // as the loading tests check.
            for (int levelNr = 1; levelNr <= 4; levelNr++) Level(stage, levelNr, rivals).SetActive(false);
        });
        return stage;
    }

    protected static void RegisterStages(int rivals = 2)
    {
        for (int stageNr = 1; stageNr <= 4; stageNr++)
        {
            // A copy per iteration: the lambdas below would otherwise all capture the one loop
            // variable and, when run later, see its final value of 5.
            int nr = stageNr;
            // Each of a stage's four scene names builds the whole stage; "stage_3_level_2" and
            // "stage_3_level_4" both build stage_3. levelNr is used only for the name and is not
            // captured.
            for (int levelNr = 1; levelNr <= 4; levelNr++) EngineHost.RegisterScene("stage_" + nr + "_level_" + levelNr, () => Stage(nr, rivals));
            // The bundle name is what loading as the web player asks for; the test without
            // RegisterStages shows what happens when it is missing.
            EngineHost.RegisterBundle("prefab_default_stage_" + nr + ".unity3d", () => Stage(nr, rivals));
        }
    }

    static GameObject Level(GameObject stage, int levelNr, int rivals)
    {
        GameObject level = Make("level_" + levelNr, stage);
        RenderSettingsManager renderSettings = Make<RenderSettingsManager>("render_settings", level);
        // Gives each level its own fog, 0.05 for level 1 and 0.1 for level 2, which is how the
        // tests tell which level's settings were applied.
        renderSettings.fogDensity = 0.05f * levelNr;
        renderSettings.ambientLight = Color.white;
        // Path makes every missing object along Anchor, so the speed accelerator sits at the same
        // place in every level.
        SpeedAccelerator speed = Path<SpeedAccelerator>(level, Anchor);
        GameObject anchor = speed.gameObject;
        // After this AutoFill the accelerator's cam and pauseScreen exist, which the next line and
        // the pause screen loop need.
        AutoFill(speed);
        speed.cam.orthographic = true;
        Path<UISprite>(anchor, "anchor_bottom_left/button_turbo").spriteName = "button_nitro_off";
        Path<UILabel>(anchor, "anchor_bottom_left/label_frame_counter_32");
        // The Probe counts how often the loading screen is switched on; the screen itself is saved
        // inactive.
        Path(anchor, "anchor_bottom_right/loading_screen").AddComponent<Probe>().gameObject.SetActive(false);
        Path<UILabel>(anchor, "anchor_top_left/position/label_rank_32");
        Path<UILabel>(anchor, "anchor_top_left/position/label_round_32");
        Path<UISprite>(anchor, "anchor_top/wrong_way");
        foreach (string box in new[] { "checkbox_sound", "checkbox_musik" })
        {
            Path<UICheckbox>(speed.pauseScreen, box);
            Path<UILabel>(speed.pauseScreen, box + "/Label");
        }
        foreach (string label in new[] { "label_top", "label_text_1", "label_text_2", "label_text_3", "button_resume/label", "button_home/label" }) Path<UILabel>(speed.pauseScreen, label);
        AutoFill(Path<StartSequence>(anchor, "anchor_top/start_sequence"));

        EndSequence end = Path<EndSequence>(anchor, "anchor_center/end_sequence");
        // Set before AutoFill so the end sequence keeps this accelerator instead of getting a new
        // child.
        end.speedAccelerator = speed;
        AutoFill(end);
        end.fanfare.AddComponent<AudioSource>();
        Make<UILabel>("label_20", end.buttonStageFinishedContinue.gameObject);
        Make<UILabel>("label_20", end.buttonUnlockedContinue.gameObject);
        // Passing true includes buttons on inactive children, so every button under the end
        // sequence gets a "label" child, the two continue buttons in addition to their "label_20".
        foreach (ButtonController b in end.GetComponentsInChildren<ButtonController>(true)) Make<UILabel>("label", b.gameObject);

        Path<WoWCamera>(level, "cameras/camera_follow").gameObject.AddComponent<Camera>();
        GameObject waypoints = Make("waypoints", level);
        waypoints.AddComponent<RankManager>();
        // Three track waypoints, triggers at height 20 and 100 apart along z: 0, 100 and 200.
        string[] track = { "waypoint_0", "waypoint_1", "waypoint_2_end" };
        for (int i = 0; i < track.Length; i++)
        {
            WaypointTrack waypoint = Path<WaypointTrack>(waypoints, "waypoints_track/" + track[i]);
            waypoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            waypoint.transform.position = new Vector3(0, 20, 100 * i);
        }
        // Three groups of rival waypoints with rivals + 1 points each; for two rivals that is wp_0
        // to wp_2 at x 0, 10 and 20, with z set to 100 times the group number.
        for (int group = 1; group <= 3; group++)
        {
            for (int i = 0; i <= rivals; i++)
            {
                WaypointManager wp = Path<WaypointManager>(waypoints, "waypoints_enemies/group_" + group + "/wp_" + i);
                wp.gameObject.AddComponent<BoxCollider>();
                wp.gameObject.AddComponent<MeshRenderer>();
                wp.transform.position = new Vector3(10 * i, 20, 100 * group);
            }
        }
        // The minimap gets a single actor sprite under its actors panel.
        Path<UISprite>(level, "minimap/gui_root/camera/panel/actors/actor");
        Make<MinimapManager>("minimap_manager", level);

        // The player starts at x 0 and rival i at x 10 times i, all at height 20 and z -10, behind
        // the first track waypoint.
        Tractor(level, "main_traktor").transform.position = new Vector3(0, 20, -10);
        GameObject enemies = Make("enemies", level);
        for (int i = 1; i <= rivals; i++) Tractor(enemies, "enemy_" + i).transform.position = new Vector3(10 * i, 20, -10);

        DynamicTraktorLogo3D logo = Make<DynamicTraktorLogo3D>("banner", level);
        AutoFill(logo);
        // Two materials on the banner; the loading test expects the selected brand's logo on the
        // second.
        logo.bannerModel.AddComponent<MeshRenderer>().materials = new[] { new Material(null), new Material(null) };

        // bonus_1 and bonus_2 sit side by side under bonuspoints/row, each with a whiteshine
        // child, a trigger collider and particles.
        GameObject bonus = Path(level, "bonuspoints/row/bonus_1");
        Make("whiteshine", bonus);
        bonus.AddComponent<BoxCollider>().isTrigger = true;
        bonus.AddComponent<ParticleSystem>();
        GameObject meshes = Make("meshes", level);
        // The mesh holder is inactive; both bonus controllers share its default mesh and its first
        // listed mesh.
        meshes.SetActive(false);
        BonuspointController bonusPoint = bonus.AddComponent<BonuspointController>();
        bonusPoint.defaultMesh = Make("bonus_mesh", meshes);
        bonusPoint.meshes.Add(Make("bonus_mesh_100", meshes));
        GameObject snow = Path(level, "bonuspoints/row/bonus_2");
        Make("whiteshine", snow);
        snow.AddComponent<BoxCollider>().isTrigger = true;
        snow.AddComponent<ParticleSystem>();
        BonuspointControllerSnow snowPoint = snow.AddComponent<BonuspointControllerSnow>();
        // Only the snow bonus point has its point value set here.
        snowPoint.points = 100;
        snowPoint.defaultMesh = bonusPoint.defaultMesh;
        snowPoint.meshes.Add(bonusPoint.meshes[0]);
        return level;
    }

    static GameObject Tractor(GameObject parent, string name)
    {
        GameObject tractor = Make(name, parent);
        // The player and every rival get the same parts: body, driving, computer AI and crash
        // handling.
        tractor.AddComponent<Rigidbody>();
        Driving driving = tractor.AddComponent<Driving>();
        tractor.AddComponent<ComputerDrivingAI>();
        tractor.AddComponent<CrashManager>();
        // Colliders t_collider1 to t_collider3; the loading test checks the car material on
        // t_collider2, and PlayerCollider picks them by number.
        for (int i = 1; i <= 3; i++) Path<BoxCollider>(tractor, "main_colliders/t_collider" + i);
        driving.flWheelCollider = Path<WheelCollider>(tractor, "wheel_colliders/wheel_fl");
        driving.frWheelCollider = Path<WheelCollider>(tractor, "wheel_colliders/wheel_fr");
        driving.blWheelCollider = Path<WheelCollider>(tractor, "wheel_colliders/wheel_bl");
        driving.brWheelCollider = Path<WheelCollider>(tractor, "wheel_colliders/wheel_br");
        driving.nitroLeft = Path<ParticleSystem>(tractor, "nitro_left");
        driving.nitroRight = Path<ParticleSystem>(tractor, "nitro_right");
        driving.traktorSoundManager = Make("traktor_sound_manager", tractor);
        foreach (string sound in new[] { "loop_driving", "loop_nitro", "sound_crash", "sound_button_collected" }) Path<AudioSource>(driving.traktorSoundManager, sound);
        // A model with four wheels and brake and headlight objects for each brand in
        // MainMenuScene.Brands, so whichever brand is selected finds its own model and lights.
        foreach (string brand in MainMenuScene.Brands)
        {
            foreach (string wheel in Wheels) Path(tractor, "traktor_models/traktor_" + brand + "/" + wheel);
            Path(tractor, "traktor_lights/traktor_" + brand + "/brake");
            Path(tractor, "traktor_lights/traktor_" + brand + "/headlights");
        }
        foreach (string light in new[] { "dimmed", "halogen", "led", "xenon" }) Path(tractor, "traktor_lights/general_lights/" + light);
        Make("nitro_collected_effect", tractor);
        Make<Camera>("camera_first_person", tractor);
        Path<UILabel>(tractor, "infopad/sprite");
        // Both side sensors are trigger colliders.
        Path<CollisionDetectionSensor>(tractor, "sensors/left").gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Path<CollisionDetectionSensor>(tractor, "sensors/right").gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return tractor;
    }

    /// <summary>The level manager and the stage preloader beside the main menu.</summary>
    protected static LevelManager LevelManagerFor(GameObject mainMenu)
    {
        LevelManager manager = null;
        EngineHost.Build(() =>
        {
            manager = Make<LevelManager>("level_manager");
            manager.mainMenuMain = mainMenu;
            manager.mainMenu = Menu(mainMenu);
            manager.physicMaterialCar = new PhysicMaterial();
            GameObject anchor = mainMenu.transform.FindChild("root/camera/anchor").gameObject;
            // The fade and loading sprites sit under the menu's anchor, next to its panels.
            manager.loadingScreenFade = Make<UISprite>("loading_fade", anchor).gameObject;
            manager.loadingScreenSprite = Make<UISprite>("loading_sprite", anchor).gameObject;
            LevelPreloadManager preloader = Make<LevelPreloadManager>("level_preload_manager");
            // The preloader gets an anchor_bottom child and a loading bar inside its holder; the
            // web-player test reads the bar's width during loading.
            Make("anchor_bottom", preloader.gameObject);
            preloader.loadingBarHolder = Make("loading_bar_holder", preloader.gameObject);
            preloader.loadingBar = Make<UISprite>("loading_bar", preloader.loadingBarHolder);
            manager.lvlPreloadManager = preloader;
            // The preloader is switched off only after it is fully set up.
            preloader.gameObject.SetActive(false);
        });
        return manager;
    }

    /// <summary>The menu, the level manager and the stages, with stage_N level_M started from the menu (its loading screen on, as the level selection does).</summary>
    protected static GameObject StartLevel(int stageNr, int levelNr, int rivals = 2)
    {
        // Fendt as the brand, so its tractor model is the one shown after loading.
        GameObject mainMenu = MainMenu("language=en&firma=fendt");
        LevelManagerFor(mainMenu);
        RegisterStages(rivals);
        // The loading screen goes on before the preloader starts, as the level selection does.
        GuiManager.Instance.StartLoadingScreen();
        GuiManager.Instance.StartLevelPreloader(stageNr, levelNr);
        // RunUntil's result is asserted, so a load that never finishes fails here rather than in a
        // later check.
        Xunit.Assert.True(EngineHost.RunUntil(() => Loaded(stageNr) != null && !mainMenu.activeSelf));
        return mainMenu;
    }

    /// <summary>After the countdown, the player's tractor drives again: it gets torque forward.</summary>
    protected static void AssertTheRaceStartsAgain()
    {
        // 4.2 seconds takes the race past its countdown.
        EngineHost.Seconds(4.2f);
        Xunit.Assert.False(StartSequence.sequenceRunning);
        // Full forward input for one frame; the game's forward torque on the back-left wheel is
        // below zero, and the axis goes back to 0 so later frames do not keep driving.
        EngineHost.SetAxis("Vertical", 1f);
        EngineHost.Frame();
        Xunit.Assert.True(Player().blWheelCollider.motorTorque < 0f);
        EngineHost.SetAxis("Vertical", 0f);
    }

    /// <summary>The running level's object at path.</summary>
    protected static GameObject InLevel(string path)
    {
        // The loaded stage is a copy named "stage_N(Clone)"; FindChild returns null for a missing
        // path, and .gameObject then throws.
        return GameObject.Find("stage_" + LevelManager.SelectedStageNr + "(Clone)/level_" + LevelManager.SelectedLevelNr).transform.FindChild(path).gameObject;
    }

    protected static Collider PlayerCollider(int nr = 1)
    {
        // nr runs from 1 to 3, matching the colliders made by Tractor.
        return Player().transform.FindChild("main_colliders/t_collider" + nr).GetComponent<Collider>();
    }

    /// <summary>The level test scene: every level of stage_N active until LevelManagerTestscene picks one.</summary>
    protected static LevelManagerTestscene TestScene(int stageNr, int levelNr, int rivals = 2)
    {
        // Set before the scene is built, so the test scene finds the selected stage and level
        // already in place.
        SetLevel(stageNr, levelNr);
        GameObject stage = Stage(stageNr, rivals);
        LevelManagerTestscene testScene = null;
        EngineHost.Build(() =>
        {
            // Switched back on because Stage saves every level inactive; LevelManagerTestscene
            // then leaves only the selected one active.
            for (int i = 0; i < 4; i++) stage.transform.GetChild(i).gameObject.SetActive(true);
            testScene = Make<LevelManagerTestscene>("level_manager_testscene");
            testScene.stagelevels = stage;
            // This child is the loading camera that the test scene switches off.
            Make<Camera>("camera", testScene.gameObject);
        });
        return testScene;
    }

    /// <summary>The stage root of a loaded stage.</summary>
    protected static GameObject Loaded(int stageNr)
    {
        // Null until the stage has loaded, and again once it is gone.
        return GameObject.Find("stage_" + stageNr + "(Clone)");
    }

    /// <summary>
    /// Found by name; only the player's tractor is called main_traktor.
    /// </summary>
    protected static Driving Player() { return GameObject.Find("main_traktor").GetComponent<Driving>(); }
}
