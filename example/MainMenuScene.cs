using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// The first scene, main_menu, as far as the start needs it: the objects GuiManager,
/// SectionMainmenu and UserDataSynchronizer look up, with the references the scene holds.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Nine brand keys. Build makes a traktor_&lt;key&gt; object with four wheel children for each
    /// key, 36 wheel objects in all.
    /// </summary>
    public static readonly string[] Brands = { "case", "claas", "fendt", "jd", "lindner", "mf", "nh", "steyr", "valtra" };

    /// <summary>
    /// Returns the object at path below parent and creates each missing step on the way. When
    /// parent is null, the first step becomes a new root object. For example, Under(mainMenu,
    /// "root/camera/anchor") on an empty scene makes root, camera and anchor, and a later
    /// Under(mainMenu, "root/camera/anchor/x") adds only x.
    /// </summary>
    public static GameObject Under(GameObject parent, string path)
    {
        GameObject current = parent;
        foreach (string part in path.Split('/'))
        {
            // Each part is matched against the direct children of current only. current is null
            // only at the first step, when parent was null.
            Transform child = current == null ? null : current.transform.FindChild(part);
            if (child == null)
            {
                GameObject made = new GameObject(part);
                if (current != null) made.transform.parent = current.transform;
                child = made.transform;
            }
            current = child.gameObject;
        }
        return current;
    }

    /// <summary>
    /// Gives the object's T component and adds one only when none is there, so a second call for
    /// the same path returns the same component.
    /// </summary>
    public static T Under<T>(GameObject parent, string path) where T : Component
    {
        GameObject go = Under(parent, path);
        T existing = go.GetComponent<T>();
        return existing != null ? existing : go.AddComponent<T>();
    }

    static Texture Picture(string name)
    {
        Texture texture = new Texture();
        texture.name = name;
        return texture;
    }

    /// <summary>
    /// The label child is what Program reads back as the menu text.
    /// </summary>
    static GameObject MenuButton(GameObject menu, string name)
    {
        GameObject button = Under(menu, name);
        button.AddComponent<MeshRenderer>();
        Under<UILabel>(button, "label");
        return button;
    }

    /// <summary>Builds main_menu; Awake and OnEnable run once all of it is in place.</summary>
    public static GameObject Build()
    {
        GameObject mainMenu = null;
        // mainMenu is captured by the callback so that the root built inside it can be returned
        // after EngineHost.Build.
        EngineHost.Build(() =>
        {
            mainMenu = new GameObject("main_menu");
            GameObject camera = Under(mainMenu, "camera");
            camera.AddComponent<Camera>();
            // Both camera tweens have playAutomatically off, so their Start launches no move or
            // turn at build time. The second is switched to RotateTo; the first keeps the default
            // MoveTo.
            iTweenEvent move = camera.AddComponent<iTweenEvent>();
            move.playAutomatically = false;
            iTweenEvent rotate = camera.AddComponent<iTweenEvent>();
            rotate.type = iTweenEvent.TweenType.RotateTo;
            rotate.playAutomatically = false;

            GameObject guiManagerObject = Under(mainMenu, "gui_manager");
            guiManagerObject.AddComponent<AudioSource>();
            GuiManager guiManager = guiManagerObject.AddComponent<GuiManager>();
            guiManager.googleAnalytics = guiManagerObject.AddComponent<Google>();
            guiManager.cameraObject = camera;
            Under<Analytics>(mainMenu, "google_analytics");
            // These objects only need to exist under their names; nothing is attached to them.
            Under(mainMenu, "logo_twm_de");
            Under(mainMenu, "logo_twm_en");
            foreach (string part in new[] { "light", "terrains", "way_menu" }) Under(mainMenu, part);

            GameObject traktors = Under(mainMenu, "traktor_selection/traktors");
            foreach (string brand in Brands)
            {
                foreach (string wheel in new[] { "wheel_back_right", "wheel_back_left", "wheel_front_right", "wheel_front_left" })
                {
                    Under(traktors, "traktor_" + brand + "/" + wheel);
                }
            }

            // This is a second object named camera, under root rather than directly under
            // main_menu. The anchor path is the one Program and UserDataSynchronizer's
            // panel_options lookup expect.
            GameObject anchor = Under(mainMenu, "root/camera/anchor");
            GameObject panelMain = Under(anchor, "panel_main");
            GameObject menu = Under(mainMenu, "menu");
            SectionMainmenu sectionMainmenu = panelMain.AddComponent<SectionMainmenu>();
            sectionMainmenu.menuCareer = MenuButton(menu, "career");
            sectionMainmenu.menuFastRace = MenuButton(menu, "fastrace");
            sectionMainmenu.menuTraining = MenuButton(menu, "training");
            sectionMainmenu.textureMenuCareerOff = Picture("menu_career_off");
            sectionMainmenu.textureMenuCareerOn = Picture("menu_career_on");
            sectionMainmenu.textureMenuFastraceOff = Picture("menu_fastrace_off");
            sectionMainmenu.textureMenuFastraceOn = Picture("menu_fastrace_on");
            sectionMainmenu.textureMenuTrainingOff = Picture("menu_training_off");
            sectionMainmenu.textureMenuTrainingOn = Picture("menu_training_on");
            sectionMainmenu.spriteLogoTraktor = Under<UISprite>(panelMain, "sprite_logo_traktor");
            sectionMainmenu.logoReseller = Under<UITexture>(panelMain, "logo_reseller");
            sectionMainmenu.traktorSelectionParent = traktors.transform;
            sectionMainmenu.traktorSelectionTip1 = Under(panelMain, "tip_1");
            sectionMainmenu.traktorSelectionTip2 = Under(panelMain, "tip_2");
            // The tips' children are named Label with a capital L, unlike the buttons' label.
            Under<UILabel>(sectionMainmenu.traktorSelectionTip1, "Label");
            Under<UILabel>(sectionMainmenu.traktorSelectionTip2, "Label");
            GameObject logos = Under(panelMain, "anchor_bottom/traktor_selection_logos");
            sectionMainmenu.traktorSelectionLogos = logos;
            Under<UITable>(logos, "table");
            // A single logo button sits inside the table. Its release, hover and leave are sent by
            // name to panel_main, where SectionMainmenu sits. No down function is set, so a press
            // sends nothing until release.
            GameObject buttonLogo = Under(logos, "table/button_logo");
            buttonLogo.AddComponent<BoxCollider>();
            ButtonController logoButton = buttonLogo.AddComponent<ButtonController>();
            logoButton.eventReceiver = panelMain;
            logoButton.functionButtonUp = "OnButtonTraktorSelected";
            logoButton.functionButtonOver = "OnButtonLogoOver";
            logoButton.functionButtonOut = "OnButtonLogoOut";
            // These names contain none of idle, down or over, so ButtonController's texture
            // switching leaves them alone.
            Under<UISprite>(buttonLogo, "sprite_marked");
            Under<UISprite>(buttonLogo, "sprite_inactive");
            ButtonController home = Under<ButtonController>(anchor, "button_home");
            home.eventReceiver = panelMain;
            home.functionButtonUp = "OnButtonHome";
            sectionMainmenu.buttonHome = home;

            GameObject levelSelection = Under(anchor, "level_selection");
            SectionLevelSelection sectionLevelSelection = levelSelection.AddComponent<SectionLevelSelection>();
            sectionLevelSelection.scrollingPanel = Under<UIDraggablePanel>(levelSelection, "panel");
            sectionMainmenu.levelSelection = levelSelection;
            // panel_options must stay at this path, because UserDataSynchronizer finds
            // SectionOptions by main_menu/root/camera/anchor/panel_options.
            sectionMainmenu.sectionOptions = Under(anchor, "panel_options");
            sectionMainmenu.sectionOptions.AddComponent<SectionOptions>();
            Under(anchor, "panel_preloader");

            guiManager.guiLayerMainmenu = panelMain;
            guiManager.tooltipKarriere = Under(panelMain, "tooltip_karriere");
            guiManager.tooltipLogin = Under(panelMain, "tooltip_login");
            Under<UILabel>(guiManager.tooltipKarriere, "Label");
            Under<UILabel>(guiManager.tooltipLogin, "Label");
            guiManager.loadingScreen = Under(anchor, "loading_screen");
            Under<UILabel>(guiManager.loadingScreen, "anchor_bottom/label");
        });
        return mainMenu;
    }
}
