/*
 * Maps each career button and trophy part to a Resources path template and loads the textures for
 * one career stage. The static loader creates a new instance and fills its name table first,
 * because every lookup reads that table. It then puts the career number into each path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the textures depending on the current career.
/// </summary>
public class TextureLoader
{
    public enum CareerButtonParts
    {
        ButtonBonusIdle,
        ButtonBonusOver,
        ButtonLvl1Idle,
        ButtonLvl1Over,
        ButtonLvl2Idle,
        ButtonLvl2Over,
        ButtonLvl3Idle,
        ButtonLvl3Over,
        TrophyBronze,
        TrophySilver,
        TrophyGold,
        TrophyBonusBronze,
        TrophyBonusSilver,
        TrophyBonusGold
    }
    /// <summary>
    /// Path templates keyed by part; "NR" marks where the career number goes.
    /// </summary>
    private Dictionary<CareerButtonParts, string> careerButtonNames = new Dictionary<CareerButtonParts, string>();

    private void CreateCareerButtonNames()
    {
        this.careerButtonNames.Clear();
        careerButtonNames.Add(CareerButtonParts.ButtonBonusIdle, "stage_NR/button_bonus_idle");
        careerButtonNames.Add(CareerButtonParts.ButtonBonusOver, "stage_NR/button_bonus_over");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl1Idle, "stage_NR/button_lvl_1_idle");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl1Over, "stage_NR/button_lvl_1_over");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl2Idle, "stage_NR/button_lvl_2_idle");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl2Over, "stage_NR/button_lvl_2_over");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl3Idle, "stage_NR/button_lvl_3_idle");
        careerButtonNames.Add(CareerButtonParts.ButtonLvl3Over, "stage_NR/button_lvl_3_over");
        careerButtonNames.Add(CareerButtonParts.TrophyBronze, "stage_NR/trophy_bronze");
        careerButtonNames.Add(CareerButtonParts.TrophySilver, "stage_NR/trophy_silver");
        careerButtonNames.Add(CareerButtonParts.TrophyGold, "stage_NR/trophy_gold");
        careerButtonNames.Add(CareerButtonParts.TrophyBonusBronze, "stage_NR/bonus_trophy_bronze_ls");
        careerButtonNames.Add(CareerButtonParts.TrophyBonusSilver, "stage_NR/bonus_trophy_silver_ls");
        careerButtonNames.Add(CareerButtonParts.TrophyBonusGold, "stage_NR/bonus_trophy_gold_ls");
    }

    /// <summary>
    /// Each call loads through Resources.Load again and returns a new dictionary; nothing is cached
    /// between calls.
    /// </summary>
    public static Dictionary<CareerButtonParts, Texture2D> LoadLevelButtonTexture(int careerNr)
    {
        TextureLoader texLoader = new TextureLoader();
        texLoader.CreateCareerButtonNames();

        Dictionary<CareerButtonParts, Texture2D> result = new Dictionary<CareerButtonParts, Texture2D>();

        foreach(CareerButtonParts partName in System.Enum.GetValues(typeof(CareerButtonParts)))
        {
            // For careerNr 2, "stage_NR/trophy_gold" becomes "stage_2/trophy_gold". A missing
            // asset, or one that is not a texture, leaves a null value, but every part still gets
            // a key.
            result.Add(partName, Resources.Load(texLoader.careerButtonNames[partName].Replace("NR", "" + careerNr)) as Texture2D);            
        }
        
        return result;
    }

}
