/*
 * Runs whole race levels through LevelTest's StartLevel and checks how driving, AI, ranking,
 * pickup, collision, HUD and minimap scripts behave together in a loaded level. Most tests call
 * Race, which starts a stage and waits out the start sequence, then feed input through EngineHost
 * (axes, keys, mouse, trigger and collision events) and read results from Player, the rivals under
 * enemies, and objects found by InLevel paths. Static flags such as StartSequence.sequenceRunning,
 * EndSequence.endSequenceRunning and Driving.playDemoMode carry race state between scripts, and
 * several tests set them directly.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class RaceTests : LevelTest
{
    /// <summary>
    /// Holds the main menu StartLevel returns, so a test can check the menu comes back after
    /// leaving the race.
    /// </summary>
    GameObject mainMenu;

    /// <summary>A race of stage_N level_M, past its start sequence.</summary>
    void Race(int stageNr, int levelNr = 1)
    {
        // After 4.2 s the start sequence must be over; the assertion stops the test early if it is
        // not.
        mainMenu = StartLevel(stageNr, levelNr);
        EngineHost.Seconds(4.2f);
        Assert.False(StartSequence.sequenceRunning);
    }

    /// <summary>
    /// Rival numbers follow the enemy_N object names; Find returns null for a missing enemy and
    /// GetComponent then throws.
    /// </summary>
    static Driving Rival(int nr) { return GameObject.Find("enemies/enemy_" + nr).GetComponent<Driving>(); }

    [Fact]
    public void TheHudShowsSpeedTimeAndNitroAndPausesTheGame()
    {
        // Sound is switched off here, which is why the pause screen's sound checkbox is unchecked
        // later.
        PlayerPrefs.SetInt("soundIsActivated", 0);
        mainMenu = StartLevel(1, 1);
        SpeedAccelerator hud = InLevel(Anchor).GetComponent<SpeedAccelerator>();
        EngineHost.Frame();
        Assert.Equal("00:00:00", hud.labelTime.text);
        EngineHost.Seconds(4.2f);
        // A wheel rpm of -100 is shown as 9 km/h after 18 frames.
        Player().blWheelCollider.rpm = -100;
        EngineHost.Frames(18);
        Assert.Equal("9 km/h", hud.labelSpeed.text);
        // Backdating the start by 65.25 s, plus the one frameTime the next Frame adds, makes the
        // label 01:05:25: 1 minute, 5 seconds and 25 hundredths.
        StartSequence.startTimeStamp = Time.time - 65.25f + EngineHost.frameTime;
        EngineHost.Frame();
        Assert.Equal("01:05:25", hud.labelTime.text);
        Player().FillNitro();
        EngineHost.Frame();
        Assert.Equal(1f, hud.spriteTurboView.fillAmount, 3);

        // With the wheel stopped, back gives torque +30 on one rear wheel and the speed button -50
        // on the other, the sign marking the direction.
        Player().blWheelCollider.rpm = 0;
        hud.OnButtonBackOn();
        EngineHost.Frame();
        Assert.Equal(30f, Player().blWheelCollider.motorTorque, 3);
        hud.OnButtonSpeedOn();
        EngineHost.Frame();
        Assert.Equal(-50f, Player().brWheelCollider.motorTorque, 3);
        hud.OnButtonSpeedOff();

        // With this orthographic size, dragging to mouse y 576 puts the accelerator at 415 and y 0
        // puts it at 50; 0.4 s after release it sits at 145.
        hud.cam.orthographicSize = 1000f;
        EngineHost.Press(hud.gameObject);
        EngineHost.SetMousePosition(new Vector3(0, 576, 0));
        EngineHost.Frame();
        Assert.Equal(415f, hud.accelerator.transform.localPosition.y, 3);
        EngineHost.SetMousePosition(new Vector3(0, 0, 0));
        EngineHost.Frame();
        Assert.Equal(50f, hud.accelerator.transform.localPosition.y, 3);
        EngineHost.Release(hud.gameObject);
        EngineHost.Seconds(0.4f);
        Assert.Equal(145f, hud.accelerator.transform.localPosition.y, 3);

        // Pausing zeroes timeScale and volume, fills the localized top label and mirrors the
        // stored sound and music settings; Time.time then stays put across frames.
        hud.OnButtonPauseGame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(LocaCodes.Get(LocaCodes.PAUSE_LABEL_TOP), hud.pauseScreen.transform.FindChild("label_top").GetComponent<UILabel>().text);
        Assert.False(hud.pauseScreen.transform.FindChild("checkbox_sound").GetComponent<UICheckbox>().isChecked);
        Assert.True(hud.pauseScreen.transform.FindChild("checkbox_musik").GetComponent<UICheckbox>().isChecked);
        float paused = Time.time;
        EngineHost.Frames(3);
        Assert.Equal(paused, Time.time);
        hud.OnButtonPauseResume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(hud.pauseScreen.activeSelf);
        hud.OnButtonPauseGame();
        // Home from pause restores volume, and 0.6 s later the main menu's gui_manager is active
        // again.
        hud.OnButtonPauseHome();
        Assert.Equal(1f, AudioListener.volume);
        EngineHost.Seconds(0.6f);
        Assert.True(mainMenu.transform.FindChild("gui_manager").gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayerDrivesWithTorquesSteeringNitroAndResets()
    {
        Race(3);
        Driving p = Player();
        // Full throttle gives -50 at the rear and -62 at the front; at rpm -2200 the rear torque
        // drops to 0.
        EngineHost.SetAxis("Vertical", 1f);
        EngineHost.Frame();
        Assert.Equal(-50f, p.blWheelCollider.motorTorque, 3);
        Assert.Equal(-62f, p.flWheelCollider.motorTorque, 3);
        p.blWheelCollider.rpm = -2200;
        EngineHost.Frame();
        Assert.Equal(0f, p.brWheelCollider.motorTorque);
        p.blWheelCollider.rpm = -100;
        // Reverse input at rpm -100 brakes with 100 and shows the brake light; at rpm 0 the same
        // input drives at +50.
        EngineHost.SetAxis("Vertical", -1f);
        EngineHost.Frame();
        Assert.Equal(100f, p.frWheelCollider.brakeTorque);
        Assert.True(p.transform.FindChild("traktor_lights/traktor_fendt/brake").gameObject.activeSelf);
        p.blWheelCollider.rpm = 0;
        EngineHost.Frame();
        Assert.Equal(50f, p.blWheelCollider.motorTorque, 3);

        // With sensor offset 2 and full right, steering is 18 at speed 21 but 6 at 105, so the
        // angle narrows as speed rises.
        p.rigidbody.velocity = new Vector3(0, 0, 21);
        p.steerOffsetFromSensor = 2f;
        EngineHost.SetAxis("Horizontal", 1f);
        EngineHost.Frame();
        Assert.Equal(18f, p.flWheelCollider.steerAngle, 3);
        p.rigidbody.velocity = new Vector3(0, 0, 105);
        EngineHost.Frame();
        Assert.Equal(6f, p.frWheelCollider.steerAngle, 3);

        // With full nitro and Space held, rear torque doubles from -50 to -100 and nitro starts to
        // drain.
        p.FillNitro();
        EngineHost.SetAxis("Vertical", 1f);
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frame();
        Assert.Equal(-100f, p.blWheelCollider.motorTorque, 3);
        Assert.True(p.GetNitro() < 1f);
        EngineHost.ReleaseKey(KeyCode.Space);

        // C switches from camera_follow to the first-person camera; releasing and pressing C again
        // is a new press that switches back, and with F held the frame counter label reads FPS.
        EngineHost.PressKey(KeyCode.C);
        EngineHost.Frame();
        Assert.False(InLevel("cameras/camera_follow").activeSelf);
        Assert.True(p.transform.FindChild("camera_first_person").gameObject.activeSelf);
        EngineHost.ReleaseKey(KeyCode.C);
        EngineHost.PressKey(KeyCode.C);
        EngineHost.PressKey(KeyCode.F);
        EngineHost.Frame();
        Assert.True(InLevel("cameras/camera_follow").activeSelf);
        Assert.StartsWith("FPS: ", InLevel(Anchor + "/anchor_bottom_left/label_frame_counter_32").GetComponent<UILabel>().text);

        Transform waypoint = InLevel("waypoints/waypoints_track/waypoint_1").transform;
        // Turning the next waypoint to face back (yaw 180) shows wrong_way; rank 2 set on every
        // driving script shows as 2, and the round label reads 1 / 2.
        waypoint.eulerAngles = new Vector3(0, 180, 0);
        p.SetNextWaypointOfMainTraktor(waypoint);
        foreach (Driving d in EndSequence.drivingScripts) d.SetMainTraktorRank(2);
        EngineHost.Frame();
        Assert.True(InLevel(Anchor + "/anchor_top/wrong_way").activeSelf);
        Assert.Equal("2", InLevel(Anchor + "/anchor_top_left/position/label_rank_32").GetComponent<UILabel>().text);
        Assert.Equal("1 / 2", InLevel(Anchor + "/anchor_top_left/position/label_round_32").GetComponent<UILabel>().text);

        EngineHost.SetAxis("Vertical", 0f);
        // Left far below its last waypoint, the player is moved within 1.5 s to 3 units above it
        // (y 33) with the waypoint's yaw of 90.
        p.SetLastWaypointPosition(new Vector3(0, 30, 100), new Vector3(0, 90, 0), 1);
        p.transform.position = new Vector3(0, 10, 0);
        EngineHost.Seconds(1.5f);
        Assert.Equal(new Vector3(0, 33, 100), p.transform.position);
        Assert.Equal(90f, p.transform.eulerAngles.y, 2);

        p.SetLastWaypointPosition(Vector3.zero, Vector3.zero, 1);
        EngineHost.Seconds(1f);
        // R restarts the start sequence within two frames.
        EngineHost.PressKey(KeyCode.R);
        EngineHost.Frames(2);
        Assert.True(StartSequence.sequenceRunning);
    }

    [Fact]
    public void RivalsFollowTheirWaypointsWithLimitsByRankAndResetWhenStuck()
    {
        Race(1);
        Driving rival = Rival(1);
        ComputerDrivingAI ai = rival.GetComponent<ComputerDrivingAI>();
        // group_1 holds waypoints for three distinct tractors, the player's AI among them; Single
        // also throws unless this rival owns exactly one waypoint in group_1 and in group_2.
        WaypointManager[] group1 = InLevel("waypoints/waypoints_enemies/group_1").GetComponentsInChildren<WaypointManager>();
        Assert.Equal(3, group1.Select(w => w.correspondingTraktor).Distinct().Count());
        Assert.Contains(group1, w => w.correspondingTraktor == Player().GetComponent<ComputerDrivingAI>());
        WaypointManager first = group1.Single(w => w.correspondingTraktor == ai);
        WaypointManager second = InLevel("waypoints/waypoints_enemies/group_2").GetComponentsInChildren<WaypointManager>().Single(w => w.correspondingTraktor == ai);

        // Rival at the origin facing +z: a target 45 degrees to the right gives full steer 1 and
        // no nitro, a target straight ahead gives steer 0 and nitro.
        rival.transform.position = new Vector3(0, 20, 0);
        rival.transform.eulerAngles = Vector3.zero;
        first.transform.position = new Vector3(100, 20, 100);
        EngineHost.Frame();
        Assert.Equal(1f, ai.GetAISteer(), 3);
        Assert.False(ai.GetAINitroPressed());
        first.transform.position = new Vector3(0, 20, 100);
        EngineHost.Frame();
        Assert.Equal(0f, ai.GetAISteer(), 3);
        Assert.True(ai.GetAINitroPressed());
        // With the first waypoint 20 units ahead, within two frames the rival steers fully left
        // toward the second one at x -100.
        second.transform.position = new Vector3(-100, 20, 120);
        first.transform.position = new Vector3(0, 20, 20);
        EngineHost.Frames(2);
        Assert.Equal(-1f, ai.GetAISteer(), 3);

        // Rival rank 3 with the player at rank 1, 40 units apart, gives max speed 150; rival rank
        // 1 with the player at 2 gives 85, and 70 once the rival is 90 units ahead.
        rival.SetAllTraktorRanks(3);
        rival.SetMainTraktorRank(1);
        rival.transform.position = Player().transform.position + new Vector3(0, 0, 40);
        EngineHost.Frame();
        Assert.Equal(150f, rival.GetMaxSpeed(), 3);
        rival.SetAllTraktorRanks(1);
        rival.SetMainTraktorRank(2);
        EngineHost.Frame();
        Assert.Equal(85f, rival.GetMaxSpeed(), 3);
        rival.transform.position = Player().transform.position + new Vector3(0, 0, 90);
        EngineHost.Frame();
        Assert.Equal(70f, rival.GetMaxSpeed(), 3);

        rival.SetLastWaypointPosition(new Vector3(50, 20, 50), Vector3.zero, 1);
        // After 2.5 s the rival is put back 3 units above its last waypoint.
        EngineHost.Seconds(2.5f);
        Assert.Equal(new Vector3(50, 23, 50), rival.transform.position);
    }

    [Fact]
    public void RanksAndLapsFollowTheWaypointsInOrderUntilTheFinish()
    {
        Race(1);
        RankManager ranks = InLevel("waypoints").GetComponent<RankManager>();
        Transform player = Player().transform;
        Transform rival = Rival(1).transform;
        // Track waypoint nr is child nr of waypoints_track.
        System.Func<int, GameObject> waypoint = nr => InLevel("waypoints/waypoints_track").transform.GetChild(nr).gameObject;
        Collider rivalCollider = rival.FindChild("main_colliders/t_collider1").GetComponent<Collider>();

        // Entering waypoint 1 first is ignored and the last checkpoint stays -1; waypoints count
        // only in order from 0.
        EngineHost.TriggerEnter(waypoint(1), PlayerCollider());
        Assert.Equal(-1, ranks.getLastCheckpointForTraktor(player));
        EngineHost.TriggerEnter(waypoint(0), PlayerCollider());
        EngineHost.TriggerEnter(waypoint(1), PlayerCollider());
        EngineHost.TriggerEnter(waypoint(0), rivalCollider);
        EngineHost.TriggerEnter(waypoint(1), rivalCollider);
        EngineHost.TriggerEnter(waypoint(0), Rival(2).transform.FindChild("main_colliders/t_collider1").GetComponent<Collider>());
        Assert.Equal(1, ranks.getLastCheckpointForTraktor(player));
        // With the rival 60 units further along z, a second later the rival ranks 1 and the player
        // 2, rival 1's infopad is opaque and rival 2's transparent.
        player.position = new Vector3(0, 20, 120);
        rival.position = new Vector3(0, 20, 180);
        EngineHost.Seconds(1f);
        Assert.Equal(1, Rival(1).GetTraktorRank());
        Assert.Equal(2, Player().GetTraktorRank());
        Assert.Equal("2", InLevel(Anchor + "/anchor_top_left/position/label_rank_32").GetComponent<UILabel>().text);
        Assert.InRange(Rival(2).transform.FindChild("infopad/sprite").GetComponent<UILabel>().color.a, 0f, 0.01f);
        Assert.InRange(rival.FindChild("infopad/sprite").GetComponent<UILabel>().color.a, 0.99f, 1f);

        // Waypoint 2 completes a lap and the round label moves to 2 / 2; three more waypoints
        // finish the race and start the end sequence.
        EngineHost.TriggerEnter(waypoint(2), PlayerCollider());
        EngineHost.Frame();
        Assert.Equal("2 / 2", InLevel(Anchor + "/anchor_top_left/position/label_round_32").GetComponent<UILabel>().text);
        for (int i = 0; i < 3; i++) EngineHost.TriggerEnter(waypoint(i), PlayerCollider());
        Assert.True(EndSequence.endSequenceRunning);

        EndSequence.endSequenceRunning = false;
        // In demo mode the same finish leaves the end sequence off, and the start sequence runs
        // again instead.
        Driving.playDemoMode = true;
        for (int i = 0; i < 3; i++) EngineHost.TriggerEnter(waypoint(i), PlayerCollider());
        Assert.False(EndSequence.endSequenceRunning);
        EngineHost.Frames(2);
        Assert.True(StartSequence.sequenceRunning);
    }

    [Fact]
    public void PickupsFillNitroAddPointsAndTurnOnLights()
    {
        Race(3);
        Driving p = Player();
        GameObject sounds = Make("sounds");
        sounds.AddComponent<AudioSource>();
        SoundsList list = sounds.AddComponent<SoundsList>();
        AudioClip nitroClip = new AudioClip();
        list.clipPickUpNitro = new[] { nitroClip };
        FuelKanisterController can = Make<FuelKanisterController>("fuel_can");
        can.transform.position = new Vector3(5, 20, 60);
        can.particles = Make("particles");
        // The can sets nitro to 1, places a clone of its particles at its own position, leaves the
        // original particles object named as it was and plays the nitro clip.
        EngineHost.TriggerEnter(can.gameObject, PlayerCollider());
        Assert.Equal(1f, p.GetNitro());
        Assert.Equal(new Vector3(5, 20, 60), GameObject.Find("particles(Clone)").transform.position);
        Assert.Equal("particles", can.particles.name);
        Assert.Contains(nitroClip, sounds.audio.played);

        p.StopAndResetTraktorForces();
        // Nitro is zeroed through the private currentNitro field; three TriggerStay calls on
        // nitro_gasbar reach 0.3, 0.1 each, and the effect object shows only until TriggerExit.
        typeof(Driving).GetField("currentNitro", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(p, 0f);
        Collider gasbar = Make<BoxCollider>("nitro_gasbar");
        for (int i = 0; i < 3; i++) EngineHost.TriggerStay(p.gameObject, gasbar);
        Assert.Equal(0.3f, p.GetNitro(), 3);
        Assert.True(p.transform.FindChild("nitro_collected_effect").gameObject.activeSelf);
        EngineHost.TriggerExit(p.gameObject, gasbar);
        Assert.False(p.transform.FindChild("nitro_collected_effect").gameObject.activeSelf);

        GameObject bonus = InLevel("bonuspoints/row/bonus_1");
        // Two bonuses, the second hit by another collider, give 150 points in all and two collect
        // sounds; a collected bonus has collider, shine and mesh off until ActivateBonuspoint
        // restores them.
        EngineHost.TriggerEnter(bonus, PlayerCollider());
        EngineHost.TriggerEnter(InLevel("bonuspoints/row/bonus_2"), PlayerCollider(2));
        Assert.Equal(150, p.PointsCollected);
        Assert.Equal(2, p.soundButtonCollected.played.Count);
        Assert.False(bonus.collider.enabled);
        Assert.False(bonus.transform.FindChild("whiteshine").gameObject.activeSelf);
        Assert.False(bonus.transform.FindChild("bonus_mesh(Clone)").gameObject.activeSelf);
        bonus.GetComponent<BonuspointController>().ActivateBonuspoint();
        Assert.True(bonus.collider.enabled);
        Assert.True(bonus.transform.FindChild("whiteshine").gameObject.activeSelf);
        Assert.True(bonus.transform.FindChild("bonus_mesh(Clone)").gameObject.activeSelf);
        GameObject snow = InLevel("bonuspoints/row/bonus_2");
        // The snow variant restores a bonus_mesh_100 clone instead.
        snow.GetComponent<BonuspointControllerSnow>().ActivateBonuspoint();
        Assert.True(snow.transform.FindChild("bonus_mesh_100(Clone)").gameObject.activeSelf);

        GameObject light = Make("pickup_xenon");
        light.AddComponent<ParticleSystem>();
        light.AddComponent<LightController>();
        // The xenon pickup swaps dimmed for xenon lights and swaps back by 10.1 s.
        EngineHost.TriggerEnter(light, PlayerCollider(3));
        Transform lights = p.transform.FindChild("traktor_lights/general_lights");
        Assert.True(lights.FindChild("xenon").gameObject.activeSelf);
        Assert.False(lights.FindChild("dimmed").gameObject.activeSelf);
        EngineHost.Seconds(10.1f);
        Assert.True(lights.FindChild("dimmed").gameObject.activeSelf);
        Assert.False(lights.FindChild("xenon").gameObject.activeSelf);
    }

    [Fact]
    public void SideSensorsSteerRivalsAwayAndHardImpactsCrash()
    {
        Race(1);
        Driving rival = Rival(1);
        GameObject left = rival.transform.FindChild("sensors/left").gameObject;
        GameObject right = rival.transform.FindChild("sensors/right").gameObject;
        // At speed 6 the rival's left sensor touching the player sets offset +16 and the right one
        // -16, each back to 0 on exit; the player's own sensor leaves its offset at 0 for a rival.
        rival.rigidbody.velocity = new Vector3(0, 0, 6);
        EngineHost.Frame();
        EngineHost.TriggerStay(left, PlayerCollider());
        Assert.Equal(16f, rival.steerOffsetFromSensor);
        EngineHost.TriggerExit(left, PlayerCollider());
        Assert.Equal(0f, rival.steerOffsetFromSensor);
        EngineHost.TriggerStay(right, PlayerCollider(2));
        Assert.Equal(-16f, rival.steerOffsetFromSensor);
        rival.steerAngle = 0f;
        EngineHost.TriggerExit(right, PlayerCollider(2));
        Assert.Equal(0f, rival.steerOffsetFromSensor);
        EngineHost.TriggerStay(Player().transform.FindChild("sensors/left").gameObject, rival.transform.FindChild("main_colliders/t_collider1").GetComponent<Collider>());
        Assert.Equal(0f, Player().steerOffsetFromSensor);

        // Builds a collision on one of the player's colliders with the given relative speed along
        // x.
        System.Func<string, float, Collision> hit = (collider, speed) => new Collision
        {
            contacts = new[] { new ContactPoint { thisCollider = Player().transform.FindChild(collider).GetComponent<Collider>() } },
            relativeVelocity = new Vector3(speed, 0, 0)
        };
        // A body hit at 1.5 and a wheel hit at 5 are silent; a body hit at 3 plays the crash sound
        // once, and none plays while the end sequence runs.
        EngineHost.CollisionEnter(Player().gameObject, hit("main_colliders/t_collider1", 1.5f));
        EngineHost.CollisionEnter(Player().gameObject, hit("wheel_colliders/wheel_fl", 5f));
        Assert.Empty(Player().soundCrash.played);
        EngineHost.CollisionEnter(Player().gameObject, hit("main_colliders/t_collider1", 3f));
        Assert.Single(Player().soundCrash.played);
        EndSequence.endSequenceRunning = true;
        EngineHost.CollisionEnter(Player().gameObject, hit("main_colliders/t_collider1", 3f));
        Assert.Single(Player().soundCrash.played);
        EndSequence.endSequenceRunning = false;
    }

    [Fact]
    public void TheMinimapFollowsTheTractorsAndSitsByTheScreensAspect()
    {
        Race(1);
        Transform actors = InLevel("minimap/gui_root/camera/panel/actors").transform;
        UISprite[] markers = actors.GetComponentsInChildren<UISprite>();
        // Markers come player first, then two enemies; the player's marker takes its x and z and a
        // yaw of 310 for the tractor's 40.
        Assert.Equal(new[] { "actor_main_player", "actor_enemy", "actor_enemy" }, markers.Select(m => m.spriteName));
        Player().transform.position = new Vector3(50, 20, 30);
        Player().transform.eulerAngles = new Vector3(0, 40, 0);
        EngineHost.Frame();
        Assert.Equal(50f, markers[0].transform.position.x, 2);
        Assert.Equal(30f, markers[0].transform.position.z, 2);
        Assert.Equal(310f, markers[0].transform.eulerAngles.y, 1);

        EngineHost.screenWidth = 800;
        EngineHost.screenHeight = 600;
        GameObject map = new GameObject("minimap_position");
        Make("panel", map);
        map.AddComponent<MinimapPositioner>();
        // 800 by 600 is 4:3, so expected is only the float gap between 800f/600f and 1.3333333,
        // scaled up and close to zero; the panel moves by the opposite amount.
        float expected = (800f / 600f - 1.3333333f) * 4009.26f * 100;
        Assert.Equal(expected, map.transform.localPosition.x, 1);
        Assert.Equal(-expected, map.transform.FindChild("panel").localPosition.x, 1);
    }
}
