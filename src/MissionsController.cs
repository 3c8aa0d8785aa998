/*
 * Holds the configured mission sets and rank tables, and tracks progress against the set whose
 * index is saved in SaveLoadData. Gameplay code reports events through AddProgress, which credits
 * the first mission of a matching type and shows a notification on the update that reaches its
 * goal. On death, CheckCompleatedMissionSet tests every goal. If all are met,
 * HideContainerToUpdate waits until the game is in neither Play nor Pause, pays the set's coins,
 * runs MissionContainer's reward slide, and then copies the saved set index back into missionID.
 * missionID is the displayed index and can trail the saved one until that copy.
 */
using UnityEngine;
using System.Collections;

public class MissionsController : MonoBehaviour
{
    /// <summary>
    /// Kinds of events a mission can count; the per-round kinds listed in StartGameHandler restart
    /// at every game start.
    /// </summary>
    public enum MissionType
    {
        Distance,
        AvoidCrash,
        PickCoins,
        AvoidBigAirplane,
        PickPowerups,
        BuyUpgrade,
        SpendCoins,
        UseShield,
        UseShieldInRound,
        AvoidCrashInRound,
        ScoreInRound,
        PickMagnets,
        BuyBalloons,
        BeatHighscore,
        BuyLocations,
        BuyMagnetUpgrade,
        PickCoinsWithMagnet,
        BlowupIn5Second,
        PickFuel,
        DistanceWithoutCoins,
        PickCoinsX2,
        BumpBigAirplane,
        PickPowerupsInRound,
        PickCoinsInRound,
        BuyShieldUpgrade,
        PickFuelInRound,
        AvoidBigAirplaneInRound,
        BuyPowerUpgrade,
        BuyFuelUpgrade 
    };

    public Sprite starOff;
    public Sprite starOn;

    /// <summary>
    /// Number of sets per step of rank image or rank name; must be above zero, since both rank
    /// lookups divide by it.
    /// </summary>
    public int changeRankImageEachMissionSet;
    public int changeRankNameEachMissionSet;

    public MissionCompleatedView missionCompleated;

    public MissionContainer missionContainer;
    public float waitForUpdateNewNission;

    public MissionSet[] missionSets;
    public string[] rankName;
    public RankMedal[] rankImage;

    /// <summary>
    /// The set index the UI shows, refreshed from the save on Awake, on cloud load, at game start
    /// and after a reward.
    /// </summary>
    public int missionID;
    
    public static MissionsController instance;

    void Awake()
    {
        // The first instance becomes the shared one; a later instance still runs but cannot be
        // reached through instance.
        if (instance == null)
        {
            instance = this;
        }
        UpdateMissionID();
    }

    void OnEnable()
    {
        Sync.LoadFromCloudDoneEvent += UpdateMissionID;

        GameController.StartGameEvent += StartGameHandler;
        GameController.DeathEvent += DeathHandler;
        GameController.PauseEvent += PauseHandler;
    }
    void OnDisable()
    {
        Sync.LoadFromCloudDoneEvent -= UpdateMissionID;

        GameController.StartGameEvent -= StartGameHandler;
        GameController.DeathEvent -= DeathHandler;
        GameController.PauseEvent -= PauseHandler;
    }

    public void UpdateMissionID()
    {
        missionID = SaveLoadData.instance.data.missionID;
    }
    public void StartGameHandler()
    {
        if (CheckCompleatedAllSets())
        {
            return;
        }
        UpdateMissionID();

        missionContainer.gameObject.SetActive(true);

        // Progress slots are indexed by each mission's position in its set.
        MissionSet curSet = MissionsController.instance.missionSets[SaveLoadData.instance.data.missionID];

        for (int i = 0; i < curSet.mission.Length; ++i)
        {
            int prog = SaveLoadData.instance.data.missionProgress[i];
            int goal = missionSets[SaveLoadData.instance.data.missionID].mission[i].goal;

            // Only unfinished per-round missions restart from zero; finished ones keep their
            // progress, so their star stays on.
            if (prog < goal)
            {
                switch (curSet.mission[i].missionType)
                {
                    case MissionType.BlowupIn5Second:
                    case MissionType.DistanceWithoutCoins:
                    case MissionType.PickPowerupsInRound:
                    case MissionType.PickCoinsInRound:
                    case MissionType.PickFuelInRound:
                    case MissionType.UseShieldInRound:
                    case MissionType.AvoidCrashInRound:
                    case MissionType.ScoreInRound:
                        {
                            SaveLoadData.instance.data.missionProgress[i] = 0;
                            break;
                        }
                }
            }
        }
    }
    public void PauseHandler()
    {
        missionContainer.gameObject.SetActive(true);
    }

