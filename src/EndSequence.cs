/*
 * Runs the results screens shown when a race ends. The static LevelEndReached finds this component
 * under the current level's GUI, and after one end-of-frame wait the instance scores the race and
 * fills one of four screens. Level 4 is scored as a bonus run from time left and points collected,
 * with a medal from fixed thresholds. Other levels add each tractor's rank to static per-name
 * lists that persist across levels, turn those ranks into points, and show the player's place and
 * best time. After level 3 in career mode the summed points give a stage medal and lead, through
 * button handlers named by string, to the stage-finished and bonus-unlocked screens. Buttons that
 * load another level or return to the menu clear endSequenceRunning, which re-arms
 * LevelEndReached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EndSequence : MonoBehaviour 
{
	/// <summary>
	/// Set only by LevelEndReached from the scene object named main_traktor. Every scoring and
	/// label step reads its points, rank and sounds, so the sequence must be started through that
	/// method.
	/// </summary>
	private Driving mainTraktor;
	
	//screens
	public GameObject screenFinish;
	public GameObject screenStageFinished;
	public GameObject screenBonlevelFinished;
	public GameObject screenUnlockedBonus;

	//next level
	public ButtonController buttonMainmenuFinishscreen;
	public ButtonController buttonLevelNext;
	public ButtonController buttonReplay;

	// buttons / labels to deactivate at final
	public GameObject buttonBack;
	public GameObject buttonMainmenu;
	public GameObject buttonReset;
	public GameObject buttonRestart;
	public GameObject buttonSpeed;
	public GameObject buttonTurbo;
	public GameObject labelsRank;

	public UISprite spriteRank;
	
	//localized object to exchange
	public ButtonController buttonBonusReplay;
	
	public UILabel labelHead;
	public UILabel labelImprovement;
	public UILabel labelLevelendtext;
	public UILabel labelTextPrevioustime;
	public UILabel labelTextPrevioustimeData;
	public UILabel labelTextRank;
	public UILabel labelTextTime;
	public UILabel labelTextTimeData;
	public UILabel labelTopLevelNr;
	
	//from here stage finished screen
	public ButtonController buttonStageFinishedContinue;
	
	public UILabel labelStageFinishedEndtext;
	public UILabel labelStageFinishedHead;
	public UILabel labelStageFinishedToplvlnr;
	public UILabel labelTextPointsLevel1;
	public UILabel labelTextPointsLevel2;
	public UILabel labelTextPointsLevel3;
	public UILabel labelTextPointsSum;
	public UITexture textureStageMedal;
	
	//from here bonus level end
	public ButtonController buttonBonusContinue;
	
	public UILabel labelBonusEndtext;
	public UILabel labelBonusHead;
	public UILabel labelBonusPointsCollected;
	public UILabel labelBonusPointsSum;
	public UILabel labelBonusTime;
	public UILabel labelBonusTimePoints;
	public UILabel labelBonusTopLevelNr;
	public UITexture textureBonusMedal;
	public UILabel labelBonusPointsCollectedData;
	public UILabel labelBonusPointsSumData;
	public UILabel labelBonusTimeData;
	public UILabel labelBonusTimePointsData;



	/// <summary>
	/// Recomputed by CalculateBonuslevelPoints and read afterwards by PlayEndsequence to fill the
	/// time-points label.
	/// </summary>
	private int bonustimePoints; //extra points by lowering the time
	
	//from here unlock bonus level after career
	public ButtonController buttonUnlockedContinue;
	
	public UILabel labelUnlockedHead;
	public UILabel labelUnlockedText1;
	public UILabel labelUnlockedText2;
	public UILabel labelUnlockedText3;
	public UITexture textureUnlockedBonus;
	
	
	public SpeedAccelerator speedAccelerator;
	public GameObject fanfare;

	
	/// <summary>
	/// Copied into allTraktors when the sequence starts, so it must hold every tractor of the
	/// current race by then. A null array makes the List constructor throw.
	/// </summary>
	public static Driving[] drivingScripts;
	/// <summary>
	/// The bonus total is checked against these from the highest down, so a total of exactly 3000
	/// earns silver, not bronze.
	/// </summary>
	public readonly int bonusPointsBronze = 2000;
	public readonly int bonusPointsSilver = 3000;
	public readonly int bonusPointsGold = 4000;
	
	
	
	/// <summary>
	/// Overwritten from fixed per-stage arrays on every bonus calculation, so inspector values for
	/// these three lists do not reach the scoring.
	/// </summary>
	public List<int> maxBonusLevelTimeSec = new List<int>();
	public List<int> bonuslevelPointFactor = new List<int>();
	public List<int> maxBonustimePoints = new List<int>();
	
	public List<Driving> allTraktors = new List<Driving>();
	
	public readonly float endsequenceBackgroundPosition = -6.0f;
	
	
	
	/// <summary>
	/// Maps a finishing rank to stage points. It is filled anew at each start so repeated runs
	/// never hit a duplicate key in Add.
	/// </summary>
	Dictionary<int, int> pointsPerRank = new Dictionary<int, int>();
	public Shader defaultShader;
	
	/// <summary>
	/// Holds, per tractor name, the points earned in each level, in the same order as the rank
	/// lists in rankingByTraktorname. GetRankings rebuilds it in full.
	/// </summary>
	Dictionary<string, List<int>> pointsByRankAndPlayername = new Dictionary<string, List<int>>();
	
	/// <summary>
	/// Levels 1 to 3 form a stage, and finishing this level number triggers stage scoring and
	/// medals. Level 4 is handled as the bonus run.
	/// </summary>
	private int levelsToFinishStage = 3;
	
	/// <summary>
	/// Selects which scene path LevelEndReached searches: the test scene's stage name, or the
	/// stage_N(Clone) root in normal play.
	/// </summary>
	public static bool startedFromLevelScene = false;
	/// <summary>
	/// Checked and set by LevelEndReached, so a second end signal during the same results screen is
	/// ignored. The buttons that leave the screen clear it.
	/// </summary>
	public static bool endSequenceRunning = false;
	/// <summary>
	/// Static, so the rank lists survive from level to level of a stage. This class only appends to
	/// them, which lets level 3 read up to three entries for main_traktor.
	/// </summary>
	public static Dictionary<string, List<int>> rankingByTraktorname = new Dictionary<string, List<int>>();
	/// <summary>
	/// Rebuilt by GetRankings from rankingByTraktorname. GetTraktorSumRank places main_traktor by
	/// these totals.
	/// </summary>
	public static Dictionary<string, int> sumRankingByTraktorname = new Dictionary<string, int>();
	public static List<string> sortedTraktornamesByRanking = new List<string>();

	private void OnEnable()
	{
	}
	
	
	public void StartOnEndSequence()
	{
		// The work runs in a coroutine that first waits for the end of the current frame.
		StartCoroutine(OnEnableOnEndOfFrame());
	}
	
	IEnumerator OnEnableOnEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		
		// Clearing before the Adds matters, because Dictionary.Add throws on a duplicate key and
		// this component can run more than once. Rank 1 gives 10 points, 2 gives 8, 3 gives 5 and
		// 4 gives 3, while ranks 0 and 5 give 1. Any other rank scores 0 in GetRankings.
		pointsPerRank.Clear();
		pointsPerRank.Add(0, 1);
		pointsPerRank.Add(1, 10);
		pointsPerRank.Add(2, 8);
		pointsPerRank.Add(3, 5);
		pointsPerRank.Add(4, 3);
		pointsPerRank.Add(5, 1); 
		
		GameObject lm = GameObject.Find("level_manager");
		
		if(lm != null)
		{
		}
		
		// All four result screens start hidden, and each branch below switches on only the one it
		// needs.
		GOActivator.SetActiveRecursively(screenFinish, false);
		GOActivator.SetActiveRecursively(screenStageFinished, false);
		GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
		GOActivator.SetActiveRecursively(screenUnlockedBonus, false);
		
		allTraktors.Clear();
		allTraktors = new List<Driving>(drivingScripts);
		
		// On level 4 only the player's tractor stays visible. The others are deactivated but
		// remain in allTraktors.
		if(LevelManager.SelectedLevelNr == 4)
		{
			// remove other traktors than main_traktor
			foreach(Driving driving in allTraktors)
			{
				if(driving.gameObject.name != "main_traktor")
				{
					GOActivator.SetActiveRecursively(driving.gameObject, false);
				}
			}
		}
		
		//count points from rank
		PlayEndsequence();
	}
	
	
	public static void LevelEndReached()
	{
		Debug.Log("LEVEL END REACHED: stage_" + LevelManager.SelectedStageNr + "(Clone)/level_" + LevelManager.SelectedLevelNr + 
			"/gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center/end_sequence");
		// A call while a results screen is already open does nothing.
		if (!endSequenceRunning)
		{
			endSequenceRunning = true;
		
			GameObject levelNode;
		
			// Either path must exist in the scene; otherwise levelNode is null and the FindChild
			// call below throws.
			if (startedFromLevelScene)
			{
				levelNode = GameObject.Find(LevelManagerTestscene.StageName + "/level_" + LevelManager.SelectedLevelNr + 
						"/gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center");
				Debug.Log ("TEST END SEQ! stage_" + LevelManagerTestscene.StageName + "/level_" + LevelManager.SelectedLevelNr + 
						"/gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center");
			}
			else
			{
				levelNode = GameObject.Find("stage_" + LevelManager.SelectedStageNr + "(Clone)/level_" + LevelManager.SelectedLevelNr + 
					"/gui_root/camera/anchor/gui_panel/speed_accelerator_anchor/anchor_center");
				Debug.Log ("TEST END SEQ2!");
			}
			
			// The object is activated before StartOnEndSequence, since Unity does not start
			// coroutines on an inactive GameObject.
			EndSequence es = levelNode.transform.FindChild("end_sequence").GetComponent<EndSequence>();
			es.gameObject.SetActive(true);
			es.mainTraktor = GameObject.Find("main_traktor").GetComponent<Driving>();
			es.mainTraktor.IsEnemy = true;
			es.StartOnEndSequence();
		}
	}

	/// <summary>
	/// Returns the bonus-level total, which is points collected plus a time bonus, and stores it
	/// when it beats the stage record. The tables below are indexed by SelectedStageNr - 1, so
	/// stages 1 to 4 are valid and any other number throws.
	/// </summary>
	private int CalculateBonuslevelPoints()
	{
		int[] bonusLevelTimesPerStage = { 120, 120, 100, 80 };
		int[] bonusMaxPointsPerStage = { 3050, 2420, 1500, 2050 };
		int[] bonuslevelPointFactorPerStage = { 10, 10, 15, 20 };
		
		maxBonusLevelTimeSec = new List<int>(bonusLevelTimesPerStage);
		maxBonustimePoints = new List<int>(bonusMaxPointsPerStage);
		bonuslevelPointFactor = new List<int>(bonuslevelPointFactorPerStage);
		
		
		
		buttonBonusReplay.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_REPLAY));
		
		bonustimePoints = 0;
		
		// RoundTime in seconds becomes whole milliseconds, and timeRemaining is counted in tenths
		// of a second. Stage 1 allows 120 s, which is 1200 tenths. A 90.0 s run gives 90000 ms, or
		// 900 tenths, so 300 remain. At or over the limit, no time bonus is paid.
		int maxBonusTime = Mathf.RoundToInt(speedAccelerator.RoundTime * 1000);
		int timeRemaining = maxBonusLevelTimeSec[LevelManager.SelectedStageNr - 1] * 10 - maxBonusTime / 100;
		
		if (timeRemaining > 0)
		{
			// The time left is squared and integer-divided by 1000 before the stage factor is
			// applied: 300 tenths gives 90000 / 1000 = 90, and 90 times 10 = 900.
			bonustimePoints = (timeRemaining * timeRemaining) /1000 * bonuslevelPointFactor[LevelManager.SelectedStageNr - 1];
			
			Debug.Log ("bonustimePoints1: " + bonustimePoints + " " + timeRemaining + " " + mainTraktor.PointsCollected + " " + maxBonustimePoints.Count + " " + LevelManager.SelectedStageNr);
			// Scales the bonus by points collected over the stage maximum three times, with
			// integer division after each step from left to right. With the stage 1 maximum of
			// 3050 collected, 900 * 3050 = 2745000 and the divisions cancel. Fewer points shrink
			// the result sharply.
			bonustimePoints  =  (bonustimePoints * mainTraktor.PointsCollected) / maxBonustimePoints[LevelManager.SelectedStageNr - 1] * mainTraktor.PointsCollected / 
			maxBonustimePoints[LevelManager.SelectedStageNr - 1] * mainTraktor.PointsCollected;
			
			Debug.Log ("bonustimePoints2: " + bonustimePoints);
			

			
			
			Debug.Log ("bonustimePoints3: " + bonustimePoints);
				// In the example above this gives 2745000 / 2000 = 1372 time points.
				bonustimePoints = bonustimePoints / 2000;
			Debug.Log ("bonustimePoints4: " + bonustimePoints);
		}
		
		
		
		Debug.Log("maxBonusLevelTimeSec: " + maxBonusLevelTimeSec);
		Debug.Log("bonustimePoints: " + bonustimePoints);
		Debug.Log("timeUsed: " + maxBonusTime);
		Debug.Log("bonustime: " + timeRemaining);
		
		// The stored record uses the stage score key with BONUS appended, and a missing key reads
		// as 0. The new total is saved only when it is strictly higher.
		if (PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", LevelManager.SelectedStageNr.ToString()) + "BONUS") < mainTraktor.PointsCollected + bonustimePoints)
		{
			UserDataSynchronizer.Instance.SetPlayerScore(speedAccelerator.RoundTime, mainTraktor.PointsCollected + bonustimePoints);
		}
		
		return mainTraktor.PointsCollected + bonustimePoints;
	}

	/// <summary>
	/// Builds the results screen for the level just finished. Level 4 takes its own bonus branch
	/// and returns. Every other level counts ranks, sets the rank text, compares the time with the
	/// stored best, and on level 3 prepares the stage summary that OnButtonNext shows later.
	/// </summary>
	private void PlayEndsequence()
	{
		fanfare.SetActive(true);
		// The fanfare object is always activated, but its sound plays only when sounds are
		// enabled.
		if(SoundsManager.playSounds)
		{
			fanfare.audio.Play();
		}
		
		if (LevelManager.SelectedLevelNr == 4)
		{
			buttonBonusContinue.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_HOME));
	
			labelBonusEndtext.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_ENDTEXT);
			labelBonusHead.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_HEAD);
			labelBonusPointsCollected.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_POINTS_COLLECTED);
			labelBonusPointsSum.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_POINTS_SUM);
			labelBonusTime.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_TIME);
			labelBonusTimePoints.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_TIME_POINTS);
			labelBonusTopLevelNr.text = LocaCodes.Get(LocaCodes.BONUSLEVELEND_TOPLEVELNAME);
	
			GOActivator.SetActiveRecursively(screenBonlevelFinished, true);
	
			// Must run before the medal checks and data labels, which read its total and the
			// bonustimePoints it leaves behind.
			int sumBonusPoints = CalculateBonuslevelPoints();
			
			// Medal codes saved below are 1 for gold, 2 for silver, 3 for bronze and 0 for none. A
			// total of 3500 fails the 4000 check and passes 3000, giving silver and code 2.
			int medalType = 0;
			if (sumBonusPoints >= bonusPointsGold)
			{
				textureBonusMedal.gameObject.SetActive(true);
				// Each medal gets a new material from defaultShader. Its texture is loaded from
				// Resources with NR replaced by the stage number, as in stage_2/bonus_trophy_gold.
				// A missing file leaves the texture null.
				Material textureBonusMedalMat = new Material(defaultShader);
				textureBonusMedal.material = textureBonusMedalMat;
				textureBonusMedal.material.mainTexture = Resources.Load("stage_NR/bonus_trophy_gold".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				medalType = 1;
			}
			else if (sumBonusPoints >= bonusPointsSilver)
			{
				textureBonusMedal.gameObject.SetActive(true);
				Material textureBonusMedalMat = new Material(defaultShader);
				textureBonusMedal.material = textureBonusMedalMat;
				textureBonusMedal.material.mainTexture = Resources.Load("stage_NR/bonus_trophy_silver".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				medalType = 2;
			}
			else if (sumBonusPoints >= bonusPointsBronze)
			{
				textureBonusMedal.gameObject.SetActive(true);
				Material textureBonusMedalMat = new Material(defaultShader);
				textureBonusMedal.material = textureBonusMedalMat;
				textureBonusMedal.material.mainTexture = Resources.Load("stage_NR/bonus_trophy_bronze".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				medalType = 3;
			}
			else
			{
				textureBonusMedal.gameObject.SetActive(false);
				
			}
			
			UserDataSynchronizer.Instance.SaveBonusMedal(medalType);
			
			
			// The handler is given as a method name string, so renaming OnButtonBackToMainmenu is
			// not caught by the compiler.
			buttonBonusContinue.eventReceiver = gameObject;
			buttonBonusContinue.functionButtonUp = "OnButtonBackToMainmenu";
	
			labelBonusPointsCollectedData.text = "" + mainTraktor.PointsCollected;
			labelBonusPointsSumData.text = "" + sumBonusPoints;
			labelBonusTimeData.text = speedAccelerator.labelTime.text;
			labelBonusTimePointsData.text = "" + bonustimePoints;
			
			
			// Time is sent in hundredths of a second, rounded, so 75.437 s becomes 7544.
			GuiManager.Instance.googleAnalytics.logEvent("twm13", "twm13", "level_end", 
			                                             "stage_" + LevelManager.SelectedStageNr + "_lvl_" + LevelManager.SelectedLevelNr, "time", 
			                                             Mathf.RoundToInt(speedAccelerator.RoundTime * 100));
			
			GuiManager.Instance.googleAnalytics.logEvent("twm13", "twm13", "level_end", 
			                                             "stage_" + LevelManager.SelectedStageNr + "_lvl_" + LevelManager.SelectedLevelNr, "score", 
			                                             sumBonusPoints);
	
			return;
		}
		
		// Order matters: CountPoints appends this level's ranks before GetRankings turns all
		// stored ranks into points.
		CountPoints();
		GetRankings();
		
		
		
		//set rank
		switch(mainTraktor.GetMainTraktorRank())
		{
			// A rank above 5 or below 1 falls to the default case, which blanks the head and text.
			case 1:
				labelHead.text = LocaCodes.Get(LocaCodes.LEVELEND_HEAD_1ST);
				labelLevelendtext.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_1ST);
				spriteRank.spriteName = "levelfinished_gold";
				break;
			case 2:
				labelHead.text = LocaCodes.Get(LocaCodes.LEVELEND_HEAD_2ND);
				labelLevelendtext.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_2ND);
				spriteRank.spriteName = "levelfinished_silver";
				break;
			case 3:
				labelHead.text = LocaCodes.Get(LocaCodes.LEVELEND_HEAD_3RD);
				labelLevelendtext.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_3RD);
				spriteRank.spriteName = "levelfinished_bronze";
				break;
			case 4:
				labelHead.text = LocaCodes.Get(LocaCodes.LEVELEND_HEAD_4TH);
				labelLevelendtext.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_4TH);
				spriteRank.spriteName = "levelfinished_none";
				break;
			case 5:
				labelHead.text = LocaCodes.Get(LocaCodes.LEVELEND_HEAD_5TH);
				labelLevelendtext.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_5TH);
				spriteRank.spriteName = "levelfinished_none";
				break;
			default:
				labelHead.text = "";
				labelLevelendtext.text = "";
				spriteRank.spriteName = "levelfinished_none";
				break;
		}
		
		labelImprovement.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_IMPROVEMENT);
		labelTextPrevioustime.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_PREVIOUSTIME);
		
		labelTextRank.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_RANK) + " " + mainTraktor.GetMainTraktorRank();
		
		labelTextTime.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_TIME);
		labelTopLevelNr.text = LocaCodes.Get(LocaCodes.LEVELEND_TOP_LEVELNR).Replace("%1", "" + LevelManager.SelectedLevelNr);

		labelTextTimeData.text = speedAccelerator.labelTime.text;
		
		// A stored best time of 0, which PlayerPrefs also returns for a missing key, means there
		// was no earlier run. The current time is then saved and the previous-time and improvement
		// labels are blanked.
		if (PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", LevelManager.SelectedStageNr.ToString()) + LevelManager.SelectedLevelNr) == 0)
		{
			labelTextPrevioustime.text = "";
			labelTextPrevioustimeData.text = "";
			UserDataSynchronizer.Instance.SetPlayerScore(speedAccelerator.RoundTime, 0);
			
			labelImprovement.text = "";
		}
		else
		{
			float oldBestTime = PlayerPrefs.GetFloat(UserDataSynchronizer.playerPrefNameScoreStage.Replace("%1", LevelManager.SelectedStageNr.ToString()) + LevelManager.SelectedLevelNr);
			Debug.Log ("PREVIOUS BEST TIME: " + oldBestTime + " " + speedAccelerator.RoundTime);
			// Only a strictly faster time is saved; an equal time takes the else branch.
			if (oldBestTime > speedAccelerator.RoundTime)
			{
				UserDataSynchronizer.Instance.SetPlayerScore(speedAccelerator.RoundTime, 0);
				labelImprovement.text = LocaCodes.Get(LocaCodes.LEVELEND_TEXT_IMPROVEMENT);
	
				// Formats the time as mm:ss:hh with hundredths, each part padded to two digits.
				// For example, 75.437 s gives 1 minute, 15 seconds and round(43.7) = 44, shown as
				// 01:15:44.
				int minutes = (int)(speedAccelerator.RoundTime / 60);
				int seconds = (int)(speedAccelerator.RoundTime % 60);
				int milliseconds = (int)Mathf.Round((speedAccelerator.RoundTime - Mathf.Floor(speedAccelerator.RoundTime)) * 100);
	
				labelTextPrevioustimeData.text = "" +
					(minutes > 9 ? "" + minutes : "0" + minutes) + ":" +
						(seconds > 9 ? "" + seconds : "0" + seconds) + ":" +
						(milliseconds > 9 ? "" + milliseconds : "0" + milliseconds);
			}
			else
			{
				int minutes = (int)(oldBestTime / 60);
				int seconds = (int)(oldBestTime % 60);
				int milliseconds = (int)Mathf.Round((oldBestTime - Mathf.Floor(oldBestTime)) * 100);
	
				labelTextPrevioustimeData.text = "" +
					(minutes > 9 ? "" + minutes : "0" + minutes) + ":" +
						(seconds > 9 ? "" + seconds : "0" + seconds) + ":" +
						(milliseconds > 9 ? "" + milliseconds : "0" + milliseconds);
	
				labelImprovement.text = "";
			}
		}

		
		buttonLevelNext.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_CONTINUE));
		buttonMainmenuFinishscreen.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_GOTO_MAINMENU));
		buttonReplay.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_REPLAY));
		
		buttonBonusReplay.SetButtonLabelText(LocaCodes.Get(LocaCodes.BUTTON_REPLAY));
		
		
		GOActivator.SetActiveRecursively(buttonBack, false);
		GOActivator.SetActiveRecursively(buttonMainmenu, false);
		GOActivator.SetActiveRecursively(buttonReset, false);
		GOActivator.SetActiveRecursively(buttonRestart, false);
		GOActivator.SetActiveRecursively(buttonSpeed, false);
		GOActivator.SetActiveRecursively(buttonTurbo, false);
		GOActivator.SetActiveRecursively(labelsRank, false);
		
		GOActivator.SetActiveRecursively(screenFinish, true);
		Debug.Log("SECTION TYPE: " + SectionMainmenu.GetSelectedRacingType);
		// Only career mode on level 3 fills the stage summary. That screen stays hidden until
		// OnButtonNext switches it on.
		if (LevelManager.SelectedLevelNr == levelsToFinishStage && SectionMainmenu.GetSelectedRacingType == SectionMainmenu.MainmenuButtons.Career)
		{
			labelStageFinishedHead.text = LocaCodes.Get(LocaCodes.STAGE_FINISHED_TOP).Replace("%1",LocaCodes.Get("stagename_" + LevelManager.SelectedStageNr));
			labelStageFinishedToplvlnr.text = "";

			Debug.Log("TEST RANKING BY TRAKTORNAME count: " + rankingByTraktorname.Count);
			foreach(string p in rankingByTraktorname.Keys)
			{
				Debug.Log("TRAKTORNAME: " + p);
			}
			
			// Each per-level line appears only if main_traktor has that many recorded ranks, so
			// with two recorded levels the third line is blank. The indexer throws if main_traktor
			// was never counted.
			if( rankingByTraktorname["main_traktor"].Count > 0)
			{
				labelTextPointsLevel1.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LEVELCOUNT).Replace("%1", "1").Replace("%2", "" + pointsByRankAndPlayername["main_traktor"][0]);
			}
			else
			{
				labelTextPointsLevel1.text = "";
			}
			
			if( rankingByTraktorname["main_traktor"].Count > 1)
			{
				labelTextPointsLevel2.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LEVELCOUNT).Replace("%1", "2").Replace("%2", "" + pointsByRankAndPlayername["main_traktor"][1]);
			}
			else
			{
				labelTextPointsLevel2.text = "";
			}
			
			if( rankingByTraktorname["main_traktor"].Count > 2)
			{
				labelTextPointsLevel3.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LEVELCOUNT).Replace("%1", "3").Replace("%2", "" + pointsByRankAndPlayername["main_traktor"][2]);
			}
			else
			{
				labelTextPointsLevel3.text = "";
			}
			
			labelTextPointsSum.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_TOTALCOUNT).Replace("%1", "" + sumRankingByTraktorname["main_traktor"]);
			
			Material textureStageMedalMat = new Material(defaultShader);
			textureStageMedal.material = textureStageMedalMat;

			// The stage medal comes from the summed points. Places 1 to 3 among all tractors set
			// the text and texture and save the medal code; any lower place shows the lost text
			// and no texture.
			int traktorSumRank = GetTraktorSumRank();

			if (traktorSumRank == 1)
			{
				labelStageFinishedEndtext.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_WON_GOLD);
				textureStageMedal.material.mainTexture = Resources.Load("stage_NR/trophy_gold".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				UserDataSynchronizer.Instance.SavePlayerMedal(traktorSumRank);
			}
			else if (traktorSumRank == 2)
			{
				labelStageFinishedEndtext.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_WON_SILVER);
				textureStageMedal.material.mainTexture = Resources.Load("stage_NR/trophy_silver".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				UserDataSynchronizer.Instance.SavePlayerMedal(traktorSumRank);
			}
			else if (traktorSumRank == 3)
			{
				labelStageFinishedEndtext.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_WON_BRONZE);
				textureStageMedal.material.mainTexture = Resources.Load("stage_NR/trophy_bronze".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
				UserDataSynchronizer.Instance.SavePlayerMedal(traktorSumRank);
			}
			else
			{
				labelStageFinishedEndtext.text = LocaCodes.Get(LocaCodes.STAGEEND_TEXT_LOST);
				textureStageMedal.material.mainTexture = null;
			}
			
		}
		else if (LevelManager.SelectedLevelNr == 4)
		{
		}
		
		// In career mode the replay button is hidden. After level 3 the finish screen's main-menu
		// button is hidden too, leaving Next as the way on.
		if (SectionMainmenu.GetSelectedRacingType == SectionMainmenu.MainmenuButtons.Career)
		{
			GOActivator.SetActiveRecursively(buttonReplay.gameObject, false);
			if (LevelManager.SelectedLevelNr == levelsToFinishStage)
			{
				GOActivator.SetActiveRecursively(buttonMainmenuFinishscreen.gameObject, false);
			}
		}
		else if (LevelManager.SelectedLevelNr == 4)
		{
			GOActivator.SetActiveRecursively(buttonLevelNext.gameObject, false);
		}
		
		// After level 3 outside career mode, the Next button is swapped for the main-menu button
		// unless a gold (1) or silver (2) medal is already stored for the stage.
		if(LevelManager.SelectedLevelNr == levelsToFinishStage)
		{
			if(PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", LevelManager.SelectedStageNr.ToString())) != 1)
			{
				if(PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", LevelManager.SelectedStageNr.ToString())) != 2
				   && SectionMainmenu.GetSelectedRacingType != SectionMainmenu.MainmenuButtons.Career)
				{
					GOActivator.SetActiveRecursively(buttonLevelNext.gameObject, false);
					GOActivator.SetActiveRecursively(buttonMainmenu.gameObject, true);
				}
			}
        }
		
		GuiManager.Instance.googleAnalytics.logEvent("twm13", "twm13", "level_end", 
		                                             "stage_" + LevelManager.SelectedStageNr + "_lvl_" + LevelManager.SelectedLevelNr, "time", 
		                                             Mathf.RoundToInt(speedAccelerator.RoundTime * 100));
	}

	/// <summary>
	/// Appends each tractor's rank for the current level to its list, creating the list the first
	/// time a name appears. Names are GameObject names, so two tractors with the same name share
	/// one list.
	/// </summary>
	private void CountPoints()
	{
		foreach(Driving driving in allTraktors)
		{
			if (!rankingByTraktorname.ContainsKey(driving.gameObject.name))
			{
				rankingByTraktorname.Add(driving.gameObject.name, new List<int>());
			}
			
			rankingByTraktorname[driving.gameObject.name].Add(driving.GetTraktorRank());
		}
	}
	
	/// <summary>
	/// Rebuilds the point totals from every stored rank. Ranks [1, 3, 2] give points [10, 5, 8] and
	/// a sum of 23. An unknown rank adds 0 to the per-level list but nothing to the sum, so the
	/// list keeps one entry per level.
	/// </summary>
	private void GetRankings()
	{
		sumRankingByTraktorname.Clear();
		pointsByRankAndPlayername.Clear();
		foreach(string name in rankingByTraktorname.Keys)
		{
			pointsByRankAndPlayername.Add(name, new List<int>());
			int sumPointsByTraktorname = 0;
			foreach(int rank in rankingByTraktorname[name])
			{
				Debug.Log("RANK: " + rank + " " + name);
				if (pointsPerRank.ContainsKey(rank))
				{
					sumPointsByTraktorname += pointsPerRank[rank];
					pointsByRankAndPlayername[name].Add(pointsPerRank[rank]);
					Debug.Log("OK WAS INSIDE " + pointsPerRank[rank] + " " + rank);
				}
				else
				{
					pointsByRankAndPlayername[name].Add(0);
				}

				Debug.Log("RANK2: " + rank + " " + name + " " + pointsByRankAndPlayername[name][pointsByRankAndPlayername[name].Count - 1] + " " + pointsPerRank.Count + " SUM: " + sumPointsByTraktorname);
				
				// For the player, SetAllTraktorRanks is called once per recorded level, in level
				// order.
				if (name == "main_traktor")
				{
					mainTraktor.SetAllTraktorRanks(rank);
				}
			}
			sumRankingByTraktorname.Add(name, sumPointsByTraktorname);
			
		}
		
		// sort Dictionary
		SortedDictionary<string, int> newDict = null;
		
		if (sumRankingByTraktorname != null)
		{
			// Copies the totals through a SortedDictionary keyed by tractor name into a new
			// Dictionary; the totals themselves are unchanged.
			newDict = new SortedDictionary<string, int>(sumRankingByTraktorname);
			sumRankingByTraktorname = new Dictionary<string, int>(newDict);
		}
		
		
		List<KeyValuePair<string, int>> myList = new List<KeyValuePair<string, int>>(sumRankingByTraktorname);
			myList.Sort(
			delegate(KeyValuePair<string, int> pair1,
					 KeyValuePair<string, int> pair2)
			{
			return pair1.Value.CompareTo(pair2.Value);
			}
		);
		
		//this list contains the names sorted by points
	}
	
	/// <summary>
	/// Handles the Next button. FastRace and Training go straight to the next level number. Career
	/// mode does the same before level 3, and after level 3 switches to the stage-finished screen
	/// instead of loading a level.
	/// </summary>
	public void OnButtonNext()
	{
		if (SectionMainmenu.GetSelectedRacingType == SectionMainmenu.MainmenuButtons.FastRace || SectionMainmenu.GetSelectedRacingType == SectionMainmenu.MainmenuButtons.Training)
		{
			GOActivator.SetActiveRecursively(screenFinish, false);
			GOActivator.SetActiveRecursively(screenStageFinished, false);
			GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
			GOActivator.SetActiveRecursively(screenUnlockedBonus, false);
			
			// These three flags are reset together before each level change in this class.
			// Clearing endSequenceRunning re-arms LevelEndReached for the next race.
			ButtonController.buttonAction = false;
			StartSequence.sequenceRunning = true;
			endSequenceRunning = false;
			LevelManager.Instance.ActivateLevel(LevelManager.SelectedStageNr, LevelManager.SelectedLevelNr + 1, false, false);
		}
		else
		{
			
			if (LevelManager.SelectedLevelNr < levelsToFinishStage)
			{
				GOActivator.SetActiveRecursively(screenFinish, false);
				GOActivator.SetActiveRecursively(screenStageFinished, false);
				GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
				GOActivator.SetActiveRecursively(screenUnlockedBonus, false);
				
				
				ButtonController.buttonAction = false;
				StartSequence.sequenceRunning = true;
				endSequenceRunning = false;
				LevelManager.Instance.ActivateLevel(LevelManager.SelectedStageNr, LevelManager.SelectedLevelNr + 1, false, false);
			}
			else
			{
				int traktorSumRank = GetTraktorSumRank();
				
				GOActivator.SetActiveRecursively(screenFinish, false);
				GOActivator.SetActiveRecursively(screenStageFinished, true);
				GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
				GOActivator.SetActiveRecursively(screenUnlockedBonus, false);
				
				buttonStageFinishedContinue.eventReceiver = gameObject;

				buttonStageFinishedContinue.transform.FindChild("label_20").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.BUTTON_CONTINUE);
				
				int medalAlreadyReached = PlayerPrefs.GetInt(UserDataSynchronizer.playerPrefNameMedalReached.Replace("%1", LevelManager.SelectedStageNr.ToString()));
				
				// The bonus-unlocked screen follows for a stage place of 1 or 2, or when a gold or
				// silver medal is already stored. Otherwise Continue returns to the main menu.
				if (traktorSumRank == 1 || traktorSumRank == 2 || medalAlreadyReached == 1 || medalAlreadyReached == 2)
				{
					buttonStageFinishedContinue.functionButtonUp = "OnButtonShowBonuslevelUnlocked";
				}
				else
				{
					buttonStageFinishedContinue.functionButtonUp = "OnButtonBackToMainmenu";
				}
				
				 
				// A medal is stored only for places 1 to 3, and only when it beats the stored one
				// or none is stored; a lower code is better. With bronze (3) stored, place 2 saves
				// 2. With gold (1) stored, place 2 saves nothing.
				if (traktorSumRank <= 3)
				{
					if (traktorSumRank < medalAlreadyReached || medalAlreadyReached == 0)
					{
						UserDataSynchronizer.Instance.SavePlayerMedal(traktorSumRank);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the player's 1-based place by stage points. Totals are sorted high to low, and the
	/// first position equal to main_traktor's total is returned, so ties share the better place.
	/// Totals 28, 23, 23 and 10 with the player on 23 give place 2. Reading main_traktor's total
	/// throws if that key is absent.
	/// </summary>
	private int GetTraktorSumRank()
	{
		List<int> keyList = new List<int>();
		foreach(string name in sumRankingByTraktorname.Keys)
		{
			Debug.Log("sumRankingByTraktorname: " + sumRankingByTraktorname[name] + " " + name);
			keyList.Add(sumRankingByTraktorname[name]);
		}
		
		keyList.Sort();
		keyList.Reverse();
		
		int counter = 0;
		foreach(int i in keyList)
		{
			counter++;
			if (i == sumRankingByTraktorname["main_traktor"])
			{
				return counter;
			}
		}
		return sumRankingByTraktorname.Count;
	}
	
	/// <summary>
	/// Invoked by its name string from the stage-finished Continue button. The texts use
	/// stage-specific loca keys such as bonuslevel_unlocked_text_1_stage_2.
	/// </summary>
	private void OnButtonShowBonuslevelUnlocked()
	{
		GOActivator.SetActiveRecursively(screenFinish, false);
		GOActivator.SetActiveRecursively(screenStageFinished, false);
		GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
		GOActivator.SetActiveRecursively(screenUnlockedBonus, true);
		
		buttonUnlockedContinue.eventReceiver = gameObject;
		buttonUnlockedContinue.functionButtonUp = "OnButtonStartBonusLevelAfterCareer";

		buttonUnlockedContinue.transform.FindChild("label_20").GetComponent<UILabel>().text = LocaCodes.Get(LocaCodes.BUTTON_CONTINUE);
		
		labelUnlockedHead.text = LocaCodes.Get(LocaCodes.BONUSLEVEL_UNLOCKED_HEAD);
		labelUnlockedText1.text = LocaCodes.Get("bonuslevel_unlocked_text_1_stage_" + LevelManager.SelectedStageNr);
		labelUnlockedText2.text = LocaCodes.Get("bonuslevel_unlocked_text_2_stage_" + LevelManager.SelectedStageNr);
		labelUnlockedText3.text = LocaCodes.Get("bonuslevel_unlocked_text_3_stage_" + LevelManager.SelectedStageNr);
		
		Material textureUnlockedBonusMat = new Material(defaultShader);
		textureUnlockedBonus.material = textureUnlockedBonusMat;
		textureUnlockedBonus.material.mainTexture = Resources.Load("stage_NR/button_bonus_over".Replace("NR", "" + LevelManager.SelectedStageNr)) as Texture;
	}
	
	/// <summary>
	/// Adds one to the level number, so after level 3 this loads level 4, which PlayEndsequence
	/// scores as the bonus run.
	/// </summary>
	private void OnButtonStartBonusLevelAfterCareer()
	{
		GOActivator.SetActiveRecursively(screenFinish, false);
		GOActivator.SetActiveRecursively(screenStageFinished, false);
		GOActivator.SetActiveRecursively(screenBonlevelFinished, false);
		GOActivator.SetActiveRecursively(screenUnlockedBonus, false);
		
		ButtonController.buttonAction = false;
		StartSequence.sequenceRunning = true;
		endSequenceRunning = false;
		LevelManager.Instance.ActivateLevel(LevelManager.SelectedStageNr, LevelManager.SelectedLevelNr + 1, false, false);
	}
	
	private void OnButtonBackToMainmenu()
	{
		StartCoroutine(BackToMainMenuCoroutine());
	}
	
	/// <summary>
	/// The loading screen is switched on first, and yield return 0 lets one frame pass with it
	/// active before any other work.
	/// </summary>
	private IEnumerator BackToMainMenuCoroutine()
	{
		speedAccelerator.ActivateLoadingScreen();
		
		yield return 0;
		
		// Shares the restart debounce with Driving. A press within restartPressTimeOffset seconds
		// of the last one hides the loading screen and does nothing else.
		if (Driving.lastTimeRestartPressed + Driving.restartPressTimeOffset > Time.time)
		{
			speedAccelerator.DeactivateLoadingScreen();
			yield break;
		}
		Driving.lastTimeRestartPressed = Time.time;
		
		
		// The loop volumes are zeroed at once and also tweened to 0 with pitch 1 over 0.01 s
		// before the level is torn down.
		mainTraktor.soundDrivingLoop.volume = 0.0f;
		mainTraktor.soundNitroLoop.volume = 0.0f;
		
		iTween.AudioTo(mainTraktor.soundDrivingLoop.gameObject, 0.0f, 1, 0.01f);
		iTween.AudioTo(mainTraktor.soundNitroLoop.gameObject, 0.0f, 1, 0.01f);
		
		ButtonController.buttonAction = false;
		StartSequence.sequenceRunning = true;
		endSequenceRunning = false;
		GuiManager.loadFromPreloader = false;
		LevelManager.Instance.DeactivateCurrentRunningLevel();
	}
	
	/// <summary>
	/// Invoked through its name string, this leaves restarting to the player's Driving component.
	/// Unlike the other exits, it does not clear endSequenceRunning here.
	/// </summary>
	private void OnButtonRepeatLevel()
	{
		mainTraktor.RestartGame();
	}
}
