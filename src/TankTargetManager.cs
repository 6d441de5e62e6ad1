/*
 * Counts destroyed targets against waypoint groups: Start sizes each group's count from its
 * AutoWayPoint children, and DestroyableHouse reports each kill through the static Instance set in
 * Awake. Filling a group moves to the next one and may advance coop AI; the final kill finishes
 * the level and completes objective 0.
 */
using UnityEngine;

public class TankTargetManager : MonoBehaviour {

    static TankTargetManager instance;
    public DestroyableHouse[] destroyableHouses;
    public GameObject[] wayPointGroups;
    public int[] targetWaveCounts;
    public int totalTargets;
    public int destroyedargets;

    int groupIndex;
    int waveIndex;

    public static TankTargetManager Instance
    {
        get
        {
            return instance;
        }
    }

    public void IncrementTargetsDestroyed()
    {
        ++waveIndex;
        ++destroyedargets;
        // With groups of 2 and 3 waypoints, the 2nd kill moves groupIndex to 1 and resets
        // waveIndex, and the 5th equals totalTargets.
        if (waveIndex == targetWaveCounts[groupIndex])
        {
            ++groupIndex;
            waveIndex = 0;

            if (GameController.Instance.currentWaveIndex == groupIndex)
            {
                IncrementCoopWayPointGroup();
            }
        }
        if (destroyedargets == totalTargets)
        {
            GameState.GetInstance.shouldFinishLevel = true;
            ObjectivesManager.Instance.ObjectiveCompleted(0);
        }
    }

    public void IncrementCoopWayPointGroup()
    {
        CoopAI[] coopAI = FindObjectsOfType<CoopAI>();
        // With no CoopAI left the mission fails after 1 second, and the loop below then has
        // nothing to move.
        if (coopAI.Length == 0)
        {
            GUIManagerInGame.Instance.FailMissionWithWait(1.0f);
        }
       

        if (GameController.Instance.currentWaveIndex == groupIndex)
        {
            foreach (CoopAI c in coopAI)
            {
                if (c.groupIndex < groupIndex)
                {
                    c.MoveToNextGroup();
                }
            }
        }
    }




    private void Awake()
    {
        instance = this;
    }


    void Start()
    {
        targetWaveCounts = new int[wayPointGroups.Length];
        for (int i =0; i<targetWaveCounts.Length;i++)
        {
            targetWaveCounts[i] = wayPointGroups[i].GetComponentsInChildren<AutoWayPoint>().Length;
            totalTargets += targetWaveCounts[i];

        }

    }

	

    // Update is called once per frame
    void Update()
    {

    }
}
