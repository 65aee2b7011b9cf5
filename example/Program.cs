/*
 * Builds the main menu, lets the host run, then prints what the menu and the game's static state
 * ended up with: language, menu texts, brands, reseller logo, login state and any caught
 * exceptions.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for the first scene. The first argument is what the web page
/// passes the game (Application.srcValue), for example "language=de&amp;firma=fendt/jd&amp;reseller=landwirt".
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument, the game gets an empty srcValue.
        EngineHost.srcValue = args.Length > 0 ? args[0] : string.Empty;
        GameObject mainMenu = MainMenuScene.Build();
        EngineHost.Seconds(3f);

        // The path is relative to main_menu and matches where MainMenuScene puts panel_main.
        SectionMainmenu menu = mainMenu.transform.FindChild("root/camera/anchor/panel_main").GetComponent<SectionMainmenu>();
        List<string> brands = GuiManager.TraktorsAvailableInGame.ConvertAll(b => b.ToString());
        Console.WriteLine("language: " + LocaCodes.currentLanguage);
        // Newlines in the labels are replaced so the menu prints on one line.
        Console.WriteLine(("menu: " + menu.menuCareer.transform.FindChild("label").GetComponent<UILabel>().text
            + " | " + menu.menuFastRace.transform.FindChild("label").GetComponent<UILabel>().text
            + " | " + menu.menuTraining.transform.FindChild("label").GetComponent<UILabel>().text).Replace("\n", " "));
        Console.WriteLine("brands: " + string.Join(", ", brands));
        Console.WriteLine("reseller logo: " + (menu.logoReseller.gameObject.activeSelf ? "loaded" : "not loaded"));
        // The stored username is printed only while SectionOptions says a login succeeded.
        Console.WriteLine("logged in: " + (SectionOptions.playerIsLoggedIn ? PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername) : "no"));
        foreach (Exception e in EngineHost.exceptions) Console.WriteLine("error: " + e);
    }
}
