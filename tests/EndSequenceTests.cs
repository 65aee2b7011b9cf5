/*
 * Tests the level-end screen by building a menu and a race scene, faking a finish and reading back
 * labels, sprites, saved PlayerPrefs and analytics hits. InTestScene builds the scene and returns
 * its EndSequence. Finish then sets the ranks and round time, clears both running flags, calls
 * LevelEndReached and runs one frame. The static rankingByTraktorname keeps one entry per Finish,
 * so a test's later asserts depend on the Finish calls before them. The last test loads levels
 * through the preloader instead and drives the end buttons.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EndSequenceTests : LevelTest
{
    /// <summary>
    /// Kept so the button test can check whether the menu is shown again.
    /// </summary>
    GameObject mainMenu;

    /// <summary>
    /// Builds an English main menu and the race scene for the given stage, level and rival count,
    /// and returns the EndSequence found below speed_accelerator_anchor.
    /// </summary>
    EndSequence InTestScene(int stageNr, int levelNr, int rivals = 2)
    {
        mainMenu = MainMenu("language=en");
        TestScene(stageNr, levelNr, rivals);
        // Runs a few frames so the scene's scripts have started before end_sequence is looked up.
        EngineHost.Frames(4);
        return GameObject.Find("speed_accelerator_anchor").transform.FindChild("anchor_center/end_sequence").GetComponent<EndSequence>();
    }

    /// <summary>
    /// Rivals are numbered from 1, matching the enemy_1, enemy_2 object names.
    /// </summary>
    static Driving Rival(int nr) { return GameObject.Find("enemies/enemy_" + nr).GetComponent<Driving>(); }

    /// <summary>
    /// The player finishes on rank, the rivals on the ranks given, in time seconds. It passed a
    /// checkpoint: nothing moves it here, and the AI that drives it on would take it for stuck.
    /// </summary>
    static void Finish(EndSequence end, float time, int rank, params int[] rivals)
    {
        Player().SetLastWaypointPosition(new Vector3(0, 20, 100), Vector3.zero, 2);
        Player().SetAllTraktorRanks(rank);
        Player().SetMainTraktorRank(rank);
        // The rival ranks are applied in order: rivals[0] goes to enemy_1, rivals[1] to enemy_2
        // and so on.
        for (int i = 0; i < rivals.Length; i++) Rival(i + 1).SetAllTraktorRanks(rivals[i]);
        end.speedAccelerator.RoundTime = time;
        end.speedAccelerator.labelTime.text = "time " + time;
        // Both flags are cleared so each call starts a new end sequence, since the tests call
        // Finish several times on the same EndSequence.
        StartSequence.sequenceRunning = false;
        EndSequence.endSequenceRunning = false;
        EndSequence.LevelEndReached();
        EngineHost.Frame();
    }

    [Fact]
    public void ALevelFinishedCountsTheRankAndKeepsTheBestTime()
    {
        EndSequence end = InTestScene(1, 2);
        // The player comes second. The time of 80 seconds is reported to analytics in hundredths,
        // as time=8000, and it is saved because no best time exists yet, so the previous-time
        // label is empty.
        Finish(end, 80f, 2, 1, 3);
        Assert.True(end.gameObject.activeSelf);
        Assert.True(Player().IsEnemy);
        Assert.Equal(new List<int> { 2 }, EndSequence.rankingByTraktorname["main_traktor"]);
        Assert.Equal(new List<int> { 1 }, EndSequence.rankingByTraktorname["enemy_1"]);
        Assert.Equal(LocaCodes.Get(LocaCodes.LEVELEND_HEAD_2ND), end.labelHead.text);
        Assert.Equal("levelfinished_silver", end.spriteRank.spriteName);
        Assert.Equal("time 80", end.labelTextTimeData.text);
        Assert.Equal("", end.labelTextPrevioustimeData.text);
        Assert.Equal(80f, PlayerPrefs.GetFloat("score_stage_1_level_2"));
        Assert.False(end.buttonSpeed.activeSelf);
        Assert.False(end.labelsRank.activeSelf);
        Assert.True(end.screenFinish.activeSelf);
        Assert.Contains("event twm13 twm13 level_end stage_1_lvl_2 time=8000", GuiManager.Instance.googleAnalytics.hits);

        // 75.25 s beats 80 s, so it becomes the stored best. It is shown as
        // minutes:seconds:hundredths, 01:15:25, together with the improvement text.
        Finish(end, 75.25f, 1, 2, 3);
        Assert.Equal(75.25f, PlayerPrefs.GetFloat("score_stage_1_level_2"));
        Assert.Equal("01:15:25", end.labelTextPrevioustimeData.text);
        Assert.Equal(LocaCodes.Get(LocaCodes.LEVELEND_TEXT_IMPROVEMENT), end.labelImprovement.text);
        Assert.Equal("levelfinished_gold", end.spriteRank.spriteName);

        // A slower 90 s at rank 6 keeps the best at 75.25 and clears the improvement text. Rank 6
        // gets no headline and the "none" sprite. The ranking list now holds all three finishes,
        // 2, 1, 6.
        Finish(end, 90f, 6, 1, 2);
        Assert.Equal(75.25f, PlayerPrefs.GetFloat("score_stage_1_level_2"));
        Assert.Equal("01:15:25", end.labelTextPrevioustimeData.text);
        Assert.Equal("", end.labelImprovement.text);
        Assert.Equal("", end.labelHead.text);
        Assert.Equal("levelfinished_none", end.spriteRank.spriteName);
        Assert.Equal(new List<int> { 2, 1, 6 }, EndSequence.rankingByTraktorname["main_traktor"]);
    }

    [Fact]
    public void AStageFinishedAwardsTheMedalOfThePlayersPlaceInTheSummedPoints()
    {
        DataWith("stage_2/trophy_gold", "stage_2/button_bonus_over");
        EndSequence end = InTestScene(2, 3, 3);
        // Seeds the ranks of the two earlier levels, so this finish, with the player first and
        // three rivals, completes the stage. The expected level and total point texts follow from
        // these three ranks per tractor.
        EndSequence.rankingByTraktorname["main_traktor"] = new List<int> { 1, 2 };
        EndSequence.rankingByTraktorname["enemy_1"] = new List<int> { 2, 1 };
        EndSequence.rankingByTraktorname["enemy_2"] = new List<int> { 3, 3 };
        Finish(end, 70f, 1, 3, 2, 4);
        Assert.Equal(LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LEVELCOUNT).Replace("%1", "2").Replace("%2", "8"), end.labelTextPointsLevel2.text);
        Assert.Equal(LocaCodes.Get(LocaCodes.STAGEEND_TEXT_TOTALCOUNT).Replace("%1", "28"), end.labelTextPointsSum.text);
        Assert.Equal(LocaCodes.Get(LocaCodes.STAGEEND_TEXT_WON_GOLD), end.labelStageFinishedEndtext.text);
        Assert.Equal("trophy_gold", end.textureStageMedal.material.mainTexture.name);
        Assert.Equal(1, PlayerPrefs.GetInt("medal_reached_stage_2"));
        Assert.False(end.buttonReplay.gameObject.activeSelf);

        // Next leads from the level result to the stage result. Because a gold medal was won, its
        // continue button shows the unlocked bonus level.
        end.OnButtonNext();
        Assert.True(end.screenStageFinished.activeSelf);
        Assert.Equal("OnButtonShowBonuslevelUnlocked", end.buttonStageFinishedContinue.functionButtonUp);
        EngineHost.Click(end.buttonStageFinishedContinue.gameObject);
        Assert.True(end.screenUnlockedBonus.activeSelf);
        Assert.Equal("button_bonus_over", end.textureUnlockedBonus.material.mainTexture.name);
        Assert.Equal("OnButtonStartBonusLevelAfterCareer", end.buttonUnlockedContinue.functionButtonUp);

        // Ranks 6, 6 and 6 with cleared PlayerPrefs give the lost text, no medal texture, a
        // continue button back to the main menu, and no saved medal.
        EndSequence.rankingByTraktorname["main_traktor"] = new List<int> { 6, 6 };
        PlayerPrefs.DeleteAll();
        Finish(end, 70f, 6, 1, 2, 3);
        Assert.Equal(LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LOST), end.labelStageFinishedEndtext.text);
        Assert.Null(end.textureStageMedal.material.mainTexture);
        end.OnButtonNext();
        Assert.Equal("OnButtonBackToMainmenu", end.buttonStageFinishedContinue.functionButtonUp);
        Assert.Equal(0, PlayerPrefs.GetInt("medal_reached_stage_2"));
    }

    [Fact]
    public void ABonusLevelFinishedScoresPointsAndTimeBonus()
    {
        DataWith("stage_1/bonus_trophy_gold");
        EndSequence end = InTestScene(1, 4);
        Driving rival = Rival(1);
        Player().PointsCollected = 2400;
        // No rival takes part in a bonus level, so enemy_1 ends up inactive. 60 s earns 2673 time
        // points, which added to 2400 collected makes 5073. That sum is saved, wins the gold medal
        // and is reported as score=5073.
        Finish(end, 60f, 1);
        Assert.False(rival.gameObject.activeSelf);
        Assert.True(end.screenBonlevelFinished.activeSelf);
        Assert.Equal("2400", end.labelBonusPointsCollectedData.text);
        Assert.Equal("2673", end.labelBonusTimePointsData.text);
        Assert.Equal("5073", end.labelBonusPointsSumData.text);
        Assert.Equal("bonus_trophy_gold", end.textureBonusMedal.material.mainTexture.name);
        Assert.Equal(1, PlayerPrefs.GetInt("medal_bonus_stage_1"));
        Assert.Equal(5073, PlayerPrefs.GetInt("score_stage_1_level_BONUS"));
        Assert.Contains("event twm13 twm13 level_end stage_1_lvl_4 score=5073", GuiManager.Instance.googleAnalytics.hits);
        Assert.Equal("OnButtonBackToMainmenu", end.buttonBonusContinue.functionButtonUp);

        Player().PointsCollected = 1900;
        // After 119 s only the 1900 collected points count and no medal is shown. Because 1900 is
        // below the stored 5073, the saved score and the medal stay as they were.
        Finish(end, 119f, 1);
        Assert.Equal("1900", end.labelBonusPointsSumData.text);
        Assert.False(end.textureBonusMedal.gameObject.activeSelf);
        Assert.Equal(5073, PlayerPrefs.GetInt("score_stage_1_level_BONUS"));
        Assert.Equal(1, PlayerPrefs.GetInt("medal_bonus_stage_1"));
    }

    [Fact]
    public void TheEndButtonsStartTheNextLevelReplayOrGoBackToTheMenu()
    {
        mainMenu = MainMenu("language=en");
        LevelManagerFor(mainMenu);
        RegisterStages();
        // A fast race started through the preloader, so the level objects sit in the loaded stage
        // at level_1, level_2 and so on.
        SectionMainmenu.GetSelectedRacingType = SectionMainmenu.MainmenuButtons.FastRace;
        GuiManager.Instance.StartLevelPreloader(1, 1);
        Assert.True(EngineHost.RunUntil(() => Loaded(1) != null && !mainMenu.activeSelf));
        EndSequence end = Loaded(1).transform.FindChild("level_1/" + Anchor + "/anchor_center/end_sequence").GetComponent<EndSequence>();
        Finish(end, 50f, 1, 2, 3);
        // Next clears endSequenceRunning and switches to level_2 of the same loaded stage.
        end.OnButtonNext();
        Assert.False(EndSequence.endSequenceRunning);
        Assert.True(EngineHost.RunUntil(() => Loaded(1) != null && Loaded(1).transform.FindChild("level_2").gameObject.activeInHierarchy));
        Assert.Equal(2, LevelManager.SelectedLevelNr);

        end = Loaded(1).transform.FindChild("level_2/" + Anchor + "/anchor_center/end_sequence").GetComponent<EndSequence>();
        // Lets the new level run for a while before the next finish.
        EngineHost.Seconds(5.2f);
        Finish(end, 50f, 1, 2, 3);
        // Replay restarts the start sequence on the same level number.
        end.SendMessage("OnButtonRepeatLevel");
        EngineHost.Frame();
        Assert.True(StartSequence.sequenceRunning);
        Assert.True(EngineHost.RunUntil(() => !mainMenu.activeSelf));
        Assert.Equal(2, LevelManager.SelectedLevelNr);
        AssertTheRaceStartsAgain();

        GameObject stage = Loaded(1);
        Finish(end, 50f, 1, 2, 3);
        // A back-to-menu press right after a restart is refused: the menu and the loading screen
        // stay hidden.
        Driving.lastTimeRestartPressed = Time.time;
        end.SendMessage("OnButtonBackToMainmenu");
        EngineHost.Seconds(0.6f);
        Assert.False(mainMenu.transform.FindChild("gui_manager").gameObject.activeSelf);
        Assert.False(end.speedAccelerator.transform.FindChild("anchor_bottom_right/loading_screen").gameObject.activeSelf);

        // Moved 5.1 s into the past, the same press goes through. The menu's gui_manager is shown
        // again and the stage object is switched off.
        Driving.lastTimeRestartPressed = Time.time - 5.1f;
        end.SendMessage("OnButtonBackToMainmenu");
        EngineHost.Seconds(0.6f);
        Assert.True(mainMenu.transform.FindChild("gui_manager").gameObject.activeSelf);
        Assert.False(stage.activeSelf);
    }
}
