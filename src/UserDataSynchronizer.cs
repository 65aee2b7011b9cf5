/*
 * Keeps the player's results in the player prefs and, once the player is logged in, on the user
 * server: login (also at start with the stored name and password), registration, best times and
 * bonus scores, medals, and the hall of fame. Requests go through WWW in coroutines; the server
 * answers "ok", "error=<reason>", or for the hall of fame
 * "name#points#rank#name#points#rank...&rank=R&points=P".
 */
using System;
using System.Collections;
using UnityEngine;

public class UserDataSynchronizer : MonoBehaviour
{
	// enables animation in mainmenu after userdata was loaded from server
	public static bool showAnimationAfterLoadingData = false;

	// pref names, %1 is the stage number; a score name is followed by the level number or "BONUS"
	public static string playerPrefNameMedalReached = "medal_reached_stage_%1";
	public static string playerPrefNameMedalBonus = "medal_bonus_stage_%1";
	public static string playerPrefNameScoreStage = "score_stage_%1_level_";
	public static string playerPrefNameUsername = "CurrentUsername";
	public static string playerPrefNamePassword = "CurrentPassword";

	// default time in seconds of each level, one per stage
	public static float[] defaultTimeLvl1 = { 150f, 160f, 170f, 180f };
	public static float[] defaultTimeLvl2 = { 150f, 160f, 170f, 180f };
	public static float[] defaultTimeLvl3 = { 150f, 160f, 170f, 180f };

	public static string destinationMailtoLink = "support@studio.example";

	private string serverDestination = "http://users.example/rallye";
	private string loginUrl = "/_login_user.php?";
	private string registerUrl = "/_register_user.php?";
	private string setScoreUrl = "/_setscore_user.php?";
	private string setMedalUrl = "/_setmedal_user.php?";
	private string getHighscoreUrl = "/_gethighscore_user.php?";

