/*
 * Exercises single game components one at a time on top of GameTest. Each test builds a few
 * objects with Make, sets fields, advances simulated time through EngineHost (Frame, Frames,
 * Seconds) and then asserts on transforms, component state or recorded output. Some setup runs
 * inside an EngineHost.Build callback, which is why those locals start as null and are read only
 * after Build returns. Receiver collects the names of messages it is sent, and CurrentWaypoint
 * reads private FlyCam state by reflection. Several tests write static state such as
 * GuiManager.SelectedBrand, CursorController.showLinkCursor, LocaCodes.CurrentLanguage and
 * PlayerPrefs.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Records the messages a button or grid sends it.</summary>
public class Receiver : MonoBehaviour
{
    /// <summary>
    /// Names are appended in arrival order, so tests compare the whole list to check both which
    /// messages came and how many.
    /// </summary>
    public readonly List<string> calls = new List<string>();

    /// <summary>
    /// Both handlers are private and take a sender; nothing here calls them directly, and their
    /// names match the functionButtonUp and functionButtonHold strings set in the panel-button
    /// test.
    /// </summary>
    void Up(object sender) { calls.Add("Up"); }
    void Hold(object sender) { calls.Add("Hold"); }
}

public class PartsTests : GameTest
{
    /// <summary>
    /// GetField returns null if currentWaypoint is renamed or is not a private instance field, and
    /// GetValue then throws a NullReferenceException; the cast also needs the field to hold an int.
    /// </summary>
    static int CurrentWaypoint(FlyCam cam)
    {
        return (int)typeof(FlyCam).GetField("currentWaypoint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cam);
    }

    [Fact]
    public void TheFlyCameraFliesAroundTheWaypointsUnderWaypointCam()
    {
        GameObject path = Make("path");
        Make("c1", path).transform.position = new Vector3(0, 0, 100);
        Make("c2", path).transform.position = new Vector3(100, 0, 100);
        path.AddComponent<WaypointCam>();
        // The parent object named path is entry 0 of WaypointCam.waypoints, so c1 is index 1 and
        // c2 index 2 in the checks below.
        Assert.Equal(new[] { "path", "c1", "c2" }, System.Array.ConvertAll(WaypointCam.waypoints, t => t.name));

        FlyCam cam = Make<FlyCam>("fly_cam");
        cam.moveSpeed = 100f;
        cam.transform.position = new Vector3(0, 0, -12);
        // Starting 112 units short of c1 along z, three frames are enough for the camera to target
        // index 1 and to have moved forward.
        EngineHost.Frames(3);
        Assert.Equal(1, CurrentWaypoint(cam));
        Assert.True(cam.transform.position.z > -12);
        // Placed 8 units short of c1, the camera moves its target on to c2 within two frames.
        cam.transform.position = new Vector3(0, 0, 92);
        EngineHost.Frames(2);
        Assert.Equal(2, CurrentWaypoint(cam));
        // c2 lies toward +x from c1, so the yaw is expected to grow while the camera heads there
        // over the next five frames.
        float before = cam.transform.eulerAngles.y;
        EngineHost.Frames(5);
        Assert.True(cam.transform.eulerAngles.y > before);
        // Five units from c2, the last entry, the index wraps back to 0 instead of running past
        // the array.
        cam.transform.position = new Vector3(95, 0, 100);
        EngineHost.Frame();
        Assert.Equal(0, CurrentWaypoint(cam));
    }

    [Fact]
    public void ATreeTurnsAboutYToTheFollowCamera()
    {
        // camera_follow is made under a cameras parent; the tree at the origin then turns about y
        // alone, with x and z left at 0.
        Make("camera_follow", Make("cameras")).transform.position = new Vector3(10, 5, 0);
        TreeManager tree = Make<TreeManager>("tree");
        EngineHost.Frame();
        Assert.Equal(new Vector3(0, 225, 0), tree.transform.eulerAngles);
    }

    [Fact]
    public void WheelsAndMudguardsFollowTheirColliders()
    {
        WheelCollider collider = Make<WheelCollider>("wheel_collider");
        collider.rpm = 60;
        collider.steerAngle = 10;
        collider.suspensionDistance = 0.2f;
        WheelRotation wheel = Make<WheelRotation>("wheel");
        wheel.CorrespondingCollider = collider;
        MudguardRotation mudguard = Make<MudguardRotation>("mudguard");
        mudguard.CorrespondingCollider = collider;
        // After one frame the wheel's yaw is twice the 10-degree steer angle, the mudguard follows
        // it one-to-one, and the wheel sits at y -0.04 with the 0.2 suspension distance set above.
        EngineHost.Frame();
        Assert.Equal(new Vector3(0, 20, 0), wheel.transform.eulerAngles);
        Assert.Equal(-0.04f, wheel.transform.position.y, 4);
        Assert.Equal(new Vector3(0, 10, 0), mudguard.transform.eulerAngles);
        // The x spin is read after a second frame; at 60 rpm, 360 degrees a second, 7.2 degrees is
        // 0.02 s worth of turning.
        EngineHost.Frame();
        Assert.Equal(7.2f, wheel.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void TheFrontCameraEasesToItsParentAndTheFollowCameraKeepsBehind()
    {
        GameObject parent = Make("traktor");
        parent.transform.eulerAngles = new Vector3(0, 90, 0);
        WoWCameraFront front = Make<WoWCameraFront>("camera_front", parent);
        front.transform.rotation = Quaternion.identity;
        // Parent yaw 90 against a camera at identity: the 5.4 degrees reached in one frame is 6
        // percent of that 90-degree gap, an eased turn rather than a snap.
        EngineHost.Frame();
        Assert.Equal(5.4f, front.transform.eulerAngles.y, 2);
        Assert.Equal(0.6f, front.transform.eulerAngles.x, 2);

        GameObject main = Make("main_traktor");
        main.transform.eulerAngles = new Vector3(0, 90, 0);
        WoWCamera follow = Make<WoWCamera>("camera_follow");
        // main_traktor sits at the origin facing +x (yaw 90), so the asserted (-10, 4, 0) is 10
        // units behind it and 4 up, looking the same way.
        EngineHost.Frame();
        Assert.Equal(new Vector3(-10, 4, 0), follow.transform.position);
        Assert.Equal(90f, follow.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ABannerShowsTheSelectedBrandsLogo()
    {
        DynamicTraktorLogo3D banner = null;
        // SelectedBrand is static, set before Build and changed to None later in this test.
        GuiManager.SelectedBrand = SectionPreloader.TraktorBrand.JD;
        EngineHost.Build(() =>
        {
            banner = Make<DynamicTraktorLogo3D>("banner");
            AutoFill(banner);
            banner.vectorNumber = 3;
            // The logo goes into material slot 1, so two materials are supplied; vectorNumber 3
            // reappears as the x texture scale.
            banner.bannerModel.AddComponent<MeshRenderer>().materials = new[] { new Material(null), new Material(null) };
        });
        Material slot = banner.bannerModel.renderer.materials[1];
        Assert.Same(banner.logoJohnDeere, slot.mainTexture);
        Assert.Equal(3f, slot.mainTextureScale.x);
        GuiManager.SelectedBrand = SectionPreloader.TraktorBrand.None;
        // Changing the brand alone is not asserted; calling Init again writes the Valtra logo for
        // None into the same slot material read earlier.
        banner.Init();
        Assert.Same(banner.logoValtra, slot.mainTexture);
    }

    [Fact]
    public void ScreenObjectsMoveTowardTheirEdges()
    {
        // The expected offsets 128 and 72 are a tenth of this 1280 by 720 screen.
        EngineHost.screenWidth = 1280;
        EngineHost.screenHeight = 720;
        Transform topLeft = Make("top_left").transform;
        Transform bottom = Make("bottom").transform;
        // bottom keeps its x of 30 and only moves in y, and bottom_left ends at -98 = 30 - 128, so
        // edge offsets are added to the existing local position rather than replacing it.
        bottom.localPosition = new Vector3(30, 0, 0);
        Transform preloaderBottomLeft = Make("preloader_bottom_left").transform;
        Transform bottomLeft = Make("bottom_left").transform;
        bottomLeft.localPosition = new Vector3(30, 0, 0);
        ScreenObjectPositioner positioner = null;
        EngineHost.Build(() =>
        {
            positioner = Make<ScreenObjectPositioner>("positioner");
            positioner.objectsFromMainmenuPosTopLeft.Add(topLeft);
            positioner.objectsFromMainmenuPosBottom.Add(bottom);
            positioner.objectsFromPreloaderPosBottomLeft.Add(preloaderBottomLeft);
            positioner.objectsFromMainmenuPosBottomLeft.Add(bottomLeft);
        });
        EngineHost.Frame();
        Assert.Equal(new Vector3(-128, 72, 0), topLeft.localPosition);
        Assert.Equal(new Vector3(30, -72, 0), bottom.localPosition);
        Assert.Equal(new Vector3(-128, -72, 0), preloaderBottomLeft.localPosition);
        Assert.Equal(new Vector3(-98, -72, 0), bottomLeft.localPosition);

        GameObject gui = Make("gui");
        // The FindChild calls for button_speed, button_turbo and wrong_way below rely on these
        // children existing under gui.
        foreach (string path in new[] { "position/sprite_bg", "position/label_rank_32", "position/label_round_32", "position/label_speed_32", "position/label_time_32",
            "button_mainmenu", "button_reset", "button_restart", "button_speed", "button_back", "loading_screen", "button_turbo", "sprite_turbo_view",
            "label_frame_counter_32", "start_sequence", "wrong_way" }) Path(gui, path);
        // With true, button_speed stays at zero; with false it goes to the bottom-right (128,
        // -72), button_turbo to the bottom-left and wrong_way to the top centre.
        positioner.SetScreenObjectPositions(gui.transform, true);
        Assert.Equal(Vector3.zero, gui.transform.FindChild("button_speed").localPosition);
        positioner.SetScreenObjectPositions(gui.transform, false);
        Assert.Equal(new Vector3(128, -72, 0), gui.transform.FindChild("button_speed").localPosition);
        Assert.Equal(new Vector3(-128, -72, 0), gui.transform.FindChild("button_turbo").localPosition);
        Assert.Equal(new Vector3(0, 72, 0), gui.transform.FindChild("wrong_way").localPosition);
    }

    [Fact]
    public void TheSwipeGridSnapsAndTheOldMenuGoesOnWithTheChosenBrand()
    {
        MenuManager menu = null;
        GridSnapper snapper = null;
        EngineHost.Build(() =>
        {
            GameObject menuObject = Make("menu");
            menuObject.AddComponent<Animation>();
            menu = menuObject.AddComponent<MenuManager>();
            GameObject grid = Make("grid");
            // Five cells 100 wide; the snapper's button-up message OnButtonTraktorSelected goes to
            // the menu object.
            grid.AddComponent<UIGrid>().cellWidth = 100;
            for (int i = 0; i < 5; i++) Make("cell_" + i, grid);
            snapper = grid.AddComponent<GridSnapper>();
            snapper.eventReceiver = menuObject;
            snapper.functionButtonUp = "OnButtonTraktorSelected";
        });
        EngineHost.Frame();
        Assert.Equal("intro", menu.animation.playing);
        EngineHost.Seconds(1.1f);
        menu.OnButtonPlayQuickRace();
        Assert.Equal("traktor_selection", menu.animation.playing);
        EngineHost.Seconds(1.1f);

        // While the mouse is held, the dragged position of -180 is left alone for five frames.
        EngineHost.PressMouseButton(0);
        snapper.transform.localPosition = new Vector3(-180, 0, 0);
        EngineHost.Frames(5);
        Assert.Equal(-180f, snapper.transform.localPosition.x);
        // After release the grid settles at -200, the nearest multiple of the 100 cell width,
        // which is cell 2; the menu does not change on this first release.
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Seconds(1.5f);
        Assert.Equal(-200f, snapper.transform.localPosition.x, 1);
        Assert.Equal("traktor_selection", menu.animation.playing);
        // A further release with the grid at rest reports cell 2, logs the NewHolland brand and
        // moves the menu to track_selection.
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Frame();
        Assert.Equal(2, snapper.GetChoosenCellNr());
        Assert.Equal("track_selection", menu.animation.playing);
        Assert.Contains("CHOOSEN BRAND: NewHolland", EngineHost.log);

        EngineHost.Seconds(1.1f);
        menu.OnButtonBack();
        // Back plays track_selection in reverse at speed -1 rather than starting another clip.
        Assert.Equal(-1f, menu.animation["track_selection"].speed);
        Assert.True(menu.animation.isPlaying);
        EngineHost.Seconds(1.1f);
        menu.OnButtonPlayWM();
        EngineHost.Seconds(1.1f);
        // After OnButtonPlayWM, the same release path loads track_01.
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Frame();
        Assert.Contains("track_01", EngineHost.levelsLoaded);
    }

    [Fact]
    public void ASwipeIsReportedOnceItIsLongEnoughByOneFingerAtATime()
    {
        ObjectSwiper swiper = null;
        EngineHost.Build(() =>
        {
            swiper = Make<ObjectSwiper>("swiper");
            swiper.gameObject.AddComponent<GUIText>();
            // These two values are the thresholds the touch sequence below is checked against.
            swiper.swipeLength = 100;
            swiper.swipeVariance = 30;
        });
        GUIText text = swiper.GetComponent<GUIText>();
        System.Func<int, float, float, TouchPhase, Touch> touch = (id, x, y, phase) => new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
        // Finger 0 starts at (200, 200); at x 260 and 320 (60 and 120 along x, 50 along y) nothing
        // is reported, and at x 370 swipe right appears.
        EngineHost.SetTouches(touch(0, 200, 200, TouchPhase.Began));
        EngineHost.Frames(2);
        EngineHost.SetTouches(touch(0, 260, 250, TouchPhase.Moved));
        EngineHost.Frame();
        EngineHost.SetTouches(touch(0, 320, 250, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal("", text.text);
        EngineHost.SetTouches(touch(0, 370, 250, TouchPhase.Moved), touch(1, 600, 100, TouchPhase.Began));
        EngineHost.Frame();
        Assert.Equal("swipe right  ", text.text);
        // Finger 1 began while finger 0 was down; its 150-pixel move left changes nothing while
        // finger 0 is still held.
        EngineHost.SetTouches(touch(0, 370, 250, TouchPhase.Stationary), touch(1, 450, 100, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal("swipe right  ", text.text);
        EngineHost.SetTouches(touch(0, 370, 250, TouchPhase.Ended), touch(1, 450, 100, TouchPhase.Moved));
        EngineHost.Frame();
        // Once finger 0 has ended, finger 1 at x 340 is reported as swipe left.
        EngineHost.SetTouches(touch(1, 340, 100, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal("swipe left  ", text.text);
        EngineHost.SetTouches(touch(1, 340, 100, TouchPhase.Canceled));
        EngineHost.Frame();
        // After finger 1 is cancelled, a new finger 2 moving 120 pixels right is reported.
        EngineHost.SetTouches(touch(2, 200, 100, TouchPhase.Began));
        EngineHost.Frame();
        EngineHost.SetTouches(touch(2, 320, 100, TouchPhase.Moved));
        EngineHost.Frame();
        Assert.Equal("swipe right  ", text.text);
    }

    [Fact]
    public void TheLinkCursorShowsWhileItIsAskedFor()
    {
        CursorController cursor = Make<CursorController>("cursor");
        cursor.linkCursor = new Texture2D(1, 1);
        CursorController.showLinkCursor = true;
        // The first frame with the flag set still shows no cursor; the second shows the link
        // texture, and clearing the flag removes it on the next frame.
        EngineHost.Frame();
        Assert.Null(Cursor.current);
        CursorController.showLinkCursor = true;
        EngineHost.Frame();
        Assert.Same(cursor.linkCursor, Cursor.current);
        CursorController.showLinkCursor = false;
        EngineHost.Frame();
        Assert.Null(Cursor.current);
    }

    [Fact]
    public void APanelButtonSendsUpOrHoldButNotAfterADrag()
    {
        Receiver receiver = Make<Receiver>("receiver");
        DraggablePanelObject button = null;
        EngineHost.Build(() =>
        {
            button = Make<DraggablePanelObject>("button");
            Make<UILabel>("label", button.gameObject);
            button.eventReceiver = receiver.gameObject;
            button.functionButtonUp = "Up";
            button.functionButtonHold = "Hold";
        });
        // Building the button leaves its collider set as a trigger.
        Assert.True(button.collider.isTrigger);
        EngineHost.Press(button.gameObject);
        EngineHost.Frame();
        // A short press and release sends Up only.
        EngineHost.Release(button.gameObject);
        Assert.Equal(new[] { "Up" }, receiver.calls);

        EngineHost.Press(button.gameObject);
        EngineHost.Seconds(1.6f);
        // Held for 1.6 s, the release sends Hold and no Up.
        EngineHost.Release(button.gameObject);
        Assert.Equal(new[] { "Up", "Hold" }, receiver.calls);

        EngineHost.Press(button.gameObject);
        // Moving the mouse 25 units during the press counts as a drag, so this release sends
        // nothing and the count stays at two.
        EngineHost.SetMousePosition(new Vector3(25, 0, 0));
        EngineHost.Frame();
        EngineHost.Release(button.gameObject);
        Assert.Equal(2, receiver.calls.Count);

        // The text lands on the UILabel child made in the Build callback.
        button.SetButtonLabelText("Go");
        Assert.Equal("Go", button.GetComponentInChildren<UILabel>().text);
    }

    [Fact]
    public void AnInputFieldsDefaultTextClearsOnPressAndComesBackWhenLeftEmpty()
    {
        UIInput input = Input(Make<UIInput>("input"));
        InputFieldImprovement field = input.GetComponent<InputFieldImprovement>();
        // The default text shows in the label and is cleared from text and label on press;
        // deselecting while empty puts it back as the text.
        field.SetDefaultText("Name");
        Assert.Equal("Name", input.label.text);
        EngineHost.Press(input.gameObject);
        Assert.Equal("", input.text);
        Assert.Equal("", input.label.text);
        EngineHost.Select(input.gameObject, false);
        Assert.Equal("Name", input.text);
        // A typed value survives press and deselect, so only an empty field gets the default back.
        input.text = "Anna";
        EngineHost.Press(input.gameObject);
        EngineHost.Select(input.gameObject, false);
        Assert.Equal("Anna", input.text);
    }

    [Fact]
    public void ParticlesDestroyOrSwitchOffTheirObjectOnceDead()
    {
        // sparks keeps the default and is destroyed; smoke, with OnlyDeactivate set in Build, is
        // only switched off.
        CFX_AutoDestructShuriken destroyed = Make<CFX_AutoDestructShuriken>("sparks");
        CFX_AutoDestructShuriken kept = null;
        EngineHost.Build(() =>
        {
            kept = Make<CFX_AutoDestructShuriken>("smoke");
            kept.OnlyDeactivate = true;
        });
        Assert.NotNull(destroyed.particleSystem);
        // Alive at 0.6 s and gone by 1.2 s; Unity's overloaded == reports a destroyed object as
        // null, which is why gameObject is compared with null.
        EngineHost.Seconds(0.6f);
        Assert.True(destroyed.gameObject != null);
        EngineHost.Seconds(0.6f);
        Assert.True(destroyed.gameObject == null);
        Assert.False(kept.gameObject.activeSelf);
    }

    [Fact]
    public void TheGermanOnlyFarmerHidesInOtherLanguages()
    {
        // Language is static; under en a farmer flagged bauerNurBeiDeutsch hides on its first
        // frame while an unflagged one stays, and under de a flagged one stays active.
        LocaCodes.CurrentLanguage = "en";
        BauerController farmer = Make<BauerController>("bauer");
        farmer.bauerNurBeiDeutsch = true;
        BauerController everywhere = Make<BauerController>("bauer_everywhere");
        EngineHost.Frame();
        Assert.False(farmer.gameObject.activeSelf);
        Assert.True(everywhere.gameObject.activeSelf);
        LocaCodes.CurrentLanguage = "de";
        BauerController german = Make<BauerController>("bauer_de");
        german.bauerNurBeiDeutsch = true;
        EngineHost.Frame();
        Assert.True(german.gameObject.activeSelf);
    }

    [Fact]
    public void SoundListsPlayBlocksOnceOrLoopedAndSingleSoundsAtOnce()
    {
        GameObject sounds = Make("sounds");
        AudioSource audio = sounds.AddComponent<AudioSource>();
        SoundsList list = sounds.AddComponent<SoundsList>();
        list.clipLevelEnd = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        list.clipPickUpNitro = new[] { new AudioClip() };
        // A looping block over three clips with pitch bounds 0.9 to 1.1 plays 3 to 7 clips in 6 s,
        // keeps pitch in range and never repeats a clip back to back.
        list.StartNextSoundBlock("level_end", true, 1f, 2f, 0.9f, 1.1f, 0f, true, false);
        EngineHost.Seconds(6f);
        Assert.InRange(audio.played.Count, 3, 7);
        Assert.InRange(audio.pitch, 0.9f, 1.1f);
        for (int i = 1; i < audio.played.Count; i++) Assert.NotSame(audio.played[i - 1], audio.played[i]);

        audio.played.Clear();
        // A non-looping block plays once as a one-shot, at the fixed pitch 1 passed here.
        list.StartNextSoundBlock("level_end", false, 0f, 0f, 1f, 1f, 0.5f, true, true);
        EngineHost.Seconds(3f);
        Assert.Single(audio.played);
        Assert.Equal(1, audio.oneShotsSounding);
        Assert.Equal(1f, audio.pitch);

        audio.played.Clear();
        // An unknown list name plays nothing rather than failing.
        list.PlayRightNow("unknown", false);
        Assert.Empty(audio.played);
        // PlaySoundPickedNitro checks the soundIsActivated preference: 0 plays nothing, 1 plays
        // the single nitro clip.
        PlayerPrefs.SetInt("soundIsActivated", 0);
        SoundsManager.PlaySoundPickedNitro();
        Assert.Empty(audio.played);
        PlayerPrefs.SetInt("soundIsActivated", 1);
        SoundsManager.PlaySoundPickedNitro();
        Assert.Equal(list.clipPickUpNitro, audio.played);
    }

    [Fact]
    public void TheWhiteFlashFadesToClear()
    {
        UISprite flash = Make<UISprite>("FlashWhiteScreen");
        LightController light = Make<LightController>("light");
        // Starting the coroutine sets alpha 0.75 at once; the 0.35 to 0.4 range at 0.5 s brackets
        // 0.375, halfway to 0, and after 1.1 s, past the 1 s duration, alpha is 0.
        light.StartCoroutine(light.FlashScreenWhite(1f));
        Assert.Equal(new Color(1, 1, 1, 0.75f), flash.color);
        EngineHost.Seconds(0.5f);
        Assert.InRange(flash.color.a, 0.35f, 0.4f);
        EngineHost.Seconds(0.6f);
        Assert.Equal(0f, flash.color.a);
    }
}