    public void AddProgress(MissionType type, int value)
    {
        if (CheckCompleatedAllSets())
        {
            return;
        }
        MissionSet curSet = MissionsController.instance.missionSets[SaveLoadData.instance.data.missionID];      
        // Matching stops at the first mission of this type, so if a set holds two of the same
        // type, only the first advances.
        for (int i = 0; i < curSet.mission.Length; ++i)
        {
            if (curSet.mission[i].missionType == type)
            {
                SaveLoadData.instance.data.missionProgress[i] += value;

                Mission curMission = missionSets[SaveLoadData.instance.data.missionID].mission[i];

                // Only the addition that reaches or passes the goal shows the notification, not
                // later additions.
                if (SaveLoadData.instance.data.missionProgress[i] >= curMission.goal && SaveLoadData.instance.data.missionProgress[i] - value < curMission.goal)
                {
                    missionCompleated.gameObject.SetActive(true);
                    missionCompleated.AddNotification(curMission);
                }
                break;
            }
        }
    }
    /// <summary>
    /// -1 selects the displayed set; any other value indexes missionSets directly.
    /// </summary>
    public MissionSet GetMissionSet(int mID = -1)
    {
        if (mID == -1)
        {
            return missionSets[missionID];
        }
        else
        {
            return missionSets[mID];
        }
    }
    public void DeathHandler()
    {
        CheckCompleatedMissionSet();
        missionContainer.gameObject.SetActive(true);
    }

    bool CheckPeriodToUpdate()
    {
        if (GameController.instance.currentGamePeriod == GameController.GamePeriod.Play || GameController.instance.currentGamePeriod == GameController.GamePeriod.Pause) 
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public IEnumerator HideContainerToUpdate()
    {
        // Checked every frame, which holds the reward back while a round is running or paused.
        yield return new WaitUntil(CheckPeriodToUpdate);

        int addCoins = missionSets[missionID].coinsReward;
        SaveLoadData.instance.AddCoins(addCoins);
       
        if (missionContainer.gameObject.activeSelf)
        {
            missionContainer.Show();
        }
        else
        {
            missionContainer.gameObject.SetActive(true);
        }

        missionContainer.StartReward(addCoins);
        // A real-time wait, so it still elapses when the time scale is zero.
        yield return new WaitForSecondsRealtime(waitForUpdateNewNission);
        // Syncing only here means the reward above paid out the coins of the set that was just
        // finished.
        missionID = SaveLoadData.instance.data.missionID;
        missionContainer.Hide();
    }

    public RankMedal GetRankMedal()
    {
        // Example: with 5 sets per image, missionID 12 uses medal 2; any index past the table
        // reuses its last entry.
        if (missionID / changeRankImageEachMissionSet > rankImage.Length - 1)
        {
            return rankImage[rankImage.Length - 1];
        }
        return rankImage[missionID / changeRankImageEachMissionSet];
    }
    public string GetRankName()
    {
        if (missionID / changeRankNameEachMissionSet > rankName.Length - 1)
        {
            return rankName[rankName.Length - 1];
        }
        return rankName[missionID / changeRankNameEachMissionSet];
    }

    public bool CheckCompleatedMissionSet()
    {
        if (CheckCompleatedAllSets())
        {
            return false;
        }

        // Every mission of the saved set must be at or over its goal; a single mission short of
        // its goal ends the check.
        for (int i = 0; i < missionSets[SaveLoadData.instance.data.missionID].mission.Length; ++i)
        {
            int prog = SaveLoadData.instance.data.missionProgress[i];
            int goal = missionSets[SaveLoadData.instance.data.missionID].mission[i].goal;
            if (prog < goal)
            {
                return false;
            }
        }
        StartCoroutine(HideContainerToUpdate());
        return true;
    }
    public bool CheckCompleatedAllSets()
    {
        // True from the last index of missionSets onward; for example, with 10 sets it is true
        // from missionID 9.
        return missionID >= missionSets.Length - 1;
    }
}
