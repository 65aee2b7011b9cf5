/*
 * Integration tests that drive the options menu of a freshly built main menu against a user
 * server: logging in, registering, auto-login from stored credentials, the hall of fame, saving
 * results and medals, and the reseller logo. Each test builds UI through GameTest helpers, sets
 * input fields, fires button handlers with SendMessage and advances EngineHost frames so server
 * replies arrive before asserting. Users are created directly on the server with random names, so
 * tests do not depend on accounts made elsewhere. Results are read back from the error screen
 * label, PlayerPrefs, the static playerIsLoggedIn flag and server queries.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class UserDataTests : GameTest
{
    static string NewUser(string password = "secret")
    {
        // Eight hex digits of a new Guid make a name unlikely to exist already, so registration is
        // expected to answer exactly "ok".
        string user = "player" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Assert.Equal("ok", ServerGet("_register_user.php?user=" + user + "&password=" + password + "&email=a@b.example"));
        return user;
    }

    SectionOptions OpenOptions(GameObject mainMenu)
    {
        // One frame runs first so the menu is set up before the options section is opened.
        EngineHost.Frame();
        Menu(mainMenu).StartOptions(false);
        return Options(mainMenu);
    }

    string Login(SectionOptions options, string user, string password)
    {
        options.usersInputLoginUsername.text = user;
        options.usersInputLoginPassword.text = password;
        // The error screen is hidden first so an error left by an earlier call is not read as this
        // call's result.
        options.errorScreen.SetActive(false);
        options.SendMessage("OnButtonLogin");
        // Two frames give the login request time to finish; the result is null on success or the
        // text of the first UILabel under the error screen.
        EngineHost.Frames(2);
        return options.errorScreen.activeSelf ? options.errorScreen.GetComponentInChildren<UILabel>().text : null;
    }

    [Fact]
    public void GoodCredentialsLogThePlayerIn()
    {
        string user = NewUser();
        SectionOptions options = OpenOptions(MainMenu("language=en"));
        Assert.Null(Login(options, user, "secret"));
        Assert.True(SectionOptions.playerIsLoggedIn);
        Assert.Equal(user, PlayerPrefs.GetString("CurrentUsername"));
        Assert.Equal("secret", PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNamePassword));
        Assert.Equal(LocaCodes.Get(LocaCodes.LOGIN_TEXT_SUCCESS).Replace("%1", user), options.usersLabelLoginText1.text);
    }

    [Fact]
    public void AFailedLoginShowsWhy()
    {
        string user = NewUser();
        SectionOptions options = OpenOptions(MainMenu("language=en"));
        // Prefixing "nobody" yields a name that was never registered, so the server reports an
        // unknown user rather than a wrong password.
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_USER_NOT_FOUND), Login(options, "nobody" + user, "secret"));
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_WRONG_PASSWORD), Login(options, user, "wrong"));
        // Routing requests through a local proxy makes the next login fail at the network level,
        // which must show the generic unknown error.
        System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:9");
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_UNKNOWN), Login(options, user, "secret"));
        Assert.False(SectionOptions.playerIsLoggedIn);
    }

    [Fact]
    public void StoredCredentialsLogInAgainAtStartAndNoneSendNothing()
    {
        UseServer();
        // Only requests logged after this count are inspected, so traffic from earlier setup is
        // ignored.
        int before = UserServer.requests.Count;
        MainMenu("language=en");
        EngineHost.Frames(3);
        Assert.DoesNotContain(UserServer.requests.Skip(before), path => path.Contains("_login_user"));
        Assert.False(SectionOptions.playerIsLoggedIn);

        string user = NewUser();
        // The engine is reset and the server re-attached so the second main menu starts fresh,
        // this time with stored username and password.
        EngineHost.Reset();
        UseServer();
        PlayerPrefs.SetString(UserDataSynchronizer.playerPrefNameUsername, user);
        PlayerPrefs.SetString(UserDataSynchronizer.playerPrefNamePassword, "secret");
        MainMenu("language=en");
        EngineHost.Frames(3);
        Assert.True(SectionOptions.playerIsLoggedIn);
    }

    [Fact]
    public void RegistrationChecksTheFormThenRegistersAndLogsIn()
    {
        UseServer();
        SectionOptions options = OpenOptions(MainMenu("language=en"));
        string user = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Func<string, string, string, string, string> send = (name, password1, password2, email) =>
        {
            options.inputUsername.text = name;
            options.inputPassword1.text = password1;
            options.inputPassword2.text = password2;
            options.inputEmail.text = email;
            options.SendMessage("OnButtonSendRegistration");
            EngineHost.Frames(2);
            return options.errorScreen.activeSelf ? options.errorScreen.GetComponentInChildren<UILabel>().text : null;
        };
        // The four invalid forms below must be rejected locally: the request count taken here must
        // not change.
        int before = UserServer.requests.Count;
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_USERNAME), send("", "pw", "pw", "a@b.example"));
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_PASSWORD), send(user, "", "", "a@b.example"));
        // An address containing a space counts as a missing email.
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_REGISTER_NO_EMAIL), send(user, "pw", "pw", "a b@example"));
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_REGISTER_PASSWORD_WRONG), send(user, "pw", "pw2", "a@b.example"));
        Assert.Equal(before, UserServer.requests.Count);

        Assert.Null(send(user, "pw", "pw", "a@b.example"));
        Assert.True(SectionOptions.playerIsLoggedIn);
        Assert.Equal(user, PlayerPrefs.GetString(UserDataSynchronizer.playerPrefNameUsername));
        // Sending the same name again, now taken, must return the already-exists error from the
        // server.
        Assert.Equal(LocaCodes.Get(LocaCodes.ERROR_USER_ALREADY_EXISTS), send(user, "pw", "pw", "a@b.example"));
    }

    [Fact]
    public void TheHallOfFameListsTheServersRankingOrAsksForALogin()
    {
        SectionOptions options = OpenOptions(MainMenu("language=en"));
        // Before any login the hall of fame button shows the login-first screen instead of the
        // ranking.
        options.SendMessage("OnButtonHalloffame");
        Assert.True(options.screenLoginfirst.activeSelf);
        Assert.False(options.halloffameMenu.activeSelf);

        string[] users = { NewUser(), NewUser(), NewUser() };
        for (int i = 0; i < 3; i++)
        {
            // Scores are 900000, 901000 and 902000 for users 0, 1 and 2, so the ranking reads
            // users 2, 1, 0 and user 1 is second with 901000.
            ServerGet("_setscore_user.php?user=" + users[i] + "&password=secret&stage=4&level=4&time=99&points=" + (900000 + i * 1000));
        }
        Assert.Null(Login(options, users[1], "secret"));
        options.SendMessage("OnButtonHalloffame");
        EngineHost.Frames(2);
        // Ranking rows are cloned labels under the options transform; only the first three are
        // compared.
        string[] names = Enumerable.Range(0, options.transform.childCount).Select(i => options.transform.GetChild(i)).Where(t => t.name.StartsWith("labelHalloffameUsername(Clone)"))
            .Select(t => t.GetComponent<UILabel>().text).Take(3).ToArray();
        Assert.Equal(new[] { users[2], users[1], users[0] }, names);
        Assert.Equal("2", options.labelOwnHalloffameRank.text);
        Assert.Equal("901000", options.labelOwnHalloffamePoints.text);
        Assert.Equal(users[1], options.labelOwnHalloffameUsername.text);
    }

    [Fact]
    public void ResultsAreSavedKeepingTheBetterMedalAndSentWhenLoggedIn()
    {
        string user = NewUser();
        PlayerPrefs.SetString(UserDataSynchronizer.playerPrefNameUsername, user);
        PlayerPrefs.SetString(UserDataSynchronizer.playerPrefNamePassword, "secret");
        SectionOptions.playerIsLoggedIn = true;
        SetLevel(2, 1);
        UserDataSynchronizer.Instance.SetPlayerScore(150f, 0);
        SetLevel(2, 3);
        UserDataSynchronizer.Instance.SetPlayerScore(200f, 0);
        // Level 1 keeps 150 because level 3's score is stored under its own key.
        Assert.Equal(150f, PlayerPrefs.GetFloat("score_stage_2_level_1"));
        Assert.Equal("10", UserDataSynchronizer.Instance.CalculateStageScores(1));

        UserDataSynchronizer.Instance.SavePlayerMedal(1);
        UserDataSynchronizer.Instance.SavePlayerMedal(3);
        // After medals 1 then 3 the stored value stays 1, so the lower number is kept.
        Assert.Equal(1, PlayerPrefs.GetInt("medal_reached_stage_2"));
        UserDataSynchronizer.Instance.SaveBonusMedal(3);
        UserDataSynchronizer.Instance.SaveBonusMedal(2);
        UserDataSynchronizer.Instance.SaveBonusMedal(0);
        // After bonus medals 3, 2 and 0 the stored value is 2: the lower one replaces 3, but 0
        // does not replace 2.
        Assert.Equal(2, PlayerPrefs.GetInt("medal_bonus_stage_2"));

        // Level 4 is the bonus level, whose points go to the BONUS key rather than a numbered one.
        SetLevel(2, 4);
        UserDataSynchronizer.Instance.SetPlayerScore(70f, 2500);
        Assert.Equal(2500, PlayerPrefs.GetInt("score_stage_2_level_BONUS"));
        EngineHost.Frames(2);
        // Substring(7) drops "&rank=1", so only "&points=2500" must end the server's answer, and
        // the sent score is checked regardless of rank.
        Assert.EndsWith("&rank=1&points=2500".Substring(7), ServerGet("_gethighscore_user.php?user=" + user + "&password=secret"));
    }

    [Fact]
    public void AKnownResellersLogoShowsAndAnUnknownOneHides()
    {
        UseServer();
        GameObject mainMenu = MainMenu("language=en&reseller=landwirt");
        EngineHost.Frames(2);
        Assert.True(Menu(mainMenu).logoReseller.gameObject.activeSelf);
        Assert.Equal("landwirt", Menu(mainMenu).logoReseller.mainTexture.name);

        EngineHost.Reset();
        UseServer();
        mainMenu = MainMenu("language=en&reseller=nobody");
        EngineHost.Frames(2);
        // An unrecognised reseller name leaves the logo object inactive.
        Assert.False(Menu(mainMenu).logoReseller.gameObject.activeSelf);
    }
}
