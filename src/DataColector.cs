/*
 * Holds one snapshot of the player's progress in a form Unity can serialize. The constructor
 * copies every list and dictionary it receives into a new collection, so later changes to the
 * caller's collections do not reach the snapshot. When no mission progress is given, it uses three
 * zeros, and the identity fields default to empty strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class DataColector
{
    public string userID, name, facebookID;
    public int distance, coins, lastSyncTime, playTime, missionID;
    public bool adsFree;
    public List<int> missionProgress;
    /// <summary>
    /// Best score per location. The cloud loader seeds every location with 0 before it fills in the
    /// real scores.
    /// </summary>
    public Dictionary<SaveLoadData.Location, int> records;
    public List<SaveLoadData.Location> openedLocations;
    public List<SaveLoadData.Balloon> openedBalloons;
    public SaveLoadData.Balloon currentBalloon;
    public Dictionary<SaveLoadData.Upgrade, int> upgrades;
    public Dictionary<SaveLoadData.Upgrade, int> currentUpgrades;

    public DataColector (int distance, int coins, int lastSyncTime, int playTime, Dictionary<SaveLoadData.Location, int> records, List<SaveLoadData.Location> openedLocations, List<SaveLoadData.Balloon> openedBalloons, SaveLoadData.Balloon currentBalloon, Dictionary<SaveLoadData.Upgrade, int> upgrades, Dictionary<SaveLoadData.Upgrade, int> currentUpgrades, int missionID = 0, List<int> missionProgress = null, string userID = "", string facebookID = "", string name = "", bool adsFree = false)
    {
        this.distance = distance;
        this.coins = coins;
        this.records = new Dictionary<SaveLoadData.Location, int>(records);
        this.openedLocations = new List<SaveLoadData.Location> (openedLocations);
        this.openedBalloons = new List<SaveLoadData.Balloon> (openedBalloons);
        this.currentBalloon = currentBalloon;
        this.lastSyncTime = lastSyncTime;
        this.playTime = playTime;
        this.missionID = missionID;
        // Three progress slots. The cloud upload reads indexes 0 to 2, so any list passed in needs
        // at least three entries.
        this.missionProgress = missionProgress == null ? new List<int> () { 0, 0, 0 } : new List<int>(missionProgress);
        this.upgrades = new Dictionary<SaveLoadData.Upgrade, int> (upgrades);
        this.currentUpgrades = new Dictionary<SaveLoadData.Upgrade, int> (currentUpgrades);
        this.userID = userID;
        this.name = name;
        this.facebookID = facebookID;
        this.adsFree = adsFree;
    }
}