	private static UserDataSynchronizer instance;
	public static UserDataSynchronizer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("user_data_synchronizer").AddComponent<UserDataSynchronizer>();
			}
			return instance;
		}
	}

	private SectionOptions Options
	{
		get
		{
			GameObject options = GameObject.Find("main_menu/root/camera/anchor/panel_options");
			return options != null ? options.GetComponent<SectionOptions>() : null;
		}
	}

	private string Request(string url, params string[] namesAndValues)
	{
		string request = serverDestination + url;
		for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
		{
			request += (i == 0 ? "" : "&") + namesAndValues[i] + "=" + Uri.EscapeDataString(namesAndValues[i + 1]);
		}
		return request;
	}

	private string LoggedInRequest(string url, params string[] namesAndValues)
	{
		string[] all = new string[namesAndValues.Length + 4];
		all[0] = "user";
		all[1] = PlayerPrefs.GetString(playerPrefNameUsername);
		all[2] = "password";
		all[3] = PlayerPrefs.GetString(playerPrefNamePassword);
		namesAndValues.CopyTo(all, 4);
		return Request(url, all);
	}

	private string ErrorText(WWW www)
	{
		string answer = www.error == null ? www.text : null;
		if (answer == "error=user_not_found")
			return LocaCodes.Get(LocaCodes.ERROR_USER_NOT_FOUND);
		if (answer == "error=wrong_password")
			return LocaCodes.Get(LocaCodes.ERROR_WRONG_PASSWORD);
		if (answer == "error=user_already_exists")
			return LocaCodes.Get(LocaCodes.ERROR_USER_ALREADY_EXISTS);
		return LocaCodes.Get(LocaCodes.ERROR_UNKNOWN);
	}

	public void TryLogginUserAtStart()
	{
		string user = PlayerPrefs.GetString(playerPrefNameUsername);
		string password = PlayerPrefs.GetString(playerPrefNamePassword);
		if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
		{
			StartCoroutine(Login(user, password, null));
		}
	}

	public void TryLoginUser(string user, string password, SectionOptions options)
	{
		StartCoroutine(Login(user, password, options));
	}

	private IEnumerator Login(string user, string password, SectionOptions options)
	{
		WWW www = new WWW(Request(loginUrl, "user", user, "password", password));
		yield return www;
		if (www.error == null && www.text == "ok")
		{
			LoggedIn(user, password, options);
		}
		else if (options != null)
		{
			options.ShowErrorScreen(ErrorText(www));
		}
	}

	private void LoggedIn(string user, string password, SectionOptions options)
	{
		PlayerPrefs.SetString(playerPrefNameUsername, user);
		PlayerPrefs.SetString(playerPrefNamePassword, password);
		SectionOptions.playerIsLoggedIn = true;
		if (options != null)
		{
			options.ShowTextLoggedIn();
		}
	}

	public void RegisterUser(string user, string password, string email, string newsletter, string newsletter2)
	{
		StartCoroutine(Register(user, password, email, newsletter, newsletter2));
	}

	private IEnumerator Register(string user, string password, string email, string newsletter, string newsletter2)
	{
		WWW www = new WWW(Request(registerUrl, "user", user, "password", password, "email", email, "newsletter", newsletter, "newsletter2", newsletter2));
		yield return www;
		SectionOptions options = Options;
		if (www.error == null && www.text == "ok")
		{
			LoggedIn(user, password, options);
		}
		else if (options != null)
		{
			options.ShowErrorScreen(ErrorText(www));
		}
	}

	public void GetHighscore()
	{
		StartCoroutine(LoadHighscore());
	}

	private IEnumerator LoadHighscore()
	{
		WWW www = new WWW(LoggedInRequest(getHighscoreUrl));
		yield return www;
		SectionOptions options = Options;
		if (options == null)
		{
			yield break;
		}
		if (www.error == null && !www.text.StartsWith("error=") && www.text.Contains("&rank="))
		{
			options.ParseHighscores(www.text);
		}
		else
		{
			options.ShowErrorScreen(ErrorText(www));
		}
	}

	/// <summary>
	/// Saves the time of the current stage and level, on level 4 the bonus score too, and sends
	/// them when logged in. Callers call it only for a first or a better result.
	/// </summary>
	public void SetPlayerScore(float time, int points)
	{
		string stagePrefName = playerPrefNameScoreStage.Replace("%1", LevelManager.SelectedStageNr.ToString());
		PlayerPrefs.SetFloat(stagePrefName + LevelManager.SelectedLevelNr, time);
		if (LevelManager.SelectedLevelNr == 4)
		{
			PlayerPrefs.SetInt(stagePrefName + "BONUS", points);
		}
		Send(LoggedInRequest(setScoreUrl, "stage", LevelManager.SelectedStageNr.ToString(), "level", LevelManager.SelectedLevelNr.ToString(),
			"time", time.ToString(System.Globalization.CultureInfo.InvariantCulture), "points", points.ToString()));
	}

	/// <summary>
	/// Keeps the better medal of the current stage (1 gold, 2 silver, 3 bronze).
	/// </summary>
	public void SavePlayerMedal(int medal)
	{
		SaveMedal(playerPrefNameMedalReached, medal, "0");
	}

	public void SaveBonusMedal(int medal)
	{
		SaveMedal(playerPrefNameMedalBonus, medal, "1");
	}

	private void SaveMedal(string prefName, int medal, string bonus)
	{
		string stagePrefName = prefName.Replace("%1", LevelManager.SelectedStageNr.ToString());
		int medalSaved = PlayerPrefs.GetInt(stagePrefName);
		if (medal != 0 && (medalSaved == 0 || medal < medalSaved))
		{
			PlayerPrefs.SetInt(stagePrefName, medal);
			Send(LoggedInRequest(setMedalUrl, "stage", LevelManager.SelectedStageNr.ToString(), "medal", medal.ToString(), "bonus", bonus));
		}
	}

	private void Send(string request)
	{
		if (SectionOptions.playerIsLoggedIn)
		{
			StartCoroutine(SendRequest(request));
		}
	}

	private IEnumerator SendRequest(string request)
	{
		WWW www = new WWW(request);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("WWW Error: Could not send " + request + ": " + www.error);
		}
	}

	/// <summary>
	/// Stage total of the highscore table, stage i + 1: the default times of the levels with a
	/// saved time, less those saved times capped at their defaults.
	/// </summary>
	public string CalculateStageScores(int i)
	{
		float[][] defaultTimes = { defaultTimeLvl1, defaultTimeLvl2, defaultTimeLvl3 };
		float score = 0;
		for (int level = 1; level <= 3; level++)
		{
			float time = PlayerPrefs.GetFloat(playerPrefNameScoreStage.Replace("%1", (i + 1).ToString()) + level);
			if (time > 0)
			{
				score += defaultTimes[level - 1][i] - Mathf.Min(time, defaultTimes[level - 1][i]);
			}
		}
		return Mathf.RoundToInt(score).ToString();
	}
}
