/*
 * Resolves start-up parameters from the Application.srcValue string, fills any gaps with per-key
 * defaults, then derives the playable tractor brands and sets the current language. ParseInputData
 * must run before GetReseller or GetTraktorsAvailableInGame, because it fills the dictionary and
 * list they read.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionPreloader
{
    #region paramters

    public enum GameVersion
    {
        Offline,
        Online,
        IPad,
        IPhone,
        Android,
    }
    public enum InputValue
    {
        Username,
        Password,
        Reseller,
        Language,
        Firma,
    }
    public enum TraktorBrand
    {
        Case,
        Claas,
        Fendt,
        JD,
        NH,
        Steyr,
        Valtra,
        Lindner,
        MF,
        None,
    }
    public static readonly GameVersion gameVersion;
    private static readonly string DEFAULT_USERNAME = "demo_user";
    private static readonly string DEFAULT_PASSWORD = "PASSWORD_PLACEHOLDER";
    private static readonly string DEFAULT_RESELLER = "landwirt";
    private static readonly string DEFAULT_LANGUAGE = "en";
    public static readonly string DEFAULT_FIRMA = "case/claas/fendt/jd/lindner/nh/mf/steyr/valtra";
    private bool alwaysUseDefaultLanguage = false;

    Dictionary<InputValue, string> values = new Dictionary<InputValue, string>();
    Dictionary<InputValue, string> valuesDefault = new Dictionary<InputValue, string>();
    /// <summary>
    /// Filled by ParseInputData and never cleared, so a second call appends the brands again.
    /// </summary>
    public List<TraktorBrand> traktorsAvailableInGame = new List<TraktorBrand>();


    #endregion

    private void Start()
    {
    }

    /// <summary>
    /// Read input data.
    /// </summary>
    public void ParseInputData(GuiManager guiManager)
    {


        // The system language only picks the default; an explicit language parameter still
        // overrides it.
        string language = DEFAULT_LANGUAGE;
        if (Application.systemLanguage == SystemLanguage.German && !alwaysUseDefaultLanguage)
        {
            language = "de";
        }

        valuesDefault.Clear();
        valuesDefault.Add(InputValue.Language, language);
        valuesDefault.Add(InputValue.Password, DEFAULT_PASSWORD);
        valuesDefault.Add(InputValue.Username, DEFAULT_USERNAME);
        valuesDefault.Add(InputValue.Reseller, DEFAULT_RESELLER);
        valuesDefault.Add(InputValue.Firma, DEFAULT_FIRMA);


        // Parameters come as key=value pairs joined by '&'; for example
        // "language=de&firma=fendt/jd" gives two pairs, a pair without '=' gets an empty value,
        // and a value keeps any further '='.
        string[] attr = Application.srcValue.Split('&');
        values.Clear();
        string debugString = string.Empty;
        foreach (string a in attr)
        {
            string key = a.Split('=')[0];
            string value = string.Empty;
            if (a.Split('=').Length > 1)
            {
                value = a.Substring(key.Length + 1);
            }
            debugString += key + " = " + value + "\n";
            foreach (InputValue i in System.Enum.GetValues(typeof(InputValue)))
            {
                // Matching is a case-sensitive substring test against the lowercased enum name, so
                // "user_language" maps to Language; the first matching member wins, and a second
                // pair mapping to the same member makes Add throw.
                if (key.Contains(i.ToString().ToLower()))
                {
                    values.Add(i, value);
                    break;
                }
            }
        }

        // Every input that was not supplied takes its default, so later lookups by InputValue
        // always find a key.
        foreach (InputValue i in System.Enum.GetValues(typeof(InputValue)))
        {
            if (!values.ContainsKey(i))
            {
                values.Add(i, valuesDefault[i]);
            }
        }
        //Set default values
        if (values[InputValue.Firma] == string.Empty)
        {
            // An explicitly empty firma value enables every brand except None, giving
            // "case/claas/fendt/jd/nh/steyr/valtra/lindner/mf/" in enum order; the trailing slash
            // leaves an empty segment that matches no brand.
            foreach (TraktorBrand b in System.Enum.GetValues(typeof(TraktorBrand)))
            {
                if (b != TraktorBrand.None)
                {
                    values[InputValue.Firma] += b.ToString().ToLower() + "/";
                }
            }
        }
        string[] validBrand = values[InputValue.Firma].Split('/');

        foreach (string b in validBrand)
        {
            foreach (TraktorBrand br in System.Enum.GetValues(typeof(TraktorBrand)))
            {
                // A segment must equal a lowercased brand name exactly, so unknown names and
                // "none" are skipped, while a brand listed twice is added twice.
                if (br != TraktorBrand.None && br.ToString().ToLower() == b)
                {
                    this.traktorsAvailableInGame.Add(br);
                    break;
                }
            }
        }

        LocaCodes.CurrentLanguage = values[InputValue.Language];
    }

    
    /// <summary>
    /// Returns the reseller code.
    /// </summary>
    public string GetReseller()
    {
        // Before ParseInputData has run, the dictionary is empty and this lookup throws
        // KeyNotFoundException.
        return values[InputValue.Reseller];
    }

    public List<TraktorBrand> GetTraktorsAvailableInGame()
    {
        // Returns the live list, so a caller that changes it changes this object's state.
        return this.traktorsAvailableInGame;
    }
}
