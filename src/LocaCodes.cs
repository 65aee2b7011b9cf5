/*
 * Maps fixed key strings to display texts in four languages and returns the text for the active
 * language. The public static readonly fields are the keys. Four private Create methods each fill
 * one static dictionary per language, and the private constructor runs all four the first time Get
 * is called. The CurrentLanguage setter accepts only the four two-letter codes and stores the
 * choice in the shared static field that Get switches on. Get then looks the key up in that
 * language's dictionary and returns string.Empty when the language is unset or unknown, or when
 * the key has no entry there.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every table lives in static state, so all callers share one language choice and one set of
/// dictionaries. The single instance exists only to run the constructor once, and nothing reads its
/// instance members.
/// </summary>
public class LocaCodes
{
	#region ctor and language handling

	/// <summary>
	/// These four codes are the only values the CurrentLanguage setter stores and the only ones Get
	/// maps to a dictionary. Matching is an exact, case-sensitive string compare. So "DE" or
	/// "de-AT" is rejected by the setter, and if written straight into currentLanguage it makes Get
	/// return empty for every key.
	/// </summary>
	private const string languageCodeGerman = "de";
	private const string languageCodeFrench = "fr";
	private const string languageCodeEnglish = "en";
	private const string languageCodeHungarian = "hu";

	
	
	/// <summary>
	/// Holds the active language code that Get switches on. It starts as null, so every Get before
	/// a language is chosen returns string.Empty. Because the field is public it can be assigned
	/// directly, which skips the setter's check. An unlisted value written that way then yields
	/// empty texts rather than a log line.
	/// </summary>
	public static string currentLanguage;
	
	/// <summary>
	/// Write-only gate for the active language; there is no getter, so readers use the
	/// currentLanguage field. A value outside the four codes leaves the previous language in place.
	/// For example, setting "en" and then "es" keeps "en", and only the log shows the rejection.
	/// </summary>
	public static string CurrentLanguage
	{
		set
		{
			// Every accepted case assigns the same way; the cases exist only to filter the value.
			// Adding a language needs a case here, a matching case in Get, a new dictionary, and a
			// Create method called from the constructor. Leaving any of these out makes that
			// language return empty texts.
			switch( value )
			{
			case languageCodeGerman:
				currentLanguage = value;
				break;
			case languageCodeFrench:
				currentLanguage = value;
				break;
			case languageCodeEnglish:
				currentLanguage = value;
				break;
			case languageCodeHungarian:
				currentLanguage = value;
				break;
			// Rejected values, null included, are only logged. currentLanguage keeps whatever it
			// held before, which is still null if no valid code was ever set.
			default:
				Debug.Log( "error: language not found! (language: " + value + ")" );
				break;
			}

			// Runs after both the accepted and the rejected path, so the log shows the language
			// actually in force, not the value passed in.
			Debug.Log( "LANGUAGE: " + currentLanguage );
		}
	}

	/// <summary>
	/// Private by default, so only Get can create the instance. Building it fills all four static
	/// dictionaries in one go. Each Create method clears its own dictionary first, so a second run
	/// starts from empty instead of throwing on keys that are already there.
	/// </summary>
	LocaCodes()
	{
		// Call order does not affect lookups, since each language has its own dictionary. A
		// duplicate key inside one Create method makes Dictionary.Add throw ArgumentException.
		// That exception escapes from the constructor through Get, instance stays null, and the
		// next Get repeats the whole fill from the start.
		CreateGermanLocas();
		CreateFrenchLocas();
		CreateEnglishLocas();
		CreateHungarianLocas();
	}
	
	/// <summary>
	/// Null until the first successful Get. Its being non-null is the only sign that the tables
	/// have been filled; nothing else reads it.
	/// </summary>
	private static LocaCodes instance = null;

	#endregion

	/// <summary>
	/// Returns the text stored under locaCode for the active language. With currentLanguage "en"
	/// and BUTTON_CONTINUE it returns "Continue". With "fr" and LEVELEND_HEAD_1ST it returns
	/// string.Empty, because the French table holds only five button keys. A null locaCode reaches
	/// Dictionary.ContainsKey, which throws ArgumentNullException. Texts come back exactly as
	/// stored, so %1 and %2 tokens and \n breaks stay in them for the caller to handle.
	/// </summary>
	public static string Get( string locaCode )
	{
		// Lazy fill on first use: the dictionaries stay empty until some code calls Get. The check
		// and the assignment are not guarded, so the fill relies on Get being called from one
		// thread at a time.
		if( instance == null )
		{
			instance = new LocaCodes();
		}

		// Logs on every lookup, including lookups that end with an empty result, which makes the
		// log show the language in force at each call.
		Debug.Log("GET LOCA: "+currentLanguage);

		// The fresh empty dictionary is the fallback. When currentLanguage matches none of the
		// cases below, this empty dictionary stays in use and every key misses.
		Dictionary<string,string> dict = new Dictionary<string, string>();

		// There is no default case. A null or unlisted code falls through with dict still empty,
		// and no error is raised here.
		switch(currentLanguage)
		{
		case languageCodeGerman: dict = languageGerman; break;
		case languageCodeEnglish: dict = languageEnglish; break;
		case languageCodeFrench: dict = languageFrench; break;
		case languageCodeHungarian: dict = languageHungarian; break;
		}

		// Checking ContainsKey before indexing avoids the KeyNotFoundException the indexer would
		// throw for an absent key. The price is two hash lookups per hit.
		if( dict.ContainsKey( locaCode ) )
		{
			return dict[locaCode];
		}

		// An empty string covers three cases alike: no language set, an unknown language, or a key
		// absent from that language's table. A key deliberately mapped to "" (the Hungarian
		// HALLOFFAME_TOP_RANK) gives the same result, so callers cannot tell these cases apart.
		return string.Empty;
	}
	
	/// <summary>
	/// German table, filled by CreateGermanLocas. German and English together cover nearly every
	/// key declared below.
	/// </summary>
	private static Dictionary<string, string> languageGerman = new Dictionary<string, string>();

	/// <summary>
	/// French table. CreateFrenchLocas adds only five button keys, so most lookups return empty
	/// while French is active.
	/// </summary>
	private static Dictionary<string, string> languageFrench = new Dictionary<string, string>();

	/// <summary>
	/// English table, filled by CreateEnglishLocas; its key set mirrors the German one.
	/// </summary>
	private static Dictionary<string, string> languageEnglish = new Dictionary<string, string>();

	/// <summary>
	/// Hungarian table, filled by CreateHungarianLocas. It is the only table holding
	/// PURCHASE_TRACK_TEXT and PURCHASE_BUTTON_LABEL, and it has no pause-screen or stage-4 bonus
	/// entries.
	/// </summary>
	private static Dictionary<string, string> languageHungarian = new Dictionary<string, string>();


	/// <summary>
	/// Lookup keys. Callers pass these fields to Get, and the Create methods pass the same fields
	/// to Add, so both sides always use the same string. The dictionaries compare string values,
	/// not fields, so each field must hold a distinct string. Two fields with equal values would
	/// make the second Add in a table throw.
	/// </summary>
	public static readonly string BUTTON_OK = "button_ok"; 
	public static readonly string BUTTON_CONTINUE = "button_continue"; 
	public static readonly string BUTTON_HOME = "button_home"; 
	public static readonly string BUTTON_MENU_CAREER = "button_menu_career"; 
	public static readonly string BUTTON_MENU_FASTRACE = "button_menu_fastrace"; 
	public static readonly string BUTTON_MENU_TRAINING = "button_menu_training"; 
	public static readonly string BUTTON_GOTO_MAINMENU = "button_goto_mainmenu";
	/// <summary>
	/// A key's field name and its string need not follow the same pattern; only the string value
	/// reaches the dictionaries.
	/// </summary>
	public static readonly string STAGEEND_TEXT_LOST = "stageend_text_lost"; 
	public static readonly string BUTTON_REPLAY = "button_replay";
	/// <summary>
	/// Main-menu tooltips, defined in German, English and Hungarian; French lookups of these return
	/// empty.
	/// </summary>
	public static readonly string MAINMENU_TOOLTIP_KARRIERE = "mainmenu_tooltip_karriere";
	public static readonly string MAINMENU_TOOLTIP_LOGIN = "mainmenu_tooltip_login";

	public static readonly string SELECTTRACTOR_SELECTMAKE = "selecttractor_selectmake";
	public static readonly string SELECTTRACTOR_CLICKTRACTOR = "selecttractor_clicktractor";

	/// <summary>
	/// One heading per finishing place, first through fifth. In every table that defines them,
	/// first and second share one greeting and fourth and fifth share another, but each still needs
	/// its own entry.
	/// </summary>
	public static readonly string LEVELEND_HEAD_1ST = "levelend_head_1st";
	public static readonly string LEVELEND_HEAD_2ND = "levelend_head_2nd";
	public static readonly string LEVELEND_HEAD_3RD = "levelend_head_3rd";
	public static readonly string LEVELEND_HEAD_4TH = "levelend_head_4th";
	public static readonly string LEVELEND_HEAD_5TH = "levelend_head_5th";

	/// <summary>
	/// A track title with a %1 token, for example English "Track %1". Get leaves the token in, so a
	/// caller replacing it with 2 would show "Track 2".
	/// </summary>
	public static readonly string LEVELEND_TOP_LEVELNR = "levelend_top_levelnr";

	/// <summary>
	/// Sentence versions of the five finishing places, numbered like the LEVELEND_HEAD keys above.
	/// </summary>
	public static readonly string LEVELEND_TEXT_1ST = "levelend_text_1st"; 
	public static readonly string LEVELEND_TEXT_2ND = "levelend_text_2nd"; 
	public static readonly string LEVELEND_TEXT_3RD = "levelend_text_3rd"; 
	public static readonly string LEVELEND_TEXT_4TH = "levelend_text_4th"; 
	public static readonly string LEVELEND_TEXT_5TH = "levelend_text_5th"; 

	/// <summary>
	/// This key's string is levelend_text_place even though the field says RANK; only the string
	/// matters for lookup. The German and English values end in a space, so a number appended
	/// directly, for example "Rank: " plus "3", reads "Rank: 3".
	/// </summary>
	public static readonly string LEVELEND_TEXT_RANK = "levelend_text_place";
	public static readonly string LEVELEND_TEXT_TIME = "levelend_text_time";
	public static readonly string LEVELEND_TEXT_PREVIOUSTIME = "levelend_text_previoustime";
	public static readonly string LEVELEND_TEXT_IMPROVEMENT = "levelend_text_improvement"; 
	/// <summary>
	/// Medal results. The German and English texts put a \n after the greeting, so the medal line
	/// is returned as a second line.
	/// </summary>
	public static readonly string STAGEEND_TEXT_WON_SILVER = "stageend_text_won_silver"; 
	public static readonly string STAGEEND_TEXT_WON_GOLD = "stageend_text_won_gold"; 
	public static readonly string STAGEEND_TEXT_WON_BRONZE = "stageend_text_won_bronze"; 

	/// <summary>
	/// LEVELCOUNT carries two tokens, %1 for the track and %2 for the points. "Track %1: %2 Points"
	/// with 1 and 120 substituted by a caller becomes "Track 1: 120 Points". TOTALCOUNT carries
	/// only %1.
	/// </summary>
	public static readonly string STAGEEND_TEXT_LEVELCOUNT = "stageend_text_levelcount";
	public static readonly string STAGEEND_TEXT_TOTALCOUNT = "stageend_text_totalcount";
	public static readonly string STAGEEND_HEAD_TEXT = "stageend_head_text";

	/// <summary>
	/// Maps to the same text as STAGEEND_HEAD_TEXT in German, English and Hungarian. They are still
	/// separate entries, so editing one does not change the other.
	/// </summary>
	public static readonly string STAGEEND_TOP_MEDAL = "stageend_top_medal"; 

	/// <summary>
	/// Labels for the bonus-level result screen. Several values end in a space so that a number can
	/// follow directly.
	/// </summary>
	public static readonly string BONUSLEVELEND_ENDTEXT = "bonuslevelend_endtext";
	public static readonly string BONUSLEVELEND_HEAD = "bonuslevelend_head";
	public static readonly string BONUSLEVELEND_POINTS_COLLECTED = "bonuslevelend_points_collected";
	public static readonly string BONUSLEVELEND_POINTS_SUM = "bonuslevelend_points_sum";
	public static readonly string BONUSLEVELEND_TIME = "bonuslevelend_time";
	public static readonly string BONUSLEVELEND_TIME_POINTS = "bonuslevelend_time_points";
	public static readonly string BONUSLEVELEND_TOPLEVELNAME = "bonuslevelend_toplevelname";

	/// <summary>
	/// Shared heading for the bonus-unlocked panel. The twelve keys below give three texts for each
	/// of four stages.
	/// </summary>
	public static readonly string BONUSLEVEL_UNLOCKED_HEAD = "bonuslevel_unlocked_head";

	/// <summary>
	/// The stage number is part of the key: TEXT_n_STAGE_s is text n for stage s. German and
	/// English repeat identical texts for all four stages. Hungarian has entries for stages one to
	/// three only, so a stage-4 lookup in Hungarian returns empty.
	/// </summary>
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_1 = "bonuslevel_unlocked_text_1_stage_1";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_1 = "bonuslevel_unlocked_text_2_stage_1";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_1 = "bonuslevel_unlocked_text_3_stage_1";

	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_2 = "bonuslevel_unlocked_text_1_stage_2";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_2 = "bonuslevel_unlocked_text_2_stage_2";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_2 = "bonuslevel_unlocked_text_3_stage_2";

	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_3 = "bonuslevel_unlocked_text_1_stage_3";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_3 = "bonuslevel_unlocked_text_2_stage_3";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_3 = "bonuslevel_unlocked_text_3_stage_3";

	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_4 = "bonuslevel_unlocked_text_1_stage_4";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_4 = "bonuslevel_unlocked_text_2_stage_4";
	public static readonly string BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_4 = "bonuslevel_unlocked_text_3_stage_4";

	/// <summary>
	/// Headers of the level selection screen for the career mode and the single-race mode.
	/// </summary>
	public static readonly string LEVELSELECTION_TOP_CAREER = "levelselection_top_career";
	public static readonly string LEVELSELECTION_TOP_RACE = "levelselection_top_race"; 
	/// <summary>
	/// Every table uses this field, so changing the string value would change the key in all tables
	/// at once and keep lookups consistent.
	/// </summary>
	public static readonly string STAGE_COMMING_SOON = "stage_comming_soon"; 

	public static readonly string LEVELSELECTION_TOOLTIP_SCROLLING = "levelselection_tooltip_scrolling";

	/// <summary>
	/// Purchase prompts on the level selection screen. The price is written inside each language's
	/// literal text, so changing it means editing every table separately.
	/// </summary>
	public static readonly string LEVELSELECTION_PURCHASETRACKS_BANNER = "levelselection_purchasetracks_banner";
	public static readonly string LEVELSELECTION_PURCHASETRACKS_LABEL = "levelselection_purchasetracks_label";
	public static readonly string LEVELSELECTION_PURCHASETRACKS_BUTTON = "levelselection_purchasetracks_button";
	public static readonly string LEVELSELECTION_PURCHASETRACKS_RESTORE = "levelselection_purchasetracks_restore";

	/// <summary>
	/// Display names of the four stages, numbered one to four in the key.
	/// </summary>
	public static readonly string STAGENAME_1 = "stagename_1";
	public static readonly string STAGENAME_2 = "stagename_2";
	public static readonly string STAGENAME_3 = "stagename_3";
	public static readonly string STAGENAME_4 = "stagename_4";

	/// <summary>
	/// The texts contain %1 before the word for completed. A stage name substituted by a caller,
	/// for example the English STAGENAME_3, would read "Night Race completed!".
	/// </summary>
	public static readonly string STAGE_FINISHED_TOP = "stage_finished_top";

	/// <summary>
	/// Titles of the options menu and its sub-pages. PLAYER and SETTINGS have the same value in
	/// German and English.
	/// </summary>
	public static readonly string OPTIONSMENU_TOP_1 = "optionsmenu_top_1"; 
	public static readonly string OPTIONSMENU_TOP_2_COPYRIGHT = "optionsmenu_top_2_copyright"; 
	public static readonly string OPTIONSMENU_TOP_2_HIGHSCORE = "optionsmenu_top_2_highscore"; 
	public static readonly string OPTIONSMENU_TOP_2_LANDWIRTAPP = "optionsmenu_top_2_landwirtapp"; 
	public static readonly string OPTIONSMENU_TOP_2_HALLOFFAME = "optionsmenu_top_2_halloffame";
	public static readonly string OPTIONSMENU_TOP_2_INSTRUCTIONS = "optionsmenu_top_2_instructions";
	public static readonly string OPTIONSMENU_TOP_2_PLAYER = "optionsmenu_top_2_player";
	public static readonly string OPTIONSMENU_TOP_2_SETTINGS = "optionsmenu_top_2_settings";

	/// <summary>
	/// Column headings of the personal highscore table: stage, three levels, bonus and total.
	/// </summary>
	public static readonly string HIGHSCORE_TOP_STAGE = "highscore_top_stage";
	public static readonly string HIGHSCORE_TOP_LEVEL_1 = "highscore_top_level_1"; 
	public static readonly string HIGHSCORE_TOP_LEVEL_2 = "highscore_top_level_2"; 
	public static readonly string HIGHSCORE_TOP_LEVEL_3 = "highscore_top_level_3"; 
	public static readonly string HIGHSCORE_TOP_LEVEL_BONUS = "highscore_top_level_bonus";
	public static readonly string HIGHSCORE_TOP_TOTAL = "highscore_top_total"; 

	/// <summary>
	/// Login panel texts. LOGIN_TEXT_SUCCESS and the _LOGGED_IN variants carry a %1 token in every
	/// table that defines them.
	/// </summary>
	public static readonly string LOGIN_TEXT_1 = "login_text_1"; 
	public static readonly string LOGIN_TEXT_SUCCESS = "login_text_success"; 
	/// <summary>
	/// The field is named LOGIN_TEXT_1_LOGGED_IN, but its string is login_text_logged_in, without
	/// the 1. Lookups use that string, so searching the tables by the field name's pattern will not
	/// find it.
	/// </summary>
	public static readonly string LOGIN_TEXT_1_LOGGED_IN = "login_text_logged_in"; 
	public static readonly string LOGIN_TEXT_2 = "login_text_2"; 
	public static readonly string LOGIN_TEXT_2_LOGGED_IN = "login_text_2_logged_in"; 
	public static readonly string LOGIN_LABEL_USER = "login_label_user"; 
	public static readonly string LOGIN_LABEL_PASSWORD = "login_label_password";
	public static readonly string LOGIN_BUTTON_LOGIN = "login_button_login"; 
	public static readonly string LOGIN_BUTTON_REGISTER = "login_button_register"; 
	public static readonly string LOGIN_INPUT_USER = "login_input_user"; 
	public static readonly string LOGIN_INPUT_PASSWORD = "login_input_password"; 

	/// <summary>
	/// Registration form labels. A trailing asterisk is part of each stored text and is not added
	/// by this class.
	/// </summary>
	public static readonly string REGISTER_LABEL_USERNAME = "register_label_username"; 
	public static readonly string REGISTER_LABEL_PASSWORD = "register_label_password"; 
	public static readonly string REGISTER_LABEL_PRENAME = "register_label_prename"; 
	public static readonly string REGISTER_LABEL_SURNAME = "register_label_surname"; 
	public static readonly string REGISTER_LABEL_EMAIL = "register_label_email"; 
	public static readonly string REGISTER_LABEL_MOBILE = "register_label_mobile"; 
	public static readonly string REGISTER_LABEL_STREET = "register_label_street"; 
	public static readonly string REGISTER_LABEL_CITY = "register_label_city"; 
	public static readonly string REGISTER_LABEL_COUNTRY = "register_label_country"; 
	public static readonly string REGISTER_BUTTON_PRIVACY = "register_button_privacy"; 
	public static readonly string REGISTER_BUTTON_BACK = "register_button_back"; 
	public static readonly string REGISTER_BUTTON_SEND = "register_button_send"; 
	public static readonly string REGISTER_BUTTON_SENDMAG = "register_button_sendmag"; 
	public static readonly string REGISTER_BUTTON_SENDMAG_2 = "register_button_sendmag_2"; 
	public static readonly string REGISTER_BUTTON_COUNTRIES = "register_button_countries"; 
	/// <summary>
	/// One string holding a list whose entries are separated by '|'. Get returns the whole string,
	/// so any splitting happens in the caller.
	/// </summary>
	public static readonly string REGISTER_DROPDOWN_COUNTRIES = "register_dropdown_countries"; 
	/// <summary>
	/// Privacy notice for the registration form, stored as one long text with embedded line breaks.
	/// </summary>
	public static readonly string PRIVACY_TEXT = "privacy_text";
	public static readonly string REGISTER_INPUT_USERNAME = "register_input_username"; 
	public static readonly string REGISTER_INPUT_PASSWORD_1 = "register_input_password_1"; 
	public static readonly string REGISTER_INPUT_PASSWORD_2 = "register_input_password_2"; 
	public static readonly string REGISTER_INPUT_EMAIL = "register_input_email"; 
	
	/// <summary>
	/// Error texts for login and registration. In every table each begins with a word for error
	/// followed by a line break.
	/// </summary>
	public static readonly string ERROR_USER_NOT_FOUND =  "error_user_not_found"; 
	public static readonly string ERROR_WRONG_PASSWORD = "error_wrong_password";
	public static readonly string ERROR_UNKNOWN = "error_unknown";
	public static readonly string ERROR_REGISTER_NO_USERNAME = "error_register_no_username"; 
	public static readonly string ERROR_REGISTER_NO_PASSWORD = "error_register_no_password"; 
	public static readonly string ERROR_REGISTER_NO_EMAIL = "error_register_no_email"; 
	public static readonly string ERROR_REGISTER_PASSWORD_WRONG = "error_register_password_wrong"; 
	public static readonly string ERROR_USER_ALREADY_EXISTS = "error_user_already_exists"; 

	/// <summary>
	/// Hall of fame column headings, plus the prompt shown in place of the list.
	/// </summary>
	public static readonly string HALLOFFAME_TOP_RANK = "halloffame_top_rank"; 
	public static readonly string HALLOFFAME_TOP_USERNAME = "halloffame_top_username"; 
	public static readonly string HALLOFFAME_TOP_POINTS = "halloffame_top_points";
	public static readonly string HALLOFFAME_LOGINFIRST = "halloffame_loginfirst";

	/// <summary>
	/// Login menu title and the two imprint texts for the options menu.
	/// </summary>
	public static readonly string OPTIONSMENU_TOP_LOGIN = "optionsmenu_top_login";
	public static readonly string OPTIONS_COPYRIGHT_TEXT1 = "options_copyright_text1";
	public static readonly string OPTIONS_COPYRIGHT_TEXT2 = "options_copyright_text2";
	/// <summary>
	/// Instruction pages come in two sets, OPTIONS_INSTRUCTIONSn and OPTIONS_INSTRUCTIONS_MOBILE_n,
	/// with matching page and text numbers. Each table fills them independently.
	/// </summary>
	public static readonly string OPTIONS_INSTRUCTIONS1_HEAD = "options_instructions1_head";
	public static readonly string OPTIONS_INSTRUCTIONS1_TEXT = "options_instructions1_text";
	/// <summary>
	/// The mobile key strings are built two ways: mobile1 has no underscore before the number,
	/// while mobile_2 to mobile_4 have one. Lookups use the exact string, so keep each as it is.
	/// </summary>
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_1_HEAD = "options_instructions_mobile1_head";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_1_TEXT = "options_instructions_mobile1_text";
	public static readonly string OPTIONS_INSTRUCTIONS2_TEXT1 = "options_instructions2_text1";
	public static readonly string OPTIONS_INSTRUCTIONS2_TEXT2 = "options_instructions2_text2";
	public static readonly string OPTIONS_INSTRUCTIONS2_TEXT3 = "options_instructions2_text3";
	public static readonly string OPTIONS_INSTRUCTIONS2_TEXT4 = "options_instructions2_text4";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT1 = "options_instructions_mobile_2_text1";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT2 = "options_instructions_mobile_2_text2";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT3 = "options_instructions_mobile_2_text3";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT4 = "options_instructions_mobile_2_text4";
	public static readonly string OPTIONS_INSTRUCTIONS3_TEXT1 = "options_instructions3_text1";
	public static readonly string OPTIONS_INSTRUCTIONS3_TEXT2 = "options_instructions3_text2";
	public static readonly string OPTIONS_INSTRUCTIONS3_TEXT3 = "options_instructions3_text3";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT1 = "options_instructions_mobile_3_text1";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT2 = "options_instructions_mobile_3_text2";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT3 = "options_instructions_mobile_3_text3";
	public static readonly string OPTIONS_INSTRUCTIONS4_TEXT1 = "options_instructions4_text1";
	public static readonly string OPTIONS_INSTRUCTIONS4_TEXT2 = "options_instructions4_text2";
	public static readonly string OPTIONS_INSTRUCTIONS4_TEXT3 = "options_instructions4_text3";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT1 = "options_instructions_mobile_4_text1";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT2 = "options_instructions_mobile_4_text2";
	public static readonly string OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT3 = "options_instructions_mobile_4_text3";
	/// <summary>
	/// Pages five and six are single texts with no mobile counterpart.
	/// </summary>
	public static readonly string OPTIONS_INSTRUCTIONS5_TEXT = "options_instructions5_text";
	public static readonly string OPTIONS_INSTRUCTIONS6_TEXT = "options_instructions6_text";

	/// <summary>
	/// Only the Hungarian table adds these two keys, so in German, English and French Get returns
	/// empty for them.
	/// </summary>
	public static readonly string PURCHASE_TRACK_TEXT = "purchase_track_text";
	public static readonly string PURCHASE_BUTTON_LABEL = "purchase_button_label";

	/// <summary>
	/// Text shown for an unsupported device; defined in German, English and Hungarian.
	/// </summary>
	public static readonly string DEVICE_ERROR = "device_error";

	/// <summary>
	/// Text for the level loading screen; defined in German, English and Hungarian.
	/// </summary>
	public static readonly string LEVEL_LOADING_SCREEN = "level_loading_screen";

	/// <summary>
	/// Label of the career start button. German and English split it over two lines with \n.
	/// </summary>
	public static readonly string BUTTON_START_CAREER = "button_start_career";

	/// <summary>
	/// Pause-screen texts. German and English define all eight keys and Hungarian none, so
	/// Hungarian pause lookups return empty.
	/// </summary>
	public static readonly string PAUSE_LABEL_TOP = "pause_label_top";
	public static readonly string PAUSE_LABEL_TEXT1 = "pause_label_text1";
	public static readonly string PAUSE_LABEL_TEXT2 = "pause_label_text2";
	public static readonly string PAUSE_LABEL_TEXT3 = "pause_label_text3";
	public static readonly string PAUSE_CHECKBOX_MUSIC = "pause_checkbox_music";
	public static readonly string PAUSE_CHECKBOX_SOUND = "pause_checkbox_sound";
	public static readonly string PAUSE_BUTTON_HOME = "pause_button_home";
	public static readonly string PAUSE_BUTTON_RESUME = "pause_button_resume";

	/// <summary>
	/// Fills the German table. Every entry goes through Add, so a key added twice throws
	/// ArgumentException and aborts the whole constructor. Otherwise statement order does not
	/// matter, because lookups go by key only.
	/// </summary>
	private void CreateGermanLocas()
	{
		// Clearing first means a run after a failed constructor starts from an empty table,
		// instead of colliding with keys added before the failure.
		languageGerman.Clear();
		
		// Each Add pairs a key field with its German text. A key with no Add in this method
		// returns string.Empty while German is active.
		languageGerman.Add(BUTTON_OK, "Ok" );
		languageGerman.Add(BUTTON_CONTINUE, "Weiter" );
		languageGerman.Add(BUTTON_MENU_CAREER, "Karriere" );
		languageGerman.Add(BUTTON_MENU_FASTRACE, "Rennen" );
		// Values may hold \n line breaks, and Get returns them unchanged, so the layout of
		// multi-line labels is set here.
		languageGerman.Add(BUTTON_MENU_TRAINING, "Infos/Login\nHighscore");
		languageGerman.Add(BUTTON_GOTO_MAINMENU, "Home");
		languageGerman.Add(BUTTON_REPLAY, "Wiederholen");
		languageGerman.Add(MAINMENU_TOOLTIP_KARRIERE, "Spiele die Karriere, um neue Level freizuspielen!");
		languageGerman.Add(MAINMENU_TOOLTIP_LOGIN, "Log dich ein, um deinen Highscore zu speichern");

		languageGerman.Add(SELECTTRACTOR_SELECTMAKE, "Klicke auf ein Logo deiner Wahl, um einen Traktor auszuwählen.");
		languageGerman.Add(SELECTTRACTOR_CLICKTRACTOR, "Klicke auf den Traktor, um zu starten.");

		// Each LEVELEND_HEAD key gets its own entry even where the wording repeats, because a key
		// without an entry would come back empty.
		languageGerman.Add(LEVELEND_HEAD_1ST, "Gratuliere!");
		languageGerman.Add(LEVELEND_HEAD_2ND, "Gratuliere!");
		languageGerman.Add(LEVELEND_HEAD_3RD, "Immerhin...");
		languageGerman.Add(LEVELEND_HEAD_4TH, "Leider..");
		languageGerman.Add(LEVELEND_HEAD_5TH, "Leider..");
		
		// The %1 token is left for the caller. With 2 substituted, this reads as the label for
		// track two.
		languageGerman.Add(LEVELEND_TOP_LEVELNR, "Strecke %1");

		languageGerman.Add(LEVELEND_TEXT_1ST, "Du bist in diesem Rennen Erster geworden!"); 
		languageGerman.Add(LEVELEND_TEXT_2ND, "Du bist in diesem Rennen Zweiter geworden!"); 
		languageGerman.Add(LEVELEND_TEXT_3RD, "Du bist in diesem Rennen Dritter geworden!"); 
		languageGerman.Add(LEVELEND_TEXT_4TH, "Du bist in diesem Rennen Vierter geworden!"); 
		languageGerman.Add(LEVELEND_TEXT_5TH, "Du bist in diesem Rennen Fünfter geworden!"); 

		// These label prefixes end in a space, so a value can be appended without adding one.
		languageGerman.Add(LEVELEND_TEXT_RANK, "Platz: ");
		languageGerman.Add(LEVELEND_TEXT_TIME, "Deine Zeit: ");
		languageGerman.Add(LEVELEND_TEXT_PREVIOUSTIME, "Deine Bestzeit: ");
		languageGerman.Add(LEVELEND_TEXT_IMPROVEMENT, "Du hast deine Zeit verbessert!"); 
		// All three German medal texts share the same first line and differ only after the \n.
		languageGerman.Add(STAGEEND_TEXT_WON_SILVER, "Gratuliere!\nDu hast die silberne Medaille gewonnen!"); 
		languageGerman.Add(STAGEEND_TEXT_WON_GOLD, "Gratuliere!\nDu hast die goldene Medaille gewonnen!"); 
		languageGerman.Add(STAGEEND_TEXT_WON_BRONZE, "Gratuliere!\nDu hast die bronze Medaille gewonnen!"); 
		languageGerman.Add(STAGEEND_TEXT_LOST, "Leider keine Medaille gewonnen!"); 
		
		// Both tokens %1 and %2 appear here. A new translation has to keep both for a caller's
		// substitution to fill them.
		languageGerman.Add(STAGEEND_TEXT_LEVELCOUNT, "Strecke %1: %2 Punkte");
		languageGerman.Add(STAGEEND_TEXT_TOTALCOUNT, "Gesamt: %1 Punkte"); 
		languageGerman.Add(STAGEEND_HEAD_TEXT, "Karriere geschafft!"); 

		// Same text as STAGEEND_HEAD_TEXT above, stored as a second entry under its own key.
		languageGerman.Add(STAGEEND_TOP_MEDAL, "Karriere geschafft!");

		languageGerman.Add(BONUSLEVELEND_ENDTEXT, "Bonuslevel beendet!"); 
		languageGerman.Add(BONUSLEVELEND_HEAD, "Rennen geschafft!"); 
		languageGerman.Add(BONUSLEVELEND_POINTS_COLLECTED, "Punkte gesammelt: "); 
		languageGerman.Add(BONUSLEVELEND_POINTS_SUM, "Gesamtpunkte: "); 
		languageGerman.Add(BONUSLEVELEND_TIME, "Zeit: "); 
		// Unlike the other bonus labels above, this value has no trailing space.
		languageGerman.Add(BONUSLEVELEND_TIME_POINTS, "Zeit Bonuspunkte");

		languageGerman.Add(BONUSLEVELEND_TOPLEVELNAME, "Bonus");

		languageGerman.Add(BONUSLEVEL_UNLOCKED_HEAD, "Bonus!");
		
		// Twelve entries, three per stage. The texts for the four stages are identical, and each
		// still needs its own Add to avoid an empty lookup.
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_1, "Bravo! Du hast dir einen Bonuslevel freigespielt!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_1, "Bonuslevel freigeschaltet!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_1, "Sammle in diesem Bonuslevel möglichst viele Münzen \nin kürzester Zeit.\nEs gibt nur eine Runde und keine gegnerischen Traktoren!");

		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_2, "Bravo! Du hast dir einen Bonuslevel freigespielt!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_2, "Bonuslevel freigeschaltet!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_2, "Sammle in diesem Bonuslevel möglichst viele Münzen \nin kürzester Zeit.\nEs gibt nur eine Runde und keine gegnerischen Traktoren!");

		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_3, "Bravo! Du hast dir einen Bonuslevel freigespielt!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_3, "Bonuslevel freigeschaltet!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_3, "Sammle in diesem Bonuslevel möglichst viele Münzen \nin kürzester Zeit.\nEs gibt nur eine Runde und keine gegnerischen Traktoren!");

		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_4, "Bravo! Du hast dir einen Bonuslevel freigespielt!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_4, "Bonuslevel freigeschaltet!");
		languageGerman.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_4, "Sammle in diesem Bonuslevel möglichst viele Münzen \nin kürzester Zeit.\nEs gibt nur eine Runde und keine gegnerischen Traktoren!");

		// German mode headers for level selection.
		languageGerman.Add(LEVELSELECTION_TOP_CAREER, "Karriere - Hol dir deine Medaille - Spiele Rennstrecken frei!");
		languageGerman.Add(LEVELSELECTION_TOP_RACE, "Schnelles Rennen - Verbessere deine Zeit"); 
		languageGerman.Add(STAGE_COMMING_SOON, "Viel Spaß beim Spielen wünscht \ndas Team der Traktor WM!"); 

		// Tooltip text with an explicit \n, so it is returned as two lines.
		languageGerman.Add(LEVELSELECTION_TOOLTIP_SCROLLING,"Drücke und ziehe, um zu scrollen \nund wähle eine Rennstrecke aus!");

		// Banner text for buying all tracks; the stored string includes every character inside the
		// literal.
		languageGerman.Add(LEVELSELECTION_PURCHASETRACKS_BANNER, "Jetzt alle Rennstrecken kaufen!“"); 
		// Built by concatenation: SectionOptions.TXT_COLOR_GREEN comes before the first part and
		// SectionOptions.TXT_COLOR_GREY before the second. The stored entry already contains both
		// values. The price sits in the literal.
		languageGerman.Add(LEVELSELECTION_PURCHASETRACKS_LABEL,
		                   SectionOptions.TXT_COLOR_GREEN + "Kauf dich frei: " +
		                   SectionOptions.TXT_COLOR_GREY + "Um nur EUR 1,79 bekommst du alle Rennstrecken und kannst auch gleich losstarten!");
		languageGerman.Add(LEVELSELECTION_PURCHASETRACKS_BUTTON, "JETZT KAUFEN");
		languageGerman.Add(LEVELSELECTION_PURCHASETRACKS_RESTORE, "Kauf wiederherstellen");
		
		// German stage names, one per stage number.
		languageGerman.Add(STAGENAME_1, "Landrallye");
		languageGerman.Add(STAGENAME_2, "Seencup");
		languageGerman.Add(STAGENAME_3, "Nachtfahrt");
		languageGerman.Add(STAGENAME_4, "Winterwelt");

		// %1 comes before the German word for completed.
		languageGerman.Add(STAGE_FINISHED_TOP, "%1 geschafft!"); 

		// German options menu titles.
		languageGerman.Add(OPTIONSMENU_TOP_1, "Menü"); 
		languageGerman.Add(OPTIONSMENU_TOP_2_COPYRIGHT, "Impressum");
		languageGerman.Add(OPTIONSMENU_TOP_2_HIGHSCORE, "Mein persönlicher Highscore"); 
		languageGerman.Add(OPTIONSMENU_TOP_2_LANDWIRTAPP, "Farmexo App"); 
		languageGerman.Add(OPTIONSMENU_TOP_2_HALLOFFAME, "Bestenliste");
		languageGerman.Add(OPTIONSMENU_TOP_2_INSTRUCTIONS, "Anleitung");
		languageGerman.Add(OPTIONSMENU_TOP_2_PLAYER, "Player");
		languageGerman.Add(OPTIONSMENU_TOP_2_SETTINGS, "Settings");

		// German highscore column headings.
		languageGerman.Add(HIGHSCORE_TOP_STAGE, "Cup"); 
		languageGerman.Add(HIGHSCORE_TOP_LEVEL_1, "Level 1"); 
		languageGerman.Add(HIGHSCORE_TOP_LEVEL_2, "Level 2"); 
		languageGerman.Add(HIGHSCORE_TOP_LEVEL_3, "Level 3"); 
		languageGerman.Add(HIGHSCORE_TOP_LEVEL_BONUS, "Bonus"); 
		languageGerman.Add(HIGHSCORE_TOP_TOTAL, "Gesamt");

		// Mixed segments: each text segment is preceded by a SectionOptions colour value, and the
		// whole concatenation is stored as one entry.
		languageGerman.Add(LOGIN_TEXT_1, SectionOptions.TXT_COLOR_GREEN + "Bereits registriert?\n" + SectionOptions.TXT_COLOR_GREY + "(bei einer beliebigen Traktor WM) \nDann log dich hier ein!"); 
		// The %1 token sits inside escaped double quotes, so a substituted user name appears in
		// quotes.
		languageGerman.Add(LOGIN_TEXT_SUCCESS, SectionOptions.TXT_COLOR_GREEN + "Sehr gut, du bist jetzt als \"%1\" eingeloggt!");
		languageGerman.Add(LOGIN_TEXT_1_LOGGED_IN, "Du bist als \"%1\" eingeloggt.\nHier kannst du den Benutzer wechseln:");
		languageGerman.Add(LOGIN_TEXT_2, SectionOptions.TXT_COLOR_GREEN + "Du bist neu hier?" + SectionOptions.TXT_COLOR_GREY + "\n\nRegistriere dich gratis,\ndann kannst du deinen \nHighscore speichern!"); 
		languageGerman.Add(LOGIN_TEXT_2_LOGGED_IN, SectionOptions.TXT_COLOR_GREEN + "Hallo \"%1\" " + SectionOptions.TXT_COLOR_GREY + "\n\nHier kannst du noch einen neuen Benutzer - zum Beispiel für einen Freund - anlegen:");
		languageGerman.Add(LOGIN_LABEL_USER, "User"); 
		languageGerman.Add(LOGIN_LABEL_PASSWORD, "Passwort"); 
		languageGerman.Add(LOGIN_BUTTON_LOGIN, "Login"); 
		languageGerman.Add(LOGIN_BUTTON_REGISTER, "Neu registrieren"); 
		languageGerman.Add(LOGIN_INPUT_USER, "Benutzername");
		languageGerman.Add(LOGIN_INPUT_PASSWORD, "Passwort");

		// German registration labels; the asterisks are literal text.
		languageGerman.Add(REGISTER_LABEL_USERNAME, "Benutzername*"); 
		languageGerman.Add(REGISTER_LABEL_PASSWORD, "Passwort / Passwort*"); 
		languageGerman.Add(REGISTER_LABEL_PRENAME, "Vorname*"); 
		languageGerman.Add(REGISTER_LABEL_SURNAME, "Nachname*"); 
		languageGerman.Add(REGISTER_LABEL_EMAIL, "E-mail*"); 
		languageGerman.Add(REGISTER_LABEL_MOBILE, "mobil");
		languageGerman.Add(REGISTER_LABEL_STREET, "Straße*"); 
		languageGerman.Add(REGISTER_LABEL_CITY, "PLZ / ORT*"); 
		languageGerman.Add(REGISTER_LABEL_COUNTRY, "Land*"); 
		languageGerman.Add(REGISTER_BUTTON_PRIVACY, "Datenschutzerklärung");
		languageGerman.Add(REGISTER_BUTTON_BACK, "zurück"); 
		languageGerman.Add(REGISTER_BUTTON_SEND, "absenden"); 
		// Consent label split over two lines with \n.
		languageGerman.Add(REGISTER_BUTTON_SENDMAG, "Ja, ich möchte den Newsletter \nvon farmexo.example beziehen."); 
		languageGerman.Add(REGISTER_BUTTON_SENDMAG_2, "TO DO!"); 
		languageGerman.Add(REGISTER_BUTTON_COUNTRIES, "Land auswählen"); 
		// German country list: six entries separated by '|', with the last entry having no code.
		languageGerman.Add(REGISTER_DROPDOWN_COUNTRIES, "Österreich - AT|Deutschland - DE|Schweiz - CH|Frankreich - FR|Italien - IT|Andere"); 
		// The privacy text starts with two line breaks and has manual breaks throughout.
		languageGerman.Add(PRIVACY_TEXT, "\n\nFarmexo.example nimmt den Schutz Deiner personenbezogenen \nDaten sehr ernst. Die von Dir eingegebenen Daten werden \nvon farmexo.example ausschließlich zu internen Zwecken genutzt. \nDas ist das Versenden der Newsletter falls gewünscht \nund die fallweise Benachrichtigung per Email \nüber Neuerungen bei der Traktor WM. \n\nUm sich vom Spiel abzumelden schicke bitte ein E-mail an \ntraktorwm@farmexo.example.");
		languageGerman.Add(REGISTER_INPUT_USERNAME, "Benutzername");
		languageGerman.Add(REGISTER_INPUT_PASSWORD_1, "Passwort");
		languageGerman.Add(REGISTER_INPUT_PASSWORD_2, "Passwort");
		languageGerman.Add(REGISTER_INPUT_EMAIL, "E-mail");

		
		// German error texts; each breaks the line after the error word.
		languageGerman.Add(ERROR_USER_NOT_FOUND, "FEHLER!\nBenutzername konnte nicht gefunden werden.");
		languageGerman.Add(ERROR_WRONG_PASSWORD, "FEHLER!\nFalsches Passwort.");
		// The unknown-error text is the error word followed by three line breaks and nothing else.
		languageGerman.Add(ERROR_UNKNOWN, "FEHLER!\n\n\n");
		languageGerman.Add(ERROR_REGISTER_NO_USERNAME, "FEHLER!\nKein Benutzername \neingetragen!"); 
		languageGerman.Add(ERROR_REGISTER_NO_PASSWORD, "FEHLER!\nKein Passwort \neingetragen!"); 
		languageGerman.Add(ERROR_REGISTER_NO_EMAIL, "FEHLER!\nKeine Emailadresse \neingetragen!"); 
		languageGerman.Add(ERROR_REGISTER_PASSWORD_WRONG, "FEHLER!\nPasswörter stimmen \nnicht überein!"); 
		languageGerman.Add(ERROR_USER_ALREADY_EXISTS, "FEHLER!\nBenutzername existiert bereits!"); 

		// Hall of fame headings end in a colon. The login hint that follows spreads over several
		// lines.
		languageGerman.Add(HALLOFFAME_TOP_RANK, "Rang:");
		languageGerman.Add(HALLOFFAME_TOP_USERNAME, "Spielername:");
		languageGerman.Add(HALLOFFAME_TOP_POINTS, "Punkte:");
		languageGerman.Add(HALLOFFAME_LOGINFIRST, "Log dich zuerst ein, \num die Highscores zu sehen!\n\nKlicke auf das User-Icon");

		languageGerman.Add(OPTIONSMENU_TOP_LOGIN, "Login"); 
		languageGerman.Add(BUTTON_HOME, "Home"); 
		// Imprint text built from alternating SectionOptions colour values and literals. All
		// contact data sits inside the literals of this one entry.
		languageGerman.Add(OPTIONS_COPYRIGHT_TEXT1, SectionOptions.TXT_COLOR_GREEN + "www.farmexo.example " + SectionOptions.TXT_COLOR_GREY + "\nist ein Produkt der\n" + SectionOptions.TXT_COLOR_GREEN + "Farmexo Media GmbH" + SectionOptions.TXT_COLOR_GREY + "\n\nBeispielgasse 1 | A-0000 Musterstadt\nTel: +43 000 00 00 00 - 000\nFax: -000\n\nMail: office@ farmexo.example\nFN. 000000x | DVR 0000000\nUID: ATU 00000000\nInternetleitung:\nIng. Max Mustermann");
		languageGerman.Add(OPTIONS_COPYRIGHT_TEXT2, SectionOptions.TXT_COLOR_GREY + "E-Mail-Kontakt: \n " + SectionOptions.TXT_COLOR_GREEN + "traktorwm@farmexo.example\n\n\n\n\n\n" + SectionOptions.TXT_COLOR_GREY + "created 2012\nwww.galritor.example ");
		// Instruction heading. The mobile heading added further down uses identical text.
		languageGerman.Add(OPTIONS_INSTRUCTIONS1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Willkommen bei der Traktor-WM-Rallye!");
		// One multi-line entry joined with +. Headings follow the GREEN value and body text the
		// GREY value, and \n\n separates the sections.
		languageGerman.Add(OPTIONS_INSTRUCTIONS1_TEXT, SectionOptions.TXT_COLOR_GREEN + "Karriere:\n" + SectionOptions.TXT_COLOR_GREY + "Fahre alle 3 Rennen hintereinander und gewinne eine Medaille:\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Bronze: " + SectionOptions.TXT_COLOR_GREY + "nächster Cup freigespielt.\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Silber: " + SectionOptions.TXT_COLOR_GREY + "Bonuslevel des aktuellen Cups freigespielt.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Rennen:\n" + SectionOptions.TXT_COLOR_GREY + "Wähle eine Strecke aus und verbessere deine Zeit \noder die Punkte im Bonuslevel.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Bonuslevel:\n" + SectionOptions.TXT_COLOR_GREY + "Sammle alle Punkte in möglichst kurzer Zeit!");
		
		// Keyboard instructions for the desktop page. The texts are added in the order 1, 3, 2, 4,
		// which makes no difference because each is looked up by its key.
		languageGerman.Add(OPTIONS_INSTRUCTIONS2_TEXT1, SectionOptions.TXT_COLOR_GREY + "Den Traktor steuerst du über die "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Pfeiltastatur " + SectionOptions.TXT_COLOR_GREY + "oder "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "WASD ");
		// TEXT3 comes before TEXT2 in the Adds; the number in the key, not the position in this
		// method, decides which text a caller gets.
		languageGerman.Add(OPTIONS_INSTRUCTIONS2_TEXT3, SectionOptions.TXT_COLOR_GREY + "Nach links und rechts mit den Tasten A und D oder Pfeil links und rechts");
		languageGerman.Add(OPTIONS_INSTRUCTIONS2_TEXT2, SectionOptions.TXT_COLOR_GREY + "Gas, Bremsen, Rückwärts  mit W und S oder Pfeil hinauf und hinunter");
		languageGerman.Add(OPTIONS_INSTRUCTIONS2_TEXT4, SectionOptions.TXT_COLOR_GREEN + "ACHTUNG! Bei manchen Tastaturen funktionieren nicht 2 Pfeiltasten UND die Leertaste gleichzeitig. Dann nimm die Tasten " + SectionOptions.TXT_COLOR_GREEN + "WASD!");

		
		// Desktop page three, about the turbo symbols. Its mobile twin below repeats TEXT1 and
		// TEXT2.
		languageGerman.Add(OPTIONS_INSTRUCTIONS3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Durchfahre bzw. -springe mit deinem Traktor die "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Turbo-Symbole.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS3_TEXT2, SectionOptions.TXT_COLOR_GREY + "Das gibt dir Superkraft, die du zum "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "selbstgewählten " + SectionOptions.TXT_COLOR_GREY + "Zeitpunkt aktivieren kannst.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS3_TEXT3, SectionOptions.TXT_COLOR_GREEN + "Drücke die " + SectionOptions.TXT_COLOR_GREEN + "Leertaste " + SectionOptions.TXT_COLOR_GREY + "um die Turbokraft zu aktivieren.");

		
		// Desktop page four. The escaped \" characters put the button names in quotes.
		languageGerman.Add(OPTIONS_INSTRUCTIONS4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Schlechter Start? Klicke auf \"" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "RESTART" + SectionOptions.TXT_COLOR_GREY + "\" und beginne das Rennen " + SectionOptions.TXT_COLOR_GREEN + "nochmals von vorne.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Dein Traktor steckt fest? Kein Problem! Klicke auf das \""	+
		                   				SectionOptions.TXT_COLOR_GREEN + "Traktor Icon" + SectionOptions.TXT_COLOR_GREY + "\" oder die"+
		                   				SectionOptions.TXT_COLOR_GREEN + "Taste R " + SectionOptions.TXT_COLOR_GREY + "und du bist " + SectionOptions.TXT_COLOR_GREEN + "wieder im Rennen.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS4_TEXT3, SectionOptions.TXT_COLOR_GREY + "Mit dem " + SectionOptions.TXT_COLOR_GREEN + "Menü Icon" + SectionOptions.TXT_COLOR_GREY
		                   	+ "\" machst du " + SectionOptions.TXT_COLOR_GREEN + "Pause" + SectionOptions.TXT_COLOR_GREY + ", kannst " + SectionOptions.TXT_COLOR_GREEN + "Musik und Geräusche " + SectionOptions.TXT_COLOR_GREY
		                   	+ "ausschalten und kommst wieder auf deinen " + SectionOptions.TXT_COLOR_GREEN + "Bauernhof.");
		// The German mobile set starts here. Its page-one texts repeat the desktop ones word for
		// word.
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Willkommen bei der Traktor-WM-Rallye!");

		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_TEXT, SectionOptions.TXT_COLOR_GREEN + "Karriere:\n" + SectionOptions.TXT_COLOR_GREY + "Fahre alle 3 Rennen hintereinander und gewinne eine Medaille:\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Bronze: " + SectionOptions.TXT_COLOR_GREY + "nächster Cup freigespielt.\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Silber: " + SectionOptions.TXT_COLOR_GREY + "Bonuslevel des aktuellen Cups freigespielt.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Rennen:\n" + SectionOptions.TXT_COLOR_GREY + "Wähle eine Strecke aus und verbessere deine Zeit \noder die Punkte im Bonuslevel.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Bonuslevel:\n" + SectionOptions.TXT_COLOR_GREY + "Sammle alle Punkte in möglichst kurzer Zeit!");
		
		// The mobile control texts cover tilting and the on-screen buttons. TEXT3 is added before
		// TEXT2, which does not affect lookup.
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT3, SectionOptions.TXT_COLOR_GREY + "Um deinen Traktor zu steuern "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "drehe " + SectionOptions.TXT_COLOR_GREY + "oder "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "kippe " + SectionOptions.TXT_COLOR_GREY + "dein Pad/Phone "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "rechts " + SectionOptions.TXT_COLOR_GREY + "oder "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "links.");

		
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT2, SectionOptions.TXT_COLOR_GREEN + "Beschleunige " + SectionOptions.TXT_COLOR_GREY + "deinen Traktor mit dem " +
		                   				SectionOptions.TXT_COLOR_GREEN + "grünen Button." +
		                   				SectionOptions.TXT_COLOR_GREEN + "\n\nBremse " + SectionOptions.TXT_COLOR_GREY + "oder fahre " + SectionOptions.TXT_COLOR_GREEN
		                   				+ "rückwärts " + SectionOptions.TXT_COLOR_GREY + "mit dem " + SectionOptions.TXT_COLOR_RED + "roten Button.");
		
		// Mobile page-two TEXT1 and TEXT4 hold only a SectionOptions colour value followed by a
		// space, so Get returns that short string rather than string.Empty.
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT1, SectionOptions.TXT_COLOR_GREEN + " ");
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT4, SectionOptions.TXT_COLOR_GREEN + " ");

		
		// Mobile page three. Only TEXT3 differs from the desktop version, naming the turbo button
		// instead of a key.
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Durchfahre bzw. -springe mit deinem Traktor die "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Turbo-Symbole.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT2, SectionOptions.TXT_COLOR_GREY + "Das gibt dir Superkraft, die du zum "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "selbstgewählten " + SectionOptions.TXT_COLOR_GREY + "Zeitpunkt aktivieren kannst.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT3, SectionOptions.TXT_COLOR_GREY + "Drücke den " + SectionOptions.TXT_COLOR_GREEN + "Turbo-Button " + SectionOptions.TXT_COLOR_GREY + "um die Turbokraft zu aktivieren.");
		
		
		// Mobile page four. TEXT2 here leaves out the key mention found on the desktop page.
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Schlechter Start? Klicke auf \"" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "RESTART" + SectionOptions.TXT_COLOR_GREY + "\" und beginne das Rennen " + SectionOptions.TXT_COLOR_GREEN + "nochmals von vorne.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Dein Traktor steckt fest? Kein Problem! Klicke auf das \""
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Traktor Icon" + SectionOptions.TXT_COLOR_GREY + "\" und du bist " + SectionOptions.TXT_COLOR_GREEN + "wieder im Rennen.");
		languageGerman.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT3, SectionOptions.TXT_COLOR_GREY + "Mit dem " + SectionOptions.TXT_COLOR_GREEN
		                   					+ "Menü Icon" + SectionOptions.TXT_COLOR_GREY + "\" machst du " + SectionOptions.TXT_COLOR_GREEN
		                   					+ "Pause" + SectionOptions.TXT_COLOR_GREY + ", kannst " + SectionOptions.TXT_COLOR_GREEN
		                   					+ "Musik und Geräusche " + SectionOptions.TXT_COLOR_GREY + "ausschalten und kommst wieder auf deinen "
		                   					+ SectionOptions.TXT_COLOR_GREEN + "Bauernhof.");
		
		// Page five covers the night stage. It has no mobile key, so this single entry serves both
		// sets.
		languageGerman.Add(OPTIONS_INSTRUCTIONS5_TEXT, SectionOptions.TXT_COLOR_GREEN + "Nachtfahrt:\n\n" + SectionOptions.TXT_COLOR_GREY + "In der Nachtfahrt kannst du in jedem Level eine andere Scheinwerfertechnologie entdecken:" + SectionOptions.TXT_COLOR_GREEN +
		                   				"\n\nHalogen, Xenon und LED.\n\n" +
		                   				SectionOptions.TXT_COLOR_GREY + "Fahre einfach durch die Leuchtinfos und der entsprechende Scheinwerfer schaltet sich automatisch ein. Fahre nicht zu langsam, denn nach einiger Zeit schaltet sich das Abblendlicht wieder ein.");
		// Page six ends with the contact line. The whole text is one entry built by concatenation.
		languageGerman.Add(OPTIONS_INSTRUCTIONS6_TEXT, SectionOptions.TXT_COLOR_GREEN + "Medaille:\n" + SectionOptions.TXT_COLOR_GREY + "Nach jedem Rennen gibt es Punkte für deinen erreichten Rang. Du wurdest Erster? Das lohnt sich. Denn dafür erhältst du wertvolle Punkte. Alle Ränge die du in den drei Rennen und im Bonuslevel erreicht hast ergeben schließlich eine Gesamtplatzierung und damit deine Medaille.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Die Gesamtpunkte\n" + SectionOptions.TXT_COLOR_GREY + "ergeben sich aus deinen gefahrenen Zeiten in den Rennen plus den Punkten aus dem Bonuslevel. \n\nSind noch" + SectionOptions.TXT_COLOR_GREEN +
		                   				" Fragen " + SectionOptions.TXT_COLOR_GREY + "offen, oder möchtest du uns ein " + SectionOptions.TXT_COLOR_GREEN + "Feedback "
		                   				+ SectionOptions.TXT_COLOR_GREY + "schicken? Wir freuen uns über eine Kontaktaufnahme an:   "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "traktorwm@farmexo.example");
		// Device error text with manual line breaks and no colour values.
		languageGerman.Add(DEVICE_ERROR, "Dieses Spiel ist für dein Gerät leider nicht kompatibel.\nDu kannst es aber GRATIS auf traktorwm.farmexo.example/rallye im Internet spielen!\nWenn du Fragen hast, schicke uns ein Email an traktorwm@farmexo.example!\nWir freuen uns über jede Kontaktaufnahme!");

		languageGerman.Add(LEVEL_LOADING_SCREEN, "Augenblick bitte!");

		// Start button label split over two lines.
		languageGerman.Add(BUTTON_START_CAREER, "SPIEL\nSTART");

		// German pause-screen entries. Only German and English define these keys.
		languageGerman.Add(PAUSE_LABEL_TOP, "Pause");
		languageGerman.Add(PAUSE_LABEL_TEXT1, "Schalte hier die Musik und die Geräusche ein und aus:");
		languageGerman.Add(PAUSE_LABEL_TEXT2, "Kurz verschnaufen und gleich gehts weiter!");
		languageGerman.Add(PAUSE_LABEL_TEXT3, "Zurück zum Bauernhof");
		languageGerman.Add(PAUSE_CHECKBOX_MUSIC, "Musik");
		languageGerman.Add(PAUSE_CHECKBOX_SOUND, "Geräusche");
		languageGerman.Add(PAUSE_BUTTON_HOME, "Home");
		languageGerman.Add(PAUSE_BUTTON_RESUME, "Weiterspielen");
	}
	
	/// <summary>
	/// Fills the French table with five button entries only. Every other key returns empty while
	/// French is active.
	/// </summary>
	private void CreateFrenchLocas()
	{
		// Cleared first like the other tables, so a repeated constructor run does not hit
		// duplicate keys.
		languageFrench.Clear();
		
		languageFrench.Add(BUTTON_OK, "OkFr" );
		languageFrench.Add(BUTTON_CONTINUE, "ContFr" );
		languageFrench.Add(BUTTON_MENU_CAREER, "CareerFR" );
		languageFrench.Add(BUTTON_MENU_FASTRACE, "FastRaceFR" );
		languageFrench.Add(BUTTON_MENU_TRAINING, "TrainingFR" );
	}
	
	/// <summary>
	/// Fills the English table. Its keys mirror the German table, with differences noted at the
	/// individual entries.
	/// </summary>
	private void CreateEnglishLocas()
	{
		// Cleared before filling, for the same reason as the German table.
		languageEnglish.Clear();
		
		languageEnglish.Add(BUTTON_OK, "Ok" );
		languageEnglish.Add(BUTTON_CONTINUE, "Continue" );
		languageEnglish.Add(BUTTON_MENU_CAREER, "Career" );
		languageEnglish.Add(BUTTON_MENU_FASTRACE, "Race" );
		// Two-line label; the line break comes from the \n in the literal.
		languageEnglish.Add(BUTTON_MENU_TRAINING, "Instructions\nSign in" );
		languageEnglish.Add(BUTTON_GOTO_MAINMENU, "Home");
		languageEnglish.Add(BUTTON_REPLAY, "Replay" );
		languageEnglish.Add(MAINMENU_TOOLTIP_KARRIERE, "Play the career to unlock the bonustracks!");
		languageEnglish.Add(MAINMENU_TOOLTIP_LOGIN, "Sign in to save your scores");

		languageEnglish.Add(SELECTTRACTOR_SELECTMAKE, "Click a logo of your choice to chose a tractor.");
		languageEnglish.Add(SELECTTRACTOR_CLICKTRACTOR, "Click on the tractor to start the game!");

		languageEnglish.Add(LEVELEND_HEAD_1ST, "Congratulations!" );
		languageEnglish.Add(LEVELEND_HEAD_2ND, "Congratulations!" );
		languageEnglish.Add(LEVELEND_HEAD_3RD, "Not bad..." );
		languageEnglish.Add(LEVELEND_HEAD_4TH, "Better luck next time..");
		languageEnglish.Add(LEVELEND_HEAD_5TH, "Better luck next time..");
		
		// Keeps the same %1 token as the German entry.
		languageEnglish.Add(LEVELEND_TOP_LEVELNR, "Track %1" );
		
		languageEnglish.Add(LEVELEND_TEXT_1ST, "You came 1st in this race!" );
		languageEnglish.Add(LEVELEND_TEXT_2ND, "You came 2nd in this race!" );
		languageEnglish.Add(LEVELEND_TEXT_3RD, "You came 3rd in this race!" );
		languageEnglish.Add(LEVELEND_TEXT_4TH, "You came 4th in this race!" );
		languageEnglish.Add(LEVELEND_TEXT_5TH, "You came 5th in this race!" );
		
		languageEnglish.Add(LEVELEND_TEXT_RANK, "Rank: " );
		languageEnglish.Add(LEVELEND_TEXT_TIME, "Your time: " );
		languageEnglish.Add(LEVELEND_TEXT_PREVIOUSTIME, "Your best time: " );
		languageEnglish.Add(LEVELEND_TEXT_IMPROVEMENT, "You beat your previous time!" );

		// English medal texts break after the greeting with \n, like the German ones.
		languageEnglish.Add(STAGEEND_TEXT_WON_SILVER, "Congratulations!\nYou won a silver medal!" );
		languageEnglish.Add(STAGEEND_TEXT_WON_GOLD, "Congratulations!\nYou won a gold medal!" );
		languageEnglish.Add(STAGEEND_TEXT_WON_BRONZE, "Congratulations!\nYou won a bronze medal!" );
		languageEnglish.Add(STAGEEND_TEXT_LOST, "Sorry, you didn't win a medal!" );
		
		// Two tokens, %1 and %2, as in German, so the same substitution works for both languages.
		languageEnglish.Add(STAGEEND_TEXT_LEVELCOUNT, "Track %1: %2 Points");
		languageEnglish.Add(STAGEEND_TEXT_TOTALCOUNT, "Total: %1 Points" );
		// The head text and the top-medal text match each other, as in German.
		languageEnglish.Add(STAGEEND_HEAD_TEXT, "You won the Country Rally!" );
		
		languageEnglish.Add(STAGEEND_TOP_MEDAL, "You won the Country Rally!");

		languageEnglish.Add(BONUSLEVELEND_ENDTEXT, "Bonus level completed!" );
		languageEnglish.Add(BONUSLEVELEND_HEAD, "Level completed!" );
		languageEnglish.Add(BONUSLEVELEND_POINTS_COLLECTED, "Points: " );
		languageEnglish.Add(BONUSLEVELEND_POINTS_SUM, "Total score: " );
		languageEnglish.Add(BONUSLEVELEND_TIME, "Time: " );
		languageEnglish.Add(BONUSLEVELEND_TIME_POINTS, "Time Bonus points");
		languageEnglish.Add(BONUSLEVELEND_TOPLEVELNAME, "Bonus");
		
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_HEAD, "Bonus!");

		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_1, "Great! You unlocked a bonus level!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_1, "Bonus level unlocked!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_1, "Collect as many coins as possible in this bonus level \nin the shortest time.\nThere is only one lap and no enemy tractors!");

		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_2, "Great! You unlocked a bonus level!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_2, "Bonus level unlocked!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_2, "Collect as many coins as possible in this bonus level \nin the shortest time.\nThere is only one lap and no enemy tractors!");

		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_3, "Great! You unlocked a bonus level!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_3, "Bonus level unlocked!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_3, "Collect as many coins as possible in this bonus level \nin the shortest time.\nThere is only one lap and no enemy tractors!");

		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_4, "Great! You unlocked a bonus level!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_4, "Bonus level unlocked!");
		languageEnglish.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_4, "Collect as many coins as possible in this bonus level \nin the shortest time.\nThere is only one lap and no enemy tractors!");


		// English mode headers for level selection.
		languageEnglish.Add(LEVELSELECTION_TOP_CAREER, "Career - Get your medal" );
		languageEnglish.Add(LEVELSELECTION_TOP_RACE, "Practice Run - Beat your personal best run time" );
		languageEnglish.Add(STAGE_COMMING_SOON, "The team of Tractor-Worldcup-Rally\n wishes you fun playing!");

		languageEnglish.Add(LEVELSELECTION_TOOLTIP_SCROLLING,"Press and drag to scroll.");

		languageEnglish.Add(LEVELSELECTION_PURCHASETRACKS_BANNER, "Buy now all race tracks!");
		// Purchase label with the price inside the literal and a \n for the line break.
		languageEnglish.Add(LEVELSELECTION_PURCHASETRACKS_LABEL,
		                   SectionOptions.TXT_COLOR_GREEN + "Buy all race tracks " + SectionOptions.TXT_COLOR_GREY + "for only 1,99$ and \nget all levels unlocked at once.");
		languageEnglish.Add(LEVELSELECTION_PURCHASETRACKS_BUTTON, "BUY NOW!");
		languageEnglish.Add(LEVELSELECTION_PURCHASETRACKS_RESTORE, "Restore purchase");
		
		languageEnglish.Add(STAGENAME_1, "Country Rally");
		languageEnglish.Add(STAGENAME_2, "Lake Cup");
		languageEnglish.Add(STAGENAME_3, "Night Race");
		languageEnglish.Add(STAGENAME_4, "Winterworld");

		// %1 leads the sentence, in the same position as in the German text.
		languageEnglish.Add(STAGE_FINISHED_TOP, "%1 completed!"); 

		languageEnglish.Add(OPTIONSMENU_TOP_1, "Menu" );
		languageEnglish.Add(OPTIONSMENU_TOP_2_COPYRIGHT, "Copyright" );
		languageEnglish.Add(OPTIONSMENU_TOP_2_HIGHSCORE, "My Highscores" );
		languageEnglish.Add(OPTIONSMENU_TOP_2_LANDWIRTAPP, "Farmexo App" );
		languageEnglish.Add(OPTIONSMENU_TOP_2_HALLOFFAME, "Hall of fame" );
		languageEnglish.Add(OPTIONSMENU_TOP_2_INSTRUCTIONS, "Instructions");
		languageEnglish.Add(OPTIONSMENU_TOP_2_PLAYER, "Player");
		languageEnglish.Add(OPTIONSMENU_TOP_2_SETTINGS, "Settings");

		languageEnglish.Add(HIGHSCORE_TOP_STAGE, "Cup" );
		
		// The English highscore headings use a different word than the German ones, under the same
		// keys.
		languageEnglish.Add(HIGHSCORE_TOP_LEVEL_1, "Track 1" );
		languageEnglish.Add(HIGHSCORE_TOP_LEVEL_2, "Track 2" );
		languageEnglish.Add(HIGHSCORE_TOP_LEVEL_3, "Track 3" );
		languageEnglish.Add(HIGHSCORE_TOP_LEVEL_BONUS, "Bonus" );
		languageEnglish.Add(HIGHSCORE_TOP_TOTAL, "Total" );
		
		// English login texts. Unlike German, LOGIN_TEXT_1 and LOGIN_TEXT_2 here contain no colour
		// values.
		languageEnglish.Add(LOGIN_TEXT_1, "Have you already an account at Tractor World Cup?\nThen sign in here!" );
		languageEnglish.Add(LOGIN_TEXT_SUCCESS, "Awesome, you are now signed in as %1!");
		// Keeps %1 inside quotes like the German entry, while LOGIN_TEXT_SUCCESS above leaves it
		// unquoted.
		languageEnglish.Add(LOGIN_TEXT_1_LOGGED_IN, "You are signed in as \"%1\". Change your username here!");
		languageEnglish.Add(LOGIN_TEXT_2, "Sign up for free, \nand save your \nscores!" );
		languageEnglish.Add(LOGIN_TEXT_2_LOGGED_IN, SectionOptions.TXT_COLOR_GREEN + "Hey, \"%1\"" + SectionOptions.TXT_COLOR_GREY + "\n\nHere you can create another user, maybe for a friend:");
		languageEnglish.Add(LOGIN_LABEL_USER, "User" );
		languageEnglish.Add(LOGIN_LABEL_PASSWORD, "Password" );
		languageEnglish.Add(LOGIN_BUTTON_LOGIN, "Sign in" );
		languageEnglish.Add(LOGIN_BUTTON_REGISTER, "Register" );
		languageEnglish.Add(LOGIN_INPUT_USER, "Username");
		languageEnglish.Add(LOGIN_INPUT_PASSWORD, "Password");

		languageEnglish.Add(REGISTER_LABEL_USERNAME, "Username*" );
		languageEnglish.Add(REGISTER_LABEL_PASSWORD, "Password / Password*" );
		languageEnglish.Add(REGISTER_LABEL_PRENAME, "Name*" );
		languageEnglish.Add(REGISTER_LABEL_SURNAME, "Surname*" );
		languageEnglish.Add(REGISTER_LABEL_EMAIL, "E-mail*" );
		languageEnglish.Add(REGISTER_LABEL_MOBILE, "Mobile");
		languageEnglish.Add(REGISTER_LABEL_STREET, "Street*" );
		languageEnglish.Add(REGISTER_LABEL_CITY, "ZIP code / City*" );
		languageEnglish.Add(REGISTER_LABEL_COUNTRY, "Country*" );
		languageEnglish.Add(REGISTER_BUTTON_PRIVACY, "Privacy policy" );
		languageEnglish.Add(REGISTER_BUTTON_BACK, "back" );
		languageEnglish.Add(REGISTER_BUTTON_SEND, "send" );
		languageEnglish.Add(REGISTER_BUTTON_SENDMAG, "Yes, I want to receive newsletters \nfrom farmexo.example." );
		languageEnglish.Add(REGISTER_BUTTON_SENDMAG_2, "TO DO!" );
		languageEnglish.Add(REGISTER_BUTTON_COUNTRIES, "Select Country" );
		languageEnglish.Add(REGISTER_DROPDOWN_COUNTRIES, "Austria - AT|Germany - DE|Switzerland - CH|France - FR|Italy - IT|Others" );
		// The English privacy text starts with one line break where the German one has two.
		languageEnglish.Add(PRIVACY_TEXT, "\nFarmexo.example takes your privacy seriously. \nThe information you enter will be used for internal purpose only, i.e. sending newsletters or occasionally inform you about latest game updates. \nTo terminate your account send an e-mail to traktorwm@farmexo.example.");
		languageEnglish.Add(REGISTER_INPUT_USERNAME, "Username");
		languageEnglish.Add(REGISTER_INPUT_PASSWORD_1, "Password");
		languageEnglish.Add(REGISTER_INPUT_PASSWORD_2, "Password");
		languageEnglish.Add(REGISTER_INPUT_EMAIL, "E-mail");
		
		languageEnglish.Add(ERROR_USER_NOT_FOUND,  "ERROR!\nUsername could not be found.");
		languageEnglish.Add(ERROR_WRONG_PASSWORD, "ERROR!\nWrong Password.");
		// Unknown-error text: the error word plus three line breaks, as in German.
		languageEnglish.Add(ERROR_UNKNOWN, "ERROR!\n\n\n");
		languageEnglish.Add(ERROR_REGISTER_NO_USERNAME, "ERROR!\nPlease enter a \nusername!" );
		languageEnglish.Add(ERROR_REGISTER_NO_PASSWORD, "ERROR!\nPlease enter a \npassword!" );
		languageEnglish.Add(ERROR_REGISTER_NO_EMAIL, "ERROR!\nPlease enter an \nemail-address!" );
		languageEnglish.Add(ERROR_REGISTER_PASSWORD_WRONG, "ERROR!\nPasswords \ndo not match!" );
		languageEnglish.Add(ERROR_USER_ALREADY_EXISTS, "ERROR!\nUsername already exists!" );

		languageEnglish.Add(HALLOFFAME_TOP_RANK, "Rank:");
		languageEnglish.Add(HALLOFFAME_TOP_USERNAME, "Username:");
		languageEnglish.Add(HALLOFFAME_TOP_POINTS, "Points:");
		languageEnglish.Add(HALLOFFAME_LOGINFIRST, "You have to sign in first to see highscores!");

		languageEnglish.Add(OPTIONSMENU_TOP_LOGIN, "Sign in" );
		languageEnglish.Add(BUTTON_HOME, "Home" );
		// Imprint with the same colour structure as the German one; only the linking phrase
		// differs.
		languageEnglish.Add(OPTIONS_COPYRIGHT_TEXT1, SectionOptions.TXT_COLOR_GREEN + "www.farmexo.example " + SectionOptions.TXT_COLOR_GREY + "\nis a product of\n" + SectionOptions.TXT_COLOR_GREEN + "Farmexo Media GmbH" + SectionOptions.TXT_COLOR_GREY + "\n\nBeispielgasse 1 | A-0000 Musterstadt\nTel: +43 000 00 00 00 - 000\nFax: -000\n\nMail: office@ farmexo.example\nFN. 000000x | DVR 0000000\nUID: ATU 00000000\nInternetleitung:\nIng. Max Mustermann");
		languageEnglish.Add(OPTIONS_COPYRIGHT_TEXT2, SectionOptions.TXT_COLOR_GREY + "E-Mail-Contact: \n " + SectionOptions.TXT_COLOR_GREEN + "traktorwm@farmexo.example\n\n\n\n\n\n" + SectionOptions.TXT_COLOR_GREY + "created 2012\nwww.galritor.example ");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Welcome to the Tractor-Worldcup-Rally!");
		// English page one lists Race before Career, in a different order from the German page.
		// The two entries are independent.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS1_TEXT, SectionOptions.TXT_COLOR_GREY + "Your goal is to complete the race in the shortest time possible and be the first one to cross the finish line.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Race:\n" + SectionOptions.TXT_COLOR_GREY + "Select a course and beat your previous time or score more points in the bonus level.\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Career:\n" + SectionOptions.TXT_COLOR_GREY + "Complete all 3 tracks in a row, win a medal and unlock a bonus level.\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Bonus level:\n" + SectionOptions.TXT_COLOR_GREY + "Collect as many points in the shortest time possible!");
		
				
		// The English desktop page-two texts describe tilting and on-screen buttons, the same
		// content as the English mobile page-two texts below.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS2_TEXT3, SectionOptions.TXT_COLOR_GREY + "To control your tractor "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "rotate " + SectionOptions.TXT_COLOR_GREY + "or "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "tilt " + SectionOptions.TXT_COLOR_GREY + "your device "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "to the right " + SectionOptions.TXT_COLOR_GREY + "or "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "to the left." );
		languageEnglish.Add(OPTIONS_INSTRUCTIONS2_TEXT2, SectionOptions.TXT_COLOR_GREEN + "Accelerate " + SectionOptions.TXT_COLOR_GREY + "by holding the "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "green button.\n\n" + SectionOptions.TXT_COLOR_GREEN + "Break " + SectionOptions.TXT_COLOR_GREY + "or " +
		                   				SectionOptions.TXT_COLOR_GREEN + "reverse " + SectionOptions.TXT_COLOR_GREY + "by holding the " + SectionOptions.TXT_COLOR_RED + "red button." );
		// TEXT4 and TEXT1 hold a colour value concatenated with an empty string, so Get returns
		// that value rather than string.Empty.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS2_TEXT4, SectionOptions.TXT_COLOR_GREEN + "");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS2_TEXT1, SectionOptions.TXT_COLOR_GREEN + "");

		
		languageEnglish.Add(OPTIONS_INSTRUCTIONS3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Drive or jump through the "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "BOOST symbols." );
		languageEnglish.Add(OPTIONS_INSTRUCTIONS3_TEXT2, SectionOptions.TXT_COLOR_GREY + "It will give you a boost, which "
		                   				+ "you can activate " + SectionOptions.TXT_COLOR_GREEN + "at any time " + SectionOptions.TXT_COLOR_GREY + "you like." );
		languageEnglish.Add(OPTIONS_INSTRUCTIONS3_TEXT3, SectionOptions.TXT_COLOR_GREY + "Hold the " + SectionOptions.TXT_COLOR_GREEN + "BOOST button "
		                   				+ SectionOptions.TXT_COLOR_GREY + "to activate your boost." );

		
		languageEnglish.Add(OPTIONS_INSTRUCTIONS4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Having a bad start? Click \"" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "RESTART" + SectionOptions.TXT_COLOR_GREY + "\" and restart the race " + SectionOptions.TXT_COLOR_GREEN + "from the beginning.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Your tractor is stuck? No Problem! Click the \""
		                   				+ SectionOptions.TXT_COLOR_GREEN + "TRACTOR icon" + SectionOptions.TXT_COLOR_GREY + "\" and you are "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "back in the race.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS4_TEXT3, SectionOptions.TXT_COLOR_GREY + "By clicking the " + SectionOptions.TXT_COLOR_GREEN + "MENU icon" + SectionOptions.TXT_COLOR_GREY + "\" "
		                   					+ "you will have a break. Toggle sound and music and "
		                   					+ "get back to your " + SectionOptions.TXT_COLOR_GREEN + "farm.");

		
		// English mobile set. Page one here speaks of unlocking the next stage, while the desktop
		// page one speaks of a bonus level.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Welcome to the Tractor-Worldcup-Rally!");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_TEXT, SectionOptions.TXT_COLOR_GREY + "Your goal is to complete the race in the shortest time possible and be the first one to cross the finish line.\n\n" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "Career:\n" + SectionOptions.TXT_COLOR_GREY + "Complete all 3 courses in a row, win a medal and unlock the next stage.\n"
		                   				+ SectionOptions.TXT_COLOR_GREEN + "Race:\n" +  SectionOptions.TXT_COLOR_GREY + "Select a course and beat your previous time or score more points in the bonus level.\n" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "Bonus level:\n" + SectionOptions.TXT_COLOR_GREY + "Collect as many points in the shortest time possible!");
		
		
		// Mobile page-two control texts. They match the English desktop ones apart from a comma.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT3, SectionOptions.TXT_COLOR_GREY + "To control your tractor, " + SectionOptions.TXT_COLOR_GREEN + "rotate "
		                   				+ SectionOptions.TXT_COLOR_GREY + "or " + SectionOptions.TXT_COLOR_GREEN + "tilt " + SectionOptions.TXT_COLOR_GREY + "your device "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "to the right " + SectionOptions.TXT_COLOR_GREY + "or " + SectionOptions.TXT_COLOR_GREEN + "to the left." );
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT2, SectionOptions.TXT_COLOR_GREEN + "Accelerate " + SectionOptions.TXT_COLOR_GREY + "by holding the "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "green button.\n\n" + SectionOptions.TXT_COLOR_GREEN + "Break " + SectionOptions.TXT_COLOR_GREY + "or " + SectionOptions.TXT_COLOR_GREEN
		                   				+ "reverse " + SectionOptions.TXT_COLOR_GREY + "by holding the " + SectionOptions.TXT_COLOR_RED + "red button." );
		// The same colour-value-only entries as on the English desktop page.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT4, SectionOptions.TXT_COLOR_GREEN + "");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT1, SectionOptions.TXT_COLOR_GREEN + "" );

		
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Drive or jump through the "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "BOOST symbols.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT2, SectionOptions.TXT_COLOR_GREY + "It will give you a boost, which you can activate "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "at any time " + SectionOptions.TXT_COLOR_GREY + "you like.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT3, SectionOptions.TXT_COLOR_GREY + "Click the " + SectionOptions.TXT_COLOR_GREEN + "BOOST button "
		                   				+ SectionOptions.TXT_COLOR_GREY + "to activate your boost.");

		
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Having a bad start? Click \"" + SectionOptions.TXT_COLOR_GREEN
		                   				+ "RESTART" + SectionOptions.TXT_COLOR_GREY + "\" and restart the race " + SectionOptions.TXT_COLOR_GREEN + "from the beginning.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Your tractor is stuck? No problem! Click on the \""
		                   				+ SectionOptions.TXT_COLOR_GREEN + "TRACTOR icon" + SectionOptions.TXT_COLOR_GREY + "\" and you're " + SectionOptions.TXT_COLOR_GREEN + "back in the race.");
		languageEnglish.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT3, SectionOptions.TXT_COLOR_GREY + "By clicking the " + SectionOptions.TXT_COLOR_GREEN + "MENU icon" + SectionOptions.TXT_COLOR_GREY + "\""
		                   					+ " you will have a break. Toggle sound and music and "
		                   					+ "get back to your " + SectionOptions.TXT_COLOR_GREEN + "farm.");

		// Night-stage page, built with the same structure as the German text.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS5_TEXT, SectionOptions.TXT_COLOR_GREEN + "Night race:\n\n" + SectionOptions.TXT_COLOR_GREY + "At the night race you are able to discover a different headlight technology in each level: "
		                   				+ SectionOptions.TXT_COLOR_GREEN + "\n\nHalogen, Xenon und LED.\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREY + "Simply drive through the light information signs and the relevant "
		                   				+ "headlights will turn on automatically. Do not drive too slow though, because the dim light will be switched on again after a while.");
		// English medal page. It has no separate total-points paragraph like the one in the German
		// text.
		languageEnglish.Add(OPTIONS_INSTRUCTIONS6_TEXT, SectionOptions.TXT_COLOR_GREEN + "Medal:\n" + SectionOptions.TXT_COLOR_GREY + "After each race you get points for your rank achieved. "
		                   				+ "Did you win? It's absolutely worth it. All ranks you have achieved in the three races eventually yield a total rank and therefore your medal. "
		                   				+ "\n\n"
		                   				+ SectionOptions.TXT_COLOR_GREY + "We are always looking forward to your " + SectionOptions.TXT_COLOR_GREEN + "feedback" + SectionOptions.TXT_COLOR_GREY + "." +
		                   				"\nJust send an e-mail with your questions, problems or suggestions for improvement and " +
		                   				"we will be pleased to get in touch with you.  Contact us at " + SectionOptions.TXT_COLOR_GREEN + "traktorwm@farmexo.example.");
		// A single-line device error, shorter than the German one.
		languageEnglish.Add(DEVICE_ERROR, "This game is not compatible with your device. Play it for free on traktorwm.farmexo.example/rallye!");

		languageEnglish.Add(LEVEL_LOADING_SCREEN, "One Moment Please!");
		
		// Start button label split over two lines.
		languageEnglish.Add(BUTTON_START_CAREER, "Start\nGame");

		// English pause-screen entries, covering the same eight keys as German.
		languageEnglish.Add(PAUSE_LABEL_TOP, "Pause");
		languageEnglish.Add(PAUSE_LABEL_TEXT1, "Turn the music and sounds on and off:");
		languageEnglish.Add(PAUSE_LABEL_TEXT2, "Take a breather!");
		languageEnglish.Add(PAUSE_LABEL_TEXT3, "Back to the farm");
		languageEnglish.Add(PAUSE_CHECKBOX_MUSIC, "Music");
		languageEnglish.Add(PAUSE_CHECKBOX_SOUND, "Sounds");
		languageEnglish.Add(PAUSE_BUTTON_HOME, "Home");
		languageEnglish.Add(PAUSE_BUTTON_RESUME, "Resume");
	}
	
	/// <summary>
	/// Fills the Hungarian table. It adds the two PURCHASE keys that no other table has. It has no
	/// pause keys, no stage-4 bonus texts and no OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT4, so those
	/// lookups return empty in Hungarian.
	/// </summary>
	private void CreateHungarianLocas()
	{
		// Cleared before filling, as with the other tables.
		languageHungarian.Clear();
		
		languageHungarian.Add(BUTTON_OK, "ok" );
		languageHungarian.Add(BUTTON_CONTINUE, "Tovább" );
		languageHungarian.Add(BUTTON_MENU_CAREER, "Karriermód" );
		languageHungarian.Add(BUTTON_MENU_FASTRACE, "Verseny" );
		// A three-line button label, one line more than the German and English values.
		languageHungarian.Add(BUTTON_MENU_TRAINING, "Tájékoztató\nBejelentkezés\nRanglista" );
		languageHungarian.Add(BUTTON_GOTO_MAINMENU, "Fõmenü");
		languageHungarian.Add(BUTTON_REPLAY, "Ismétlés" );
		languageHungarian.Add(MAINMENU_TOOLTIP_KARRIERE, "Versenyezz karrier módban, hogy új pályákat aktiválhass!");
		languageHungarian.Add(MAINMENU_TOOLTIP_LOGIN, "Jelentkezz be, hogy \n a nyereményjátékban részt vehess!");

		languageHungarian.Add(SELECTTRACTOR_SELECTMAKE, "A logókra kattintva tudsz traktormárkát választani.");
		languageHungarian.Add(SELECTTRACTOR_CLICKTRACTOR, "Kattints a traktorra, hogy elindulhasson a futam!");

		languageHungarian.Add(LEVELEND_HEAD_1ST, "Gratulálunk!" );
		languageHungarian.Add(LEVELEND_HEAD_2ND, "Gratulálunk!" );
		languageHungarian.Add(LEVELEND_HEAD_3RD, "Nem rossz!" );
		languageHungarian.Add(LEVELEND_HEAD_4TH, "Sajnos.");
		languageHungarian.Add(LEVELEND_HEAD_5TH, "Sajnos.");
		
		// Keeps the %1 token for the caller.
		languageHungarian.Add(LEVELEND_TOP_LEVELNR, "Szint %1" );
		
		languageHungarian.Add(LEVELEND_TEXT_1ST, "Ezen a szinten az elsõ helyezett lettél!" );
		languageHungarian.Add(LEVELEND_TEXT_2ND, "Ezen a szinten a második helyezett lettél!" );
		languageHungarian.Add(LEVELEND_TEXT_3RD, "Ezen a szinten a harmadik helyezett lettél!" );
		languageHungarian.Add(LEVELEND_TEXT_4TH, "Ezen a szinten a negyedik helyezett lettél!" );
		languageHungarian.Add(LEVELEND_TEXT_5TH, "Ezen a szinten az ötödik helyezett lettél!" );
		
		languageHungarian.Add(LEVELEND_TEXT_RANK,  "Helyezés: ");
		languageHungarian.Add(LEVELEND_TEXT_TIME,  "A te idõd: ");
		languageHungarian.Add(LEVELEND_TEXT_PREVIOUSTIME,  "A legjobb idõd:");
		languageHungarian.Add(LEVELEND_TEXT_IMPROVEMENT, "Javítottál az idõdön." );
		languageHungarian.Add(STAGEEND_TEXT_WON_SILVER, "Gratulálunk, ezüstérmet nyertél!" );
		languageHungarian.Add(STAGEEND_TEXT_WON_GOLD, "Gratulálunk, arany érmet nyertél!" );
		languageHungarian.Add(STAGEEND_TEXT_WON_BRONZE, "Gratulálunk, bronzérmet nyertél!" );
		languageHungarian.Add(STAGEEND_TEXT_LOST, "Sajnos,nem nyertél érmet." );		
		
		languageHungarian.Add(STAGEEND_TEXT_LEVELCOUNT, "Szint %1: %2 Pontszám" );
		languageHungarian.Add(STAGEEND_TEXT_TOTALCOUNT, "Összes%1 Pontszám");
		languageHungarian.Add(STAGEEND_HEAD_TEXT, "Terep rallyt nyertél" );
		
		languageHungarian.Add(STAGEEND_TOP_MEDAL, "Terep rallyt nyertél");

		languageHungarian.Add(BONUSLEVELEND_ENDTEXT, "Bónusz szint teljesítve!" );
		languageHungarian.Add(BONUSLEVELEND_HEAD, "Szint teljesítve!" );
		languageHungarian.Add(BONUSLEVELEND_POINTS_COLLECTED, "Pontot gyûjtöttél: " );
		languageHungarian.Add(BONUSLEVELEND_POINTS_SUM, "Pontszám: " );
		languageHungarian.Add(BONUSLEVELEND_TIME, "Idõ: " );
		languageHungarian.Add(BONUSLEVELEND_TIME_POINTS, "Idõ és bónuszpontok" );
		languageHungarian.Add(BONUSLEVELEND_TOPLEVELNAME, "Bónusz");
		
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_HEAD, "Bónusz!");
		
		// Bonus texts for stages one to three. The stage-one TEXT3 uses \n breaks, while the
		// stage-two and stage-three versions are single lines.
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_1, "Gratulálunk, aktiváltál egy bónuszpályát.");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_1, "Bónuszpálya aktiválva");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_1, "Ezen a bónuszpályán, minél rövidebb idõ alatt, \ngyûjts érmeket. \nCsak egy kört lehet menni, és nincs versenytárs!");

		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_2, "Gratulálunk, aktiváltál egy bónuszpályát.");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_2, "Bravó, bónuszpálya aktiválva!");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_2, "Ezen a bónuszpályán, minél rövidebb idõ alatt, gyûjts érméket. Csak egy kört lehet menni, és nincs versenytárs.");

		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_1_STAGE_3, "Gratulálunk, aktiváltál egy bónuszpályát.");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_2_STAGE_3, "Bónuszpálya aktiválva.");
		languageHungarian.Add(BONUSLEVEL_UNLOCKED_TEXT_3_STAGE_3, "Ezen a bónuszpályán, minél rövidebb idõ alatt,gyûjtsél érméket. Csak egy kört lehet menni, és nincs versenytárs.");

		// Hungarian mode headers for level selection.
		languageHungarian.Add(LEVELSELECTION_TOP_CAREER, "Karrier mód - Szerezz érmeket - Aktiváld a bónuszpályákat!" );
		languageHungarian.Add(LEVELSELECTION_TOP_RACE, "Gyors verseny - Javíts a köridõdön" );
		
		languageHungarian.Add(LEVELSELECTION_TOOLTIP_SCROLLING,"Görgess és válassz pályát!");

		// Banner and label share the same text here, and the label has no colour values, unlike
		// German and English.
		languageHungarian.Add(LEVELSELECTION_PURCHASETRACKS_BANNER, "Szerezd meg az összes karriert 1 euróért!"); 
		languageHungarian.Add(LEVELSELECTION_PURCHASETRACKS_LABEL, "Szerezd meg az összes karriert 1 euróért!"); 
		languageHungarian.Add(LEVELSELECTION_PURCHASETRACKS_BUTTON, "Ide kattints!");
		languageHungarian.Add(LEVELSELECTION_PURCHASETRACKS_RESTORE, "### TODO! ###");
		
		// STAGE_COMMING_SOON is added after the purchase entries here. Its position in the method
		// does not affect lookup.
		languageHungarian.Add(STAGE_COMMING_SOON, "Jó szórakozást kívánunk!"); 
		
		languageHungarian.Add(STAGENAME_1, "Tereprally");
		languageHungarian.Add(STAGENAME_2, "Tavifutam");
		languageHungarian.Add(STAGENAME_3, "Éjszakai futam");
		languageHungarian.Add(STAGENAME_4, "Téli pálya");

		// Keeps %1 ahead of the word for completed, as in the other tables.
		languageHungarian.Add(STAGE_FINISHED_TOP, "%1 Teljesítve!");

		languageHungarian.Add(OPTIONSMENU_TOP_1, "Menü" );
		languageHungarian.Add(OPTIONSMENU_TOP_2_COPYRIGHT, "Impresszum");
		languageHungarian.Add(OPTIONSMENU_TOP_2_HIGHSCORE, "A legjobb köridõd" );
		languageHungarian.Add(OPTIONSMENU_TOP_2_LANDWIRTAPP, "Farmexo App" );
		languageHungarian.Add(OPTIONSMENU_TOP_2_HALLOFFAME, "A legjobbak  listája.");
		languageHungarian.Add(OPTIONSMENU_TOP_2_INSTRUCTIONS, "Bevezetõ");
		languageHungarian.Add(OPTIONSMENU_TOP_2_PLAYER, "Játékos");
		languageHungarian.Add(OPTIONSMENU_TOP_2_SETTINGS, "Beállítások");

		// Hungarian highscore column headings.
		languageHungarian.Add(HIGHSCORE_TOP_STAGE, "Karrier" );
		languageHungarian.Add(HIGHSCORE_TOP_LEVEL_1, "1.szint" );
		languageHungarian.Add(HIGHSCORE_TOP_LEVEL_2, "2.szint" );
		languageHungarian.Add(HIGHSCORE_TOP_LEVEL_3, "3.szint" );
		languageHungarian.Add(HIGHSCORE_TOP_LEVEL_BONUS, "Bónusz" );
		languageHungarian.Add(HIGHSCORE_TOP_TOTAL, "Összesen" );
		
		languageHungarian.Add(LOGIN_TEXT_1, "Regisztráltál már az Ralvatix traktorjátékon? \nJelentkezz be!" );
		languageHungarian.Add(LOGIN_TEXT_SUCCESS, "Üdvözlünk,  %1 !");
		// The %1 token appears without quotes here, unlike the German and English versions.
		languageHungarian.Add(LOGIN_TEXT_1_LOGGED_IN, "Bejelentkeztél %1 . Megváltoztathatod felhasználóneved!");
		languageHungarian.Add(LOGIN_TEXT_2, "Regisztrálj ingyen, \nhogy \na köridõket el tud menteni!" );
		languageHungarian.Add(LOGIN_TEXT_2_LOGGED_IN, SectionOptions.TXT_COLOR_GREEN + "Hello \"%1\" " + SectionOptions.TXT_COLOR_GREY + "\n\nMegadhatsz egy másik felhasználót – például egy barátodat:");
		languageHungarian.Add(LOGIN_LABEL_USER, "Felhasználó" );
		languageHungarian.Add(LOGIN_LABEL_PASSWORD, "Jelszó" );
		languageHungarian.Add(LOGIN_BUTTON_LOGIN, "Bejelentkezés" );
		languageHungarian.Add(LOGIN_BUTTON_REGISTER, "Új regisztráció" );
		languageHungarian.Add(LOGIN_INPUT_USER, "Felhasználónév");
		languageHungarian.Add(LOGIN_INPUT_PASSWORD, "Jelszó");

		// HALLOFFAME_LOGINFIRST is added here, apart from the other hall of fame keys further
		// down. Adding it again there would throw ArgumentException.
		languageHungarian.Add(HALLOFFAME_LOGINFIRST, "Be kell jelentkezned, \n hogy a legjobb köridõket megnézhesd!\n\nKattints a felhasználó ikonra");

		languageHungarian.Add(REGISTER_LABEL_USERNAME, "Felhasználónév*" );
		languageHungarian.Add(REGISTER_LABEL_PASSWORD, "Jelszó / Jelszó*" );
		languageHungarian.Add(REGISTER_LABEL_PRENAME, "Vezetéknév*" );
		languageHungarian.Add(REGISTER_LABEL_SURNAME, "Keresztnév*" );
		languageHungarian.Add(REGISTER_LABEL_EMAIL, "E-mail cím*" );
		// The mobile label has an asterisk here, unlike German and English.
		languageHungarian.Add(REGISTER_LABEL_MOBILE, "Mobilszám*");
		languageHungarian.Add(REGISTER_LABEL_STREET, "Utca*" );
		languageHungarian.Add(REGISTER_LABEL_CITY, "Irányitószám és Település*" );
		languageHungarian.Add(REGISTER_LABEL_COUNTRY, "Ország*" );
		languageHungarian.Add(REGISTER_BUTTON_PRIVACY, "Adatkezelési feltételek*" );
		languageHungarian.Add(REGISTER_BUTTON_BACK, "vissza" );
		languageHungarian.Add(REGISTER_BUTTON_SEND, "elküldeni " );
		languageHungarian.Add(REGISTER_BUTTON_SENDMAG, "Igen, szeretnék az Ralvatix.example \nhírlevélre regisztrálni." );
		languageHungarian.Add(REGISTER_BUTTON_SENDMAG_2, "Kérek tájékoztatást a Dorvovel ÚJ \ntermékeiről és szolgáltatásairól:" );
		languageHungarian.Add(REGISTER_BUTTON_COUNTRIES, "Ország választása" );
		// Hungarian country list, again six entries separated by '|'.
		languageHungarian.Add(REGISTER_DROPDOWN_COUNTRIES, "Ausztria - AT|Németország - DE|Svájc - CH|\tFranciaország - FR|Olaszország - H|Magyarország" ); 
		languageHungarian.Add(PRIVACY_TEXT, "Az ralvatix.example a megadott a személyes adatokat \nszigorúan bizalmasan kezeli. A kért információkat \naz ralvatix.example kizárólag belsõ használatra hasznosítja. \nPéldául, ha regisztráltál a hírlevélre \nvagy a játékkal kapcsolatos\nváltozások esetén. \n\nLeiratkozás  \ntraktorverseny@ralvatix.example.");
		languageHungarian.Add(REGISTER_INPUT_USERNAME, "Felhasználónév");
		languageHungarian.Add(REGISTER_INPUT_PASSWORD_1, "Jelszó");
		languageHungarian.Add(REGISTER_INPUT_PASSWORD_2, "Jelszó");
		languageHungarian.Add(REGISTER_INPUT_EMAIL, "E-mail cím");
		
		languageHungarian.Add(ERROR_USER_NOT_FOUND,  "HIBA!\n A felhsználónév nem található!");
		languageHungarian.Add(ERROR_WRONG_PASSWORD, "Hiba!\nHibás jelszó!");
		languageHungarian.Add(ERROR_UNKNOWN, "Hiba!\n\n\n");
		languageHungarian.Add(ERROR_REGISTER_NO_USERNAME, "HIBA!\nA felhasználónév nemtalálható!" );
		languageHungarian.Add(ERROR_REGISTER_NO_PASSWORD, "HIBA!\nNem jó jelszó!" );
		languageHungarian.Add(ERROR_REGISTER_NO_EMAIL, "HIBA!\nNincs email cím!" );
		languageHungarian.Add(ERROR_REGISTER_PASSWORD_WRONG, "HIBA!\nA jelszavak nem egyeznek!" );
		languageHungarian.Add(ERROR_USER_ALREADY_EXISTS, "HIBA!\nA felhasználónév már létezik!" );

		// HALLOFFAME_TOP_RANK maps to an empty string, so Get returns string.Empty for it, just as
		// for an absent key.
		languageHungarian.Add(HALLOFFAME_TOP_RANK, "");
		languageHungarian.Add(HALLOFFAME_TOP_USERNAME, "Játékos neve:");
		languageHungarian.Add(HALLOFFAME_TOP_POINTS, "Pontok:");
		

		languageHungarian.Add(OPTIONSMENU_TOP_LOGIN, "Bejelentkezés" );
		languageHungarian.Add(BUTTON_HOME, "Fõmenü" );
		// Imprint built like the other languages, with a colour value before each segment.
		languageHungarian.Add(OPTIONS_COPYRIGHT_TEXT1, SectionOptions.TXT_COLOR_GREEN + "Az Ralvatix TraktorVersenyt üzemelteti: " + SectionOptions.TXT_COLOR_GREY + "\naz \n"
		                      + SectionOptions.TXT_COLOR_GREEN + "Példa Kiadó Kft." + SectionOptions.TXT_COLOR_GREY + "\n\nÜgyfélszolgálat: \nTelefon: +36 00 000 0000 (H-P: 8-16)\nE-mail: ugyfelszolgalat@ralvatix.example\nSkype: ralvatix.example\nLevelezési cím: 0000 Mintaváros, Példa u. 1.\n\nAdószám: 00000000-0-00\nPortálvezető: Minta Péter");
		languageHungarian.Add(OPTIONS_COPYRIGHT_TEXT2, SectionOptions.TXT_COLOR_GREY + "\n " + SectionOptions.TXT_COLOR_GREEN + "\n\n\n\n\n" + SectionOptions.TXT_COLOR_GREY + "Készítette 2014-ben:\nwww.galritor.example ");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Üdvözlünk az Ralvatix Traktor Versenyen!");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS1_TEXT, SectionOptions.TXT_COLOR_GREEN + "Karrier mód:\n" + SectionOptions.TXT_COLOR_GREY + "Játssz végig három versenyt egymás után és nyerj érmet:\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Bronz: " + SectionOptions.TXT_COLOR_GREY + "Következõ verseny aktiválva\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Ezüst: " + SectionOptions.TXT_COLOR_GREY + "Az aktuális szint bónuszpályája aktiválva\n\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Verseny:\n" + SectionOptions.TXT_COLOR_GREY + "Válasz egy pályát és javíts a köridõdön, \nvagy a bónuszpontokon.\n\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Bónusz szint:\n" + SectionOptions.TXT_COLOR_GREY + "Gyûjtsd össze az összes pontot a lehetõ legrövidebb idõ alatt!");
		// Desktop control texts, added in the order 1, 3, 2, 4, as in German.
		languageHungarian.Add(OPTIONS_INSTRUCTIONS2_TEXT1, SectionOptions.TXT_COLOR_GREY + "A traktort, a nyilakkal tudod irányítani vagy a klaviatúrán "
		                      								+ SectionOptions.TXT_COLOR_GREEN + "WASD ");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS2_TEXT3, SectionOptions.TXT_COLOR_GREY + "Balra és jobbra az A és D gombbal tudsz kanyarodni");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS2_TEXT2, SectionOptions.TXT_COLOR_GREY + "Gázt adni, vagy fékezni és hátramenetbe menni, W és S nyilakkal lehet");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS2_TEXT4, SectionOptions.TXT_COLOR_GREEN + "Figyelem! Egyes billentyûzet típusoknál nem használhatóak egyszerre a nyíl gombok és a space. Ilyenkor használd  a "
		                      								+ SectionOptions.TXT_COLOR_GREEN + "WASD billentyûket!");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Haladj át, vagy ugorj a traktorral "
		                      								+ SectionOptions.TXT_COLOR_GREEN + "a turbó szimbólumra.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS3_TEXT2, SectionOptions.TXT_COLOR_GREY + "Ezt a szupererõt "
		                      								+ SectionOptions.TXT_COLOR_GREEN + "bármikor" + SectionOptions.TXT_COLOR_GREY + " aktiválhatod.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS3_TEXT3, SectionOptions.TXT_COLOR_GREEN + "Nyomd le" + SectionOptions.TXT_COLOR_GREEN + " a szóköz billentyût" + SectionOptions.TXT_COLOR_GREY
		                      								+ ", hogy aktiválhasd a turbót.");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Gyenge start? Kattints a \"" + SectionOptions.TXT_COLOR_GREEN
		                      								+ "RESTART" + SectionOptions.TXT_COLOR_GREY + "\" - újraindítás  gombra " + SectionOptions.TXT_COLOR_GREEN
		                      								+ "és kezd elölrõl a futamot.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Elakadt a traktor? Nem probléma! Kattints a  \""
		                      								+ SectionOptions.TXT_COLOR_GREEN + "traktor ikonra" + SectionOptions.TXT_COLOR_GREY + "\" , vagy nyomd meg az "
		                      								+ SectionOptions.TXT_COLOR_GREEN + "R" + SectionOptions.TXT_COLOR_GREY + " gombot és újból versenyben vagy.");
		// Page-four TEXT3 here is one short sentence, shorter than the German and English
		// versions.
		languageHungarian.Add(OPTIONS_INSTRUCTIONS4_TEXT3, SectionOptions.TXT_COLOR_GREY + "Honvágyad van? A ház " + SectionOptions.TXT_COLOR_GREEN
		                      					+ "ikonnal" + SectionOptions.TXT_COLOR_GREY + "\" újból a gazdaudvarban vagy.");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS5_TEXT, SectionOptions.TXT_COLOR_GREEN + "Éjszakai futam:\n\n" + SectionOptions.TXT_COLOR_GREY + "Az éjszakai futamok alatt, minden szintnél, különbözõ világítás technikát láthatsz:" + SectionOptions.TXT_COLOR_GREEN +
		                      				"\n\nHalogén, xenon és LED lámpatesteket.\n\n" +
		                      				SectionOptions.TXT_COLOR_GREY + "Csak haladj keresztül a világítás típusokon és a megfelelõ világításmód máris bekapcsolódik. Ne vezess túl lassan, mert egy idõ után a tompított világítás fog felkapcsolódni.");
		// Page six, with the contact lines at the end of the single entry.
		languageHungarian.Add(OPTIONS_INSTRUCTIONS6_TEXT, SectionOptions.TXT_COLOR_GREEN + "Medál:\n" + SectionOptions.TXT_COLOR_GREY + "Minden verseny után pontokat gyûjthetsz. Az elsõ helyezésért 10 pontot, a másodikért 8 pontot, utána pedig 5, 3 és 1 pontot kaphatsz. A három futam után a pontokat összesítjük, ennek megfelõen tudsz majd érmeket gyûjteni \n\n"
		                      				+ SectionOptions.TXT_COLOR_GREEN + "Az Összpontszám\n" + SectionOptions.TXT_COLOR_GREY + " a versenyidõ és a bónuszfutam alatt gyûjtött pontok összege. \n\n"
		                      				+ SectionOptions.TXT_COLOR_GREEN + "Kérdeznél még valamit, vagy szeretnél " + SectionOptions.TXT_COLOR_GREEN + "visszajelzést küldeni "
		                      				+ SectionOptions.TXT_COLOR_GREY + ", esetleg bármilyen ötleted van, akkor szívesen várjuk véleményed:\n\n"
		                      				+ SectionOptions.TXT_COLOR_GREEN + "traktorverseny@ralvatix.example\n"
		                      				+ SectionOptions.TXT_COLOR_GREEN + "Online ügyfélszolgálat - Tel: +36 00 000 0000");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_HEAD, SectionOptions.TXT_COLOR_GREEN + "Üdvözlünk az Ralvatix Traktor Versenyen!");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_1_TEXT, SectionOptions.TXT_COLOR_GREEN + "Karrier mód:\n" + SectionOptions.TXT_COLOR_GREY + "Játssz végig három versenyt egymás után és nyerj érmet:\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Bronz: " + SectionOptions.TXT_COLOR_GREY + "Következõ verseny aktiválva\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Ezüst: " + SectionOptions.TXT_COLOR_GREY + "Az aktuális szint bónuszpályája aktiválva\n\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Verseny:\n" + SectionOptions.TXT_COLOR_GREY + "Válasz egy pályát és javíts a köridõdön, \nvagy a bónuszpontokon.\n\n"
		                      								+ SectionOptions.TXT_COLOR_GREEN + "Bónusz szint:\n" + SectionOptions.TXT_COLOR_GREY + "Gyûjtsd össze az összes pontot a lehetõ legrövidebb idõ alatt!");
		// Hungarian mobile page two fills TEXT1, TEXT3 and TEXT2 with text. TEXT4 has no entry and
		// returns empty.
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT1, SectionOptions.TXT_COLOR_GREY + " A traktort a telefonod " + SectionOptions.TXT_COLOR_GREEN
		                      					+ " meg döntésével " + SectionOptions.TXT_COLOR_GREY + "vagy "
		                      					+ SectionOptions.TXT_COLOR_GREEN + " eldöntésével " + SectionOptions.TXT_COLOR_GREY + "tudod "
		                      					+ SectionOptions.TXT_COLOR_GREEN + " jobbra   " + SectionOptions.TXT_COLOR_GREY + "vagy "
		                      					+ SectionOptions.TXT_COLOR_GREEN + " balra irányítani.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT3, SectionOptions.TXT_COLOR_GREEN + "Gyorsíts" + SectionOptions.TXT_COLOR_GREY
		                      					+ "a traktorral " + SectionOptions.TXT_COLOR_GREEN + "a zöld gombbal.");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_2_TEXT2, SectionOptions.TXT_COLOR_GREEN + "Fékezz " + SectionOptions.TXT_COLOR_GREY + ",vagy kapcsolj  " +
		                      					SectionOptions.TXT_COLOR_GREEN + "hátramenetbe " + SectionOptions.TXT_COLOR_GREY + "mit dem " + SectionOptions.TXT_COLOR_RED + "a piros gombbal.");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT1, SectionOptions.TXT_COLOR_GREY + "Haladj át, vagy ugorj a traktorral "
		                      					+ SectionOptions.TXT_COLOR_GREEN + "a turbó színbólumra.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT2, SectionOptions.TXT_COLOR_GREY + "Ezt a szupererõt"
		                      					+ SectionOptions.TXT_COLOR_GREEN + "bármikor" + SectionOptions.TXT_COLOR_GREY + "aktiválhatod.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_3_TEXT3, SectionOptions.TXT_COLOR_GREY + "Kattints a"
		                      					+ SectionOptions.TXT_COLOR_GREEN + "turbó jelre" + SectionOptions.TXT_COLOR_GREY + ", hogy aktiváld a turbót.");
		
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT1, SectionOptions.TXT_COLOR_GREY + "Gyenge start? Kattints  \"" + SectionOptions.TXT_COLOR_GREEN
		                      					+ "az újraindítás gombra RESTART" + SectionOptions.TXT_COLOR_GREY + "\" és kezd elölrõl  "
		                      					+ SectionOptions.TXT_COLOR_GREEN + "a versenyt.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT2, SectionOptions.TXT_COLOR_GREY + "Elakadtál a traktorral? Kattints a \"" + SectionOptions.TXT_COLOR_GREEN
		                      					+ "traktor ikonra" + SectionOptions.TXT_COLOR_GREY + "\" és újból "
		                      					+ SectionOptions.TXT_COLOR_GREEN + "versenyben vagy.");
		languageHungarian.Add(OPTIONS_INSTRUCTIONS_MOBILE_4_TEXT3, SectionOptions.TXT_COLOR_GREY + "Honvágyad van? A" + SectionOptions.TXT_COLOR_GREEN
		                      					+ "Fõmenü ikonra" + SectionOptions.TXT_COLOR_GREY + "\" kattintva "
		                      					+ SectionOptions.TXT_COLOR_GREEN + "újból a gazdaudvaron vagy.");
		
		// The only table that defines PURCHASE_TRACK_TEXT and PURCHASE_BUTTON_LABEL. The purchase
		// text repeats the banner text above.
		languageHungarian.Add(PURCHASE_TRACK_TEXT, "Szerezd meg az összes karriert 1 euróért!");
		languageHungarian.Add(PURCHASE_BUTTON_LABEL, "Ide kattints");
		

		// Device error text with manual line breaks.
		languageHungarian.Add(DEVICE_ERROR, "Sajnos a játék nem kompatibilis ezzel az eszközzel.\nJátssz ingyen a www.traktorverseny.example címen\nKérdés esetén küldj egy e-mailt a következõ címre traktorverseny@ralvatix.example \nNagyon örülünk minden kapcsolatfelvételnek!");
		
		languageHungarian.Add(LEVEL_LOADING_SCREEN, "Pillanat, töltõdik!");
		
		// Single-line start label. The method ends here, so the pause keys have no Hungarian
		// entry.
		languageHungarian.Add(BUTTON_START_CAREER, "Játék indítása");
	}
}
