/*
 * Sets up the game's menu scenes for tests and puts the game's static state back to known values
 * before each test. The constructor runs after EngineTest's constructor, which resets the engine,
 * and then clears the statics that keep their values between tests in the same process. MainMenu
 * builds the scene through MainMenuScene, fills the options and level selection panels with the
 * children their scripts look up, and runs one frame; Menu and Options find those panels again by
 * path. AutoFill gives empty object fields children of their own, while DataWith, UseServer and
 * SetLevel prepare picture files, the HTTP server and the selected level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>The game's scenes as far as its scripts look them up, and its shared state reset.</summary>
public abstract class GameTest : EngineTest
{
    /// <summary>
    /// Address of the user server, kept for the whole process so the server is started at most once
    /// across all tests.
    /// </summary>
    static string serverAddress;

    protected GameTest()
    {
        // Points HttpClient's default proxy at a local port, so requests from clients built with
        // default settings go there rather than out to their hosts, until UseServer replaces it.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        // Each static below would otherwise keep whatever a previous test left in it; these are
        // the values every test starts from: no language, no brand, not logged in, the GUI active
        // and the career racing type.
        LocaCodes.currentLanguage = null;
        GuiManager.SelectedBrand = SectionPreloader.TraktorBrand.None;
        SectionOptions.playerIsLoggedIn = false;
        AbstractGuiSection.GuiActive = true;
        SectionMainmenu.GetSelectedRacingType = SectionMainmenu.MainmenuButtons.Career;
        StartSequence.sequenceRunning = true;
        EndSequence.endSequenceRunning = false;
        EndSequence.startedFromLevelScene = false;
        EndSequence.rankingByTraktorname.Clear();
        EndSequence.sumRankingByTraktorname.Clear();
        Driving.playDemoMode = false;
        Driving.lastTimeRestartPressed = 0f;
        Driving.currentCam = Driving.CameraType.WoWCamera;
        RenderSettingsManager.defaultRenderSettingsSet = false;
        LevelPreloadManager.simulateWebPlayerLoading = false;
    }

    /// <summary>The user-server stand-in, started once, with the game's requests proxied to it.</summary>
    protected static string UseServer()
    {
        // Port 0 lets the server bind any free port; the first URL it reports becomes the address
        // used from then on.
        if (serverAddress == null) serverAddress = UserServer.Start("--urls", "http://127.0.0.1:0").Urls.First();
        // Set on every call and not only on start, because the constructor points the proxy away
        // again before each test.
        HttpClient.DefaultProxy = new WebProxy(serverAddress);
        return serverAddress;
    }

    protected static string ServerGet(string path)
    {
        // Blocks on the request through Result; for path "x" the URL is the server address
        // followed by "/rallye/x".
        return new HttpClient().GetStringAsync(UseServer() + "/rallye/" + path).Result;
    }

    /// <summary>A data folder whose Resources hold blank pictures at the paths given.</summary>
    protected static string DataWith(params string[] pictures)
    {
        // A new GUID in the folder name keeps each call's files apart from those of other tests
        // and runs.
        string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "data-" + System.Guid.NewGuid());
        foreach (string picture in pictures)
        {
            // Example: "stage_1/trophy_silver" becomes data/Resources/stage_1/trophy_silver.png,
            // and the next line creates its stage_1 folder.
            string file = System.IO.Path.Combine(data, "Resources", picture + ".png");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            // One zero byte is all a picture holds; only its path matters.
            System.IO.File.WriteAllBytes(file, new byte[1]);
        }
        // The engine reads data from this folder from now on, so call this before building the
        // scene that loads the pictures.
        EngineHost.dataPath = data;
        return data;
    }

    protected static void SetLevel(int stageNr, int levelNr)
    {
        // The selected stage and level are private statics of LevelManager, written by reflection;
        // if either field is renamed, GetField returns null and SetValue throws.
        typeof(LevelManager).GetField("selectedStageNr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, stageNr);
        typeof(LevelManager).GetField("selectedLevelNr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, levelNr);
    }

    /// <summary>Every empty public object field of c gets a child of its own, named after the field.</summary>
    protected static void AutoFill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // The cast makes the comparison use UnityEngine.Object's equality, so a field whose
            // object compares equal to null is filled again; fields of other types fall through
            // every branch and stay as they are.
            if (f.GetValue(c) is Object && (Object)f.GetValue(c) != null) continue;
            // GameObject fields get a plain child of c named after the field; component fields get
            // such a child with the field's type added to it.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, c.gameObject));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Make(f.Name, c.gameObject).AddComponent(f.FieldType));
            else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Shader) || f.FieldType == typeof(PhysicMaterial))
            {
                // These three types are made with their parameterless constructors and are not
                // placed in the hierarchy; other object types, such as audio clips, stay empty.
                Object o = (Object)Activator.CreateInstance(f.FieldType);
                o.name = f.Name;
                f.SetValue(c, o);
            }
        }
    }

    protected static Texture Picture(string name)
    {
        // The tests compare textures by name, such as "instruction_mobile_4", so the name is all a
        // picture carries.
        Texture texture = new Texture();
        texture.name = name;
        return texture;
    }

    protected static UIInput Input(UIInput input)
    {
        // Gives the input field the extra component and a child label that the options code
        // reaches through input.label.
        input.gameObject.AddComponent<InputFieldImprovement>();
        input.label = Make<UILabel>("label", input.gameObject);
        return input;
    }

    /// <summary>The main menu of the example, with the options and level selection filled in, after its first frame.</summary>
    protected static GameObject MainMenu(string parameters = "")
    {
        // Set before Build so the start parameters, such as "language=en&firma=fendt", are in
        // place when the menu's scripts read them.
        EngineHost.srcValue = parameters;
        GameObject mainMenu = null;
        EngineHost.Build(() =>
        {
            mainMenu = MainMenuScene.Build();
            // Both panels are filled inside the same build as the scene, before the frame below
            // runs.
            FillOptions(mainMenu.transform.FindChild("root/camera/anchor/panel_options").GetComponent<SectionOptions>());
            FillLevelSelection(mainMenu.transform.FindChild("root/camera/anchor/level_selection").GetComponent<SectionLevelSelection>());
        });
        // One frame, so the menu's scripts have started before the test looks at the menu.
        EngineHost.Frame();
        return mainMenu;
    }

    protected static SectionMainmenu Menu(GameObject mainMenu)
    {
        // FindChild returns null for a missing path, so a renamed panel shows up here as a
        // NullReferenceException.
        return mainMenu.transform.FindChild("root/camera/anchor/panel_main").GetComponent<SectionMainmenu>();
    }

    protected static SectionOptions Options(GameObject mainMenu)
    {
        return mainMenu.transform.FindChild("root/camera/anchor/panel_options").GetComponent<SectionOptions>();
    }

    static void FillOptions(SectionOptions o)
    {
        // Runs first because the lines below use the children it creates, such as
        // instructionButtonsHolder and the instruction sides.
        AutoFill(o);
        // Six buttons named "0" to "5" go with six textures numbered 1 to 6, so clicking button
        // "3" shows "instruction_mobile_4".
        for (int i = 0; i < 6; i++)
        {
            GameObject side = Make(i.ToString(), o.instructionButtonsHolder);
            side.AddComponent<ButtonController>();
            Make<UISprite>("sprite_active", side);
            Make<UISprite>("sprite_inactive", side);
            o.texturesInstructions.Add(Picture("instruction_mobile_" + (i + 1)));
        }
        o.texturesCopyright.Add(Picture("copyright"));
        foreach (string label in new[] { "label_head", "label_text" }) Make<UILabel>(label, o.instructionSide1);
        foreach (GameObject side in new[] { o.instructionSide2, o.instructionSide3, o.instructionSide4 })
        {
            for (int i = 1; i <= 4; i++) Make<UILabel>("label_text_" + i, side);
        }
        Make<UILabel>("label_text", o.instructionSide5);
        Make<UILabel>("label_text", o.instructionSide6);
        Make<UILabel>("label_text_1", o.copyright);
        Make<UILabel>("label_text_2", o.copyright);
        o.errorScreen.AddComponent<ButtonController>();
        Make<UILabel>("label", o.errorScreen);
        Make<UILabel>("Label", o.screenLoginfirst);
        Make<UILabel>("Label", o.checkboxSendMag2.gameObject);
        foreach (UIInput input in new[] { o.usersInputLoginUsername, o.usersInputLoginPassword, o.inputUsername, o.inputPassword1, o.inputPassword2, o.inputEmail }) Input(input);
        foreach (ButtonController b in new[] { o.usersButtonLogin, o.usersButtonRegister, o.buttonPrivacy, o.buttonBack, o.buttonSend, o.buttonBackToRegistration }) Make<UILabel>("label", b.gameObject);
    }

    static void FillLevelSelection(SectionLevelSelection s)
    {
        // Kept inactive so the button template and its children stay out of play; the level
        // selection makes its level buttons from s.prefabLevelButton.
        GameObject prefabs = Make("prefabs");
        prefabs.SetActive(false);
        // Set before AutoFill, which skips fields that already hold an object and so keeps this
        // template.
        s.prefabLevelButton = Make("button_level", prefabs);
        s.prefabLevelButton.AddComponent<BoxCollider>();
        s.prefabLevelButton.AddComponent<UIPanel>();
        foreach (string texture in new[] { "texture_idle", "texture_down", "texture_bonus_medal" }) Make<UITexture>(texture, s.prefabLevelButton);
        Make<UISprite>("sprite_inactive", s.prefabLevelButton).gameObject.AddComponent<BoxCollider>();
        s.prefabLevelButton.AddComponent<ButtonController>();
        AutoFill(s);
        // Runs after AutoFill, which is what creates levelHolder along with the other empty
        // fields.
        s.levelHolder.AddComponent<BoxCollider>();
        Make<UILabel>("Label", s.tooltipScrolling);
        Make<UILabel>("label_text", s.windowPurchaseTracks);
    }

    /// <summary>Runs frames until the camera's moves and the transition after them are done.</summary>
    protected static void FinishTweens()
    {
        // Stops once no iTween component is left anywhere; the result of RunUntil is not checked
        // here, so a tween that never ends is not reported by this method.
        EngineHost.RunUntil(() => Object.FindObjectOfType(typeof(iTween)) == null);
        // One more frame lets whatever the end of the last tween started take effect.
        EngineHost.Frame();
    }
}
