/*
 * Tracks each traktor's last waypoint and lap, turns them into race ranks, shows each enemy's rank
 * on its floating label and ends the level when the main traktor finishes its laps. Init waits for
 * the end of the frame and clears all state. It then registers every child of the enemies object
 * and the main traktor with rank int.MaxValue, waypoint -1 and lap 1, reads the waypoint numbers
 * and fills the rank labels. WaypointTrack triggers call TraktorPassedWaypoint, which accepts
 * waypoints only in order and advances the lap at the end waypoint. Update recomputes ranks every
 * 0.2 seconds and pushes them to the Driving scripts and the labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RankManager : MonoBehaviour
{
    /// <summary>
    /// Used as lap counts: normal levels run 2 laps, and level number 4 runs 1.
    /// </summary>
    private readonly int tracksPerLevelNormal = 2;
    private readonly int tracksPerLevelBonus = 1;

    /// <summary>
    /// rankNames gets entries only for ranks 0 to 499.
    /// </summary>
    private const int maxPlayersInOneTrack = 500;
    /// <summary>
    /// Label depth is rank plus this value, so rank 1 is at depth 101 and rank 5 at depth 105.
    /// </summary>
    private const int rankLayersStartingNr = 100;

    public Dictionary<int, string> rankNames = new Dictionary<int, string>();

    Dictionary<Transform, UILabel> labelEnemyInfopads = new Dictionary<Transform, UILabel>();
    Dictionary<Transform, Transform> transformEnemyInfopads = new Dictionary<Transform, Transform>();
    
    Driving mainTraktorDrivingManager;
    Transform mainTraktor;

    Dictionary<Transform, int> currentTraktorRank = new Dictionary<Transform, int>();
    /// <summary>
    /// Starts at -1, so waypoint 0 is the first one a traktor can pass.
    /// </summary>
    Dictionary<Transform, int> lastPassedWaypoint = new Dictionary<Transform, int>();
    Dictionary<Transform, int> currentTraktorLap = new Dictionary<Transform, int>();
    Dictionary<Transform, Driving> traktorDrivingScripts = new Dictionary<Transform, Driving>();
    Dictionary<int, Transform> waypoints = new Dictionary<int, Transform>();
    Dictionary<Transform, int> levelEndRank = new Dictionary<Transform, int>();

    public static int trackLaps;
    private readonly float tweenRankDuration = 0.3f;
    private readonly float fadeOutDisplayDistance = 15f;

    private float timeSteps = 0.2f;
    private float lastTimeStamp = 0;
    TweenColor tweenRankIn;

    /// <summary>
    /// Rebuilt on each CalculateRanks call; it maps a checkpoint score to the traktors that share
    /// it.
    /// </summary>
    Dictionary<int, List<Transform>> traktorsSortedByWaypoints = new Dictionary<int, List<Transform>>();

    public void Init()
    {
        StartCoroutine(StartIntroSequence());
    }

    IEnumerator StartIntroSequence()
    {
        //wait for some reasons... 
        yield return new WaitForEndOfFrame();
        
        trackLaps = tracksPerLevelNormal;
        rankNames.Clear();
        labelEnemyInfopads.Clear();
        mainTraktorDrivingManager = null;
        mainTraktor = null;
        transformEnemyInfopads.Clear();
        currentTraktorRank.Clear();
        lastPassedWaypoint.Clear();
        currentTraktorLap.Clear();
        traktorDrivingScripts.Clear();
        waypoints.Clear();
        levelEndRank.Clear();

        // Level number 4 uses the bonus lap count, and Update skips ranking there.
        if (LevelManager.SelectedLevelNr == 4)
        {
            trackLaps = tracksPerLevelBonus;
        }

        ResetRankingSystem();

        rankNames.Add(0, "None");
        rankNames.Add(1, "1");
        rankNames.Add(2, "2");
        rankNames.Add(3, "3");

        for (int i = 4; i < maxPlayersInOneTrack; i++)
            rankNames.Add(i, i + "");
    }

    void Update()
    {
        if (LevelManager.SelectedLevelNr != 4)
        {
            // Example: if the last stamp is 10.0, ranks are recomputed on the first frame after
            // Time.time passes 10.2.
            if (Time.time - timeSteps > lastTimeStamp)
            {
                lastTimeStamp = Time.time;
                CalculateRanks();

                foreach (Transform tT in transformEnemyInfopads.Keys)
                {
                    // Each enemy's infopad turns to face the main traktor.
                    transformEnemyInfopads[tT].LookAt(mainTraktorDrivingManager.transform);
                }
            }
        }
    }

    public void TraktorPassedWaypoint(Transform traktor, GameObject waypoint)
    {
        string waypointName = waypoint.name;

        // The number after the first underscore is the waypoint index, so "waypoint_3_end" gives
        // 3; a name without that part makes the parse throw.
        int parsedIntWaypoint = int.Parse(waypointName.Split('_')[1]);

        Debug.Log("parsedIntWaypoint " + parsedIntWaypoint + "    waypointName " + waypointName);
        
        // Only the next waypoint in order, or waypoint 0 at any time, counts; a skipped or
        // repeated waypoint leaves the lap and last waypoint unchanged.
        if (((parsedIntWaypoint - 1) == lastPassedWaypoint[traktor]) || parsedIntWaypoint == 0)
        {
            if (waypointName.Contains("end"))
            {
                CrossedFinishMark(traktor);
            }

            if(!traktorDrivingScripts.ContainsKey(traktor))
            {
                // Driving scripts are cached on a traktor's first accepted waypoint, and
                // CalculateRanks reports ranks only to traktors cached here.
                traktorDrivingScripts.Add(traktor, traktor.GetComponent<Driving>());
            }

            traktorDrivingScripts[traktor].SetLastWaypointPosition(waypoint.transform.position, waypoint.transform.eulerAngles, currentTraktorLap[traktor]);

            lastPassedWaypoint[traktor] = int.Parse(waypointName.Split('_')[1]);
        }

        if (traktor.gameObject.name == "main_traktor")
        {
            string nextWaypointName = string.Empty;

            // The main traktor's next target wraps to waypoint_0 after the last child index, and
            // the index before that leads to the end-suffixed waypoint; with 10 children, 8 leads
            // to waypoint_9_end and 9 leads to waypoint_0.
            if (lastPassedWaypoint[traktor] == ((waypoint.transform.parent.childCount - 1)))
                nextWaypointName = "waypoint_0";
            else if (lastPassedWaypoint[traktor] == ((waypoint.transform.parent.childCount - 2)))
                nextWaypointName = "waypoint_" + (lastPassedWaypoint[traktor] + 1) + "_end";
            else
                nextWaypointName = "waypoint_" + (lastPassedWaypoint[traktor] + 1);

            if (traktorDrivingScripts.ContainsKey(traktor))
            {
                traktorDrivingScripts[traktor].SetNextWaypointOfMainTraktor(waypoint.transform.parent.FindChild(nextWaypointName));
            }
        }
    }

    void CalculateRanks()
    {
        traktorsSortedByWaypoints.Clear();

        foreach (Transform t in lastPassedWaypoint.Keys)
        {
            //set checkpoint high to lap before to keep order right
            int checkpoint;
            
            // With 10 waypoints, waypoint 8 in lap 1 scores 8 and waypoint 0 in lap 2 scores 10.
            // Passing the last waypoint has already raised the lap, so the else branch gives
            // (2-1)*10-1 = 9, which sits just below lap 2's waypoint 0.
            if (lastPassedWaypoint[t] < waypoints.Count - 1)
            {
                checkpoint = lastPassedWaypoint[t] + (currentTraktorLap[t] - 1) * waypoints.Count;
            }
            else
            {
                checkpoint = (currentTraktorLap[t]- 1) * waypoints.Count - 1;
            }

            if (!traktorsSortedByWaypoints.ContainsKey(checkpoint))
            {
                traktorsSortedByWaypoints.Add(checkpoint, new List<Transform>());
            }

            traktorsSortedByWaypoints[checkpoint].Add(t);
        }

        // The copy is built in ascending key order and walked in reverse, so the highest score
        // gets rank 1.
        SortedDictionary<int, List<Transform>> sortedDict = new SortedDictionary<int, List<Transform>>(traktorsSortedByWaypoints);

        traktorsSortedByWaypoints = new Dictionary<int, List<Transform>>(sortedDict);

        int rank = 1;

        foreach (int waypointNr in traktorsSortedByWaypoints.Keys.Reverse())
        {
            // A traktor that is alone at its score takes the next rank directly.
            if (traktorsSortedByWaypoints[waypointNr].Count == 1)
            {
                currentTraktorRank[traktorsSortedByWaypoints[waypointNr][0]] = rank;

                // Ranks are reported only once the main traktor has a rank entry; the main rank
                // read here may still be from the previous pass if the main traktor is ranked
                // later in this loop.
                if (mainTraktor != null && traktorDrivingScripts.ContainsKey(traktorsSortedByWaypoints[waypointNr][0]) && currentTraktorRank.ContainsKey(mainTraktor))
                {
                    traktorDrivingScripts[traktorsSortedByWaypoints[waypointNr][0]].SetAllTraktorRanks(rank);
                    traktorDrivingScripts[traktorsSortedByWaypoints[waypointNr][0]].SetMainTraktorRank(currentTraktorRank[mainTraktor]);
                }

                rank++;
            }
            else
            {
                Dictionary<float, Transform> specRankForWaypoint = new Dictionary<float, Transform>();

                foreach (Transform t in traktorsSortedByWaypoints[waypointNr])
                {
                    // Tied traktors are ordered by distance to the waypoint after their score,
                    // mapped back to an index within the lap: with 10 waypoints, score 14 in lap 2
                    // gives waypoint 5, and score 9 in lap 2 gives 10, which wraps to 0.
                    int nextNr = waypointNr + 1 - ((currentTraktorLap[t] - 1) * waypoints.Count);

                    if (nextNr >= waypoints.Count)
                    {
                        nextNr = 0;
                    }

                    // Distance is the key, so the closest traktor ranks first; two exactly equal
                    // distances make Add throw.
                    specRankForWaypoint.Add(Vector3.Distance(t.position, waypoints[nextNr].position), t);

                    SortedDictionary<float, Transform> sortedDict2 = null;

                    if (specRankForWaypoint != null)
                    {
                        sortedDict2 = new SortedDictionary<float, Transform>(specRankForWaypoint);
                        specRankForWaypoint = new Dictionary<float, Transform>(sortedDict2);
                    }
                }

                foreach (float nr in specRankForWaypoint.Keys)
                {
                    currentTraktorRank[specRankForWaypoint[nr]] = rank;

                    if (mainTraktor != null && traktorDrivingScripts.ContainsKey(specRankForWaypoint[nr]) && currentTraktorRank.ContainsKey(mainTraktor))
                    {
                        traktorDrivingScripts[specRankForWaypoint[nr]].SetAllTraktorRanks(rank);
                        traktorDrivingScripts[specRankForWaypoint[nr]].SetMainTraktorRank(currentTraktorRank[mainTraktor]);
                    }

                    rank++;
                }
            }
        }

        DisplayRanks();
    }

    void DisplayRanks()
    {
        foreach (Transform t in labelEnemyInfopads.Keys)
        {
            labelEnemyInfopads[t].depth = currentTraktorRank[t] + rankLayersStartingNr;
            labelEnemyInfopads[t].text = rankNames[currentTraktorRank[t]];

            Color colTransparent = new Color(1, 1, 1, 0);
			Color colSolid = new Color(1, 1, 1, 1);
			
			// A label fades out when its enemy is behind the main traktor or within 15 units of
			// it, and fades in when the enemy is ahead and farther than 15 units away; an enemy
			// ahead at exactly 15 units triggers neither fade.
			if(currentTraktorRank[mainTraktor] < currentTraktorRank[t] || Vector3.Distance(t.position, mainTraktor.position) < fadeOutDisplayDistance)
			{
				if(labelEnemyInfopads[t].color != colTransparent)
				{
				TweenColor.Begin(labelEnemyInfopads[t].gameObject, tweenRankDuration, colTransparent);
				}
			}
			
			if(currentTraktorRank[mainTraktor] > currentTraktorRank[t] && Vector3.Distance(t.position, mainTraktor.position) > fadeOutDisplayDistance)
			{
				if(labelEnemyInfopads[t].color != colSolid)
				{
				TweenColor.Begin(labelEnemyInfopads[t].gameObject, tweenRankDuration, colSolid);
				}
			}
        }
    }

    void CrossedFinishMark(Transform traktor)
    {
        // Example with trackLaps 2: the lap goes from 1 to 2 on the first end crossing and to 3 on
        // the second, which ends the level.
        currentTraktorLap[traktor]++;

        if (currentTraktorLap[traktor] > trackLaps)
        {
            LevelEndReached(traktor);
        }
    }

    void LevelEndReached(Transform traktor)
    {
        // Only the main traktor finishing ends or restarts the level; enemies just keep counting
        // laps.
        if (traktor.gameObject.name.Contains("main_traktor"))
        {
            if (Driving.playDemoMode)
            {
                mainTraktorDrivingManager.RestartGame();
            }
            else
            {
                EndSequence.LevelEndReached();
            }
        }
    }

    void ResetRankingSystem()
    {
        mainTraktorDrivingManager = GameObject.Find("main_traktor").GetComponent<Driving>();
        mainTraktor = mainTraktorDrivingManager.transform;

        labelEnemyInfopads.Clear();
        transformEnemyInfopads.Clear();
        currentTraktorRank.Clear();
        lastPassedWaypoint.Clear();
        currentTraktorLap.Clear();
        levelEndRank.Clear();
        waypoints.Clear();

        List<Transform> enemies = new List<Transform>();

        GameObject enemyHolderGo = GameObject.Find("enemies");

        if (enemyHolderGo != null)
        {
            // Every child of the enemies object is registered, active or not, keyed by the enemy
            // transform that owns the infopad.
            for (int i = 0; i < enemyHolderGo.transform.GetChildCount(); i++)
            {
                enemies.Add(enemyHolderGo.transform.GetChild(i));

                Transform infopad = enemies[enemies.Count - 1].FindChild("infopad");

                if (infopad.name != null)
                {
                    labelEnemyInfopads.Add(infopad.parent, infopad.FindChild("sprite").GetComponent<UILabel>());
                    transformEnemyInfopads.Add(infopad.parent, infopad);
                    currentTraktorRank.Add(infopad.parent, int.MaxValue);
                    lastPassedWaypoint.Add(infopad.parent, -1);
                    currentTraktorLap.Add(infopad.parent, 1);
                }
            }
        }

        Transform mainTraktorTransform = GameObject.Find("main_traktor").transform;

        if (mainTraktorTransform != null)
        {
            // The main traktor's own infopad is hidden, and it gets no rank label.
            GOActivator.SetActiveRecursively(mainTraktorTransform.FindChild("infopad").gameObject, false);

            currentTraktorRank.Add(mainTraktorTransform, int.MaxValue);
            lastPassedWaypoint.Add(mainTraktorTransform, -1);
            currentTraktorLap.Add(mainTraktorTransform, 1);
        }

        Transform waypointsHolder = transform.FindChild("waypoints_track");

        for (int i = 0; i < waypointsHolder.GetChildCount(); i++)
        {
            // Each waypoint is keyed by the number after the first underscore of its name, and
            // CalculateRanks looks them up by index from 0 to Count-1.
            waypoints.Add(int.Parse(waypointsHolder.GetChild(i).gameObject.name.Split('_')[1]), waypointsHolder.GetChild(i));
        }
    }

    public int getLastCheckpointForTraktor(Transform traktor)
    {
        // Throws for a traktor that ResetRankingSystem did not register.
        return lastPassedWaypoint[traktor];
    }
}
