/*
 * Keeps the player's save in step with a GameSparks account and uses Facebook as the login route.
 * SyncSavingWithCloud fetches the account details and compares the cloud's LastSync marker with
 * the device's lastSyncTime and playTime. From that it decides whether to upload (SaveToCloud),
 * download (LoadFromCloud) or let the player choose through the choose-save panel, whose answer
 * comes back through ChooseSave. Both directions work on the shared SaveLoadData.instance.data:
 * uploads flatten it into request data through the MakeJSON helpers, and downloads rebuild it as a
 * new DataColector. isSyncContinued is set while a sync runs and is cleared when an upload, a
 * download or an account error ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Balloon = SaveLoadData.Balloon;
using Location = SaveLoadData.Location;
using Upgrade = SaveLoadData.Upgrade;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class Sync : MonoBehaviour {
    public enum ChooseSaveMode { Cloud, Device };
    public enum TypeOfSave { Full, GameOver, AllRecords, Balloon, Upgrade, Location};
    public GameObject ChooseSavePanel;
    public GameObject LoadingPanel;
    public bool isSyncContinued;
    /// <summary>
    /// Set by the first Sync to wake; later instances leave it untouched.
    /// </summary>
    public static Sync instance = null;

    public delegate void LoadFromCloudDoneHandler ();
    public static event LoadFromCloudDoneHandler LoadFromCloudDoneEvent;

    public delegate void SaveToCloudDoneHandler();
    public static event SaveToCloudDoneHandler SaveToCloudDoneEvent;

    public delegate void LoginHandler();
    public static event LoginHandler LoginEvent;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        // Starts the Facebook SDK, with ActivateApp as the init callback.
        FB.Init(FB.ActivateApp, null);
        isSyncContinued = false;        
    }

    private void OnEnable()
    {
        // Subscribed only while the component is enabled, paired with the removal in OnDisable.
        GS.GameSparksAvailable += HandleGameSparksAvailable;
    }

    private void OnDisable()
    {
        GS.GameSparksAvailable -= HandleGameSparksAvailable;
    }

    private void HandleGameSparksAvailable(bool available)
    {
        Debug.Log("GM event available " + available);
        
        // A full sync runs only for an already authenticated player and only while the Loading
        // scene is active, so availability changes later in play start nothing.
        if (GS.Authenticated)
        {
            if (SceneManager.GetActiveScene().name == "Loading")
            {
                SyncSavingWithCloud(TypeOfSave.Full);
            }
        }
    }

    /// <summary>
    /// Every balloon type gets an entry, 1 when owned and 0 when not, so a locked balloon is sent
    /// explicitly rather than left out. For example, with only StandartBln owned, that name maps to
    /// 1 and every other name maps to 0.
    /// </summary>
    private GSRequestData MakeJSONBalloons()
    {
        GSRequestData balloonRequestData = new GSRequestData();
        foreach(Balloon v in Enum.GetValues(typeof(Balloon)).Cast<Balloon>())
        {
            if (SaveLoadData.instance.data.openedBalloons.Contains(v))
            {
                balloonRequestData.Add(v.ToString(), 1);
            }
            else
            {
                balloonRequestData.Add(v.ToString(), 0);
            }
        }
        return balloonRequestData;
    }

    /// <summary>
    /// Same shape as the balloon map: each location name maps to 1 if the location is opened and to
    /// 0 otherwise.
    /// </summary>
    private GSRequestData MakeJSONLocations()
    {
        GSRequestData locationsRequestData = new GSRequestData();
        foreach (Location v in Enum.GetValues(typeof(Location)).Cast<Location>())
        {
            if (SaveLoadData.instance.data.openedLocations.Contains(v))
            {
                locationsRequestData.Add(v.ToString(), 1);
            }
            else
            {
                locationsRequestData.Add(v.ToString(), 0);
            }
        }
        return locationsRequestData;
    }

    /// <summary>
    /// Sends records as location name to score, and only for the locations present in the
    /// dictionary.
    /// </summary>
    private GSRequestData MakeJSONRecords()
    {
        GSRequestData recordsRequestData = new GSRequestData();
        foreach (KeyValuePair<Location, int> pair in SaveLoadData.instance.data.records)
        {
            recordsRequestData.Add(pair.Key.ToString(), pair.Value);
        }
        return recordsRequestData;
    }

    /// <summary>
    /// Copies upgrades as upgrade name to value.
    /// </summary>
    private GSRequestData MakeJSONUpgrades()
    {
        GSRequestData upgradesRequestData = new GSRequestData();
        foreach(KeyValuePair<Upgrade, int> pair in SaveLoadData.instance.data.upgrades)
        {
            upgradesRequestData.Add(pair.Key.ToString(), pair.Value);
        }
        return upgradesRequestData;
    }

    /// <summary>
    /// Copies currentUpgrades as upgrade name to value.
    /// </summary>
    private GSRequestData MakeJSONCurrentUpgrades()
    {
        GSRequestData currentUpgradesRequestData = new GSRequestData();
        foreach (KeyValuePair<Upgrade, int> pair in SaveLoadData.instance.data.currentUpgrades)
        {
            currentUpgradesRequestData.Add(pair.Key.ToString(), pair.Value);
        }
        return currentUpgradesRequestData;
    }

    /// <summary>
    /// Sends the first three progress values under the fixed keys First, Second and Third; a list
    /// shorter than three throws here.
    /// </summary>
    private GSRequestData MakeJSONMissionProgress()
    {
        GSRequestData progressRequestData = new GSRequestData();
        progressRequestData.Add("First", SaveLoadData.instance.data.missionProgress[0]);
        progressRequestData.Add("Second", SaveLoadData.instance.data.missionProgress[1]);
        progressRequestData.Add("Third", SaveLoadData.instance.data.missionProgress[2]);
        return progressRequestData;
    }

    /// <summary>
    /// Only Full is handled: any other TypeOfSave matches no case and sends nothing.
    /// </summary>
    public void SaveToCloud(TypeOfSave saveMode = TypeOfSave.Full)
    {
        Debug.Log("Sync: saving to cloud");
        DataColector data = SaveLoadData.instance.data;
        switch (saveMode)
        {
            case TypeOfSave.Full:
                {
                    // lastSync is sent as the current playTime, and on success the device copies
                    // that same value into lastSyncTime, which lets SyncSavingWithCloud later see
                    // both sides as equal. adsFree is sent as 1 or 0.
                    new LogEventRequest().SetEventKey("UpdateSaving")
                    .SetEventAttribute("lastSync", data.playTime)
                    .SetEventAttribute("currentBalloon", data.currentBalloon.ToString())
                    .SetEventAttribute("coins", data.coins)
                    .SetEventAttribute("distance", data.distance)
                    .SetEventAttribute("balloons", MakeJSONBalloons())
                    .SetEventAttribute("locations", MakeJSONLocations())
                    .SetEventAttribute("records", MakeJSONRecords())
                    .SetEventAttribute("upgrades", MakeJSONUpgrades())
                    .SetEventAttribute("currentUpgrades", MakeJSONCurrentUpgrades())
                    .SetEventAttribute("missionID", data.missionID)
                    .SetEventAttribute("missionProgress", MakeJSONMissionProgress())
                    .SetEventAttribute("adsFree", data.adsFree ? 1 : 0)
                    .Send((response) => {
                        if (!response.HasErrors)
                        {
                            Debug.Log("Sync: Save has been successfully posted");
                            data.lastSyncTime = data.playTime;
                            if (SaveToCloudDoneEvent != null)
                                SaveToCloudDoneEvent.Invoke();
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Sync: error in posting save");
                        }
                        // The local save is written whether or not the upload succeeded, and the
                        // sync flag is cleared either way.
                        SaveLoadData.instance.Save();
                        isSyncContinued = false;
                    });
                    break;
                }
        }
    }

    public void LoadFromCloud(AccountDetailsResponse response)
    {
        Debug.Log("LoadFromCloud: start");
        // Location names, reused below as the leaderboard list so each location's record can be
        // fetched.
        List<string> locationsList = new List<string>();
        
        List<Balloon> openedBalloons = new List<Balloon>();
        Dictionary<Location, int> records = new Dictionary<Location, int>();
        List<Location> openedLocations = new List<Location>();
        Dictionary<Upgrade, int> upgrades = new Dictionary<Upgrade, int>();
        Dictionary<Upgrade, int> currentUpgrades = new Dictionary<Upgrade, int>();

        string type;
        int i = 0;
        // Defaults used when the account has no SyncData: three zero progress slots, mission 0,
        // the StandartBln balloon, and zero for distance and sync time.
        List<int> missionProgress = new List<int>() { 0, 0, 0 };
        int missionID = 0;
        Balloon currentBalloon = Balloon.StandartBln;
        int lastSync = 0;
        int distance = 0;
        // Coins come from the account's first currency, not from SyncData.
        int coins = (int)response.Currency1.Value;
        bool adsFree = false;

        // Every location starts with a record of 0, so a location without a leaderboard entry
        // still has a value.
        foreach (Location loc in Enum.GetValues(typeof(Location)))
        {
            records.Add(loc, 0);
            locationsList.Add(loc.ToString());
        }

        // SyncData is read from ScriptData; when ScriptData is null the defaults above stay.
        if(response.ScriptData != null)
        {
            lastSync = Convert.ToInt32(response.ScriptData.GetGSData("SyncData").GetInt("LastSync"));

            type = response.ScriptData.GetGSData("SyncData").GetString("CurrentBalloon");
            // An unknown balloon name keeps the default balloon instead of making Enum.Parse fail.
            if (Enum.IsDefined(typeof(Balloon), type))
            {
                currentBalloon = (Balloon)Enum.Parse(typeof(Balloon), type);
            }

            distance = Convert.ToInt32(response.ScriptData.GetGSData("SyncData").GetInt("Distance"));
            Debug.Log("Distance: " + distance + " from " + response.ScriptData.GetGSData("SyncData").GetInt("Distance"));

		// Unknown upgrade names are logged and skipped.
		foreach (KeyValuePair<string, object> item in response.ScriptData.GetGSData("SyncData").GetGSData("CurrentUpgrades").BaseData)
            {
                if (Enum.IsDefined(typeof(Upgrade), item.Key))
                {
                    currentUpgrades[(Upgrade)Enum.Parse(typeof(Upgrade), item.Key)] = Convert.ToInt32(item.Value);
                }
                else Debug.LogError("LoadFromCloud: current upgrade doesn't exist");
            }

            missionID = Convert.ToInt32(response.ScriptData.GetGSData("SyncData").GetInt("MissionID"));
            // Progress values fill the slots in the order the entries arrive, starting at slot 0.
            if (response.ScriptData.GetGSData("SyncData").GetGSData("MissionProgress") != null)
            {
                i = 0;
				foreach (KeyValuePair<string, object> item in response.ScriptData.GetGSData("SyncData").GetGSData("MissionProgress").BaseData)
                {
                    missionProgress[i++] = Convert.ToInt32(item.Value);
                }
            }
        }

        // Each virtual good is sorted by which enum defines its key: first location, then balloon,
        // then upgrade, then the AdsFree key. A location counts as opened only when its value is
        // nonzero, while a balloon key is added whatever its value.
        foreach(KeyValuePair<string, object> item in response.VirtualGoods.BaseData)
        {
            if(Enum.IsDefined(typeof(Location), item.Key))
            {
                if(Convert.ToInt32(item.Value) != 0)
                {
                    openedLocations.Add((Location)Enum.Parse(typeof(Location), item.Key));
                }
            }
            else if(Enum.IsDefined(typeof(Balloon), item.Key))
            {
                openedBalloons.Add((Balloon)Enum.Parse(typeof(Balloon), item.Key));
            }
            else if (Enum.IsDefined(typeof(Upgrade), item.Key))
            {
                upgrades[(Upgrade)Enum.Parse(typeof(Upgrade), item.Key)] = Convert.ToInt32(item.Value);
            }
            else if(item.Key == "AdsFree")
            {
                adsFree = Convert.ToInt32(item.Value) == 1;
            }
            else
            {
                Debug.LogError("LoadFromCloud: virtual good doesn't exist. \"" + item.Key + "\"");
            }
        }

        // Records come from one leaderboard per location, and the save is rebuilt only inside this
        // callback, once the reply has arrived.
        new GetLeaderboardEntriesRequest().SetLeaderboards(locationsList)
        .Send((leaderboardsResponse) => {
            if (!leaderboardsResponse.HasErrors)
            {
                foreach (string locName in locationsList)
                {
                    // A location without an entry keeps its seeded 0.
                    if (leaderboardsResponse.BaseData.GetGSData(locName) != null)
                    {
                        if (Enum.IsDefined(typeof(Location), locName))
                        {
                            var loc = (Location)Enum.Parse(typeof(Location), locName);
                            records[loc] = Convert.ToInt32(leaderboardsResponse.BaseData.GetGSData(locName).GetNumber("score"));
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("LoadFromCloud: " + locName + " doesn't exist");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("LoadFromCloud: " + locName + " doesn't have record entry");
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Error in player's authenticating");
                // Without the cloud's records the device keeps its own.
                records = SaveLoadData.instance.data.records;
            }

            // lastSync is passed as both lastSyncTime and playTime, so the device starts level
            // with the cloud and the next sync uploads nothing until play time grows. adsFree
            // stays set if either the cloud or the device has it.
            SaveLoadData.instance.data = new DataColector(distance, coins, lastSync, lastSync, records, openedLocations, 
                openedBalloons, currentBalloon, upgrades, currentUpgrades, missionID, missionProgress,
                response.UserId, response.ExternalIds.GetString("FB"), response.DisplayName, adsFree || SaveLoadData.instance.data.adsFree);
            LoadFromCloudDoneEvent();
            Debug.Log("LoadFromCloud: done");
            isSyncContinued = false;
        });
        
    }

    /// <summary>
    /// Acts on the player's choice: Device overwrites the cloud with a full upload, and Cloud
    /// replaces the local data with the account's. Fresh account details are fetched first; on an
    /// error the choice is only logged.
    /// </summary>
    public void ChooseSave(ChooseSaveMode choose)
    {
        Debug.Log("Sync: choose save");
        new AccountDetailsRequest()
        .Send((response) =>
        {
            if(response.HasErrors)
            {
                UnityEngine.Debug.Log("Not authorized");
            }
            else if (!response.HasErrors)
            {
                if(choose == ChooseSaveMode.Device)
                {
                    SaveToCloud(TypeOfSave.Full);
                }
                else if(choose == ChooseSaveMode.Cloud)
                {
                    LoadFromCloud(response);
                }
            }
        });
        
    }

    public void ChooseSaveMenuShow(AccountDetailsResponse response)
    {
        Debug.Log("Show choose save menu");
        // The panel is parented to the scene object named Canvas, keeps its local layout because
        // worldPositionStays is false, and is handed the account details.
        GameObject chooseSavePanelObj = Instantiate(ChooseSavePanel) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        chooseSavePanelObj.transform.SetParent(canvas.transform, false);
        ChooseSaveController chooseSaveController = chooseSavePanelObj.GetComponent<ChooseSaveController>();
        chooseSaveController.ChangeData(response);
    }

    /// <summary>
    /// Decides by comparing three play-time markers: the cloud's LastSync, the device's
    /// lastSyncTime and the device's playTime. Examples: a cloud value of 0 uploads everything.
    /// Cloud 500 with device 500/620 uploads, and with device 500/500 does nothing. Cloud 500 with
    /// device 300/300 downloads. Cloud 500 with device 300/350, or with a device lastSyncTime of
    /// 700, shows the choose-save panel.
    /// </summary>
    public void SyncSavingWithCloud(TypeOfSave saveMode = TypeOfSave.Full)
    {
        isSyncContinued = true;
        new AccountDetailsRequest()
        .Send((response) =>
        {
            if (!response.HasErrors)
            {
                // The account identity is copied onto the local save before any branch, so it is
                // kept even when no transfer follows.
                SaveLoadData.instance.data.userID = response.UserId;
                SaveLoadData.instance.data.facebookID = response.ExternalIds.GetString("FB");
                SaveLoadData.instance.data.name = response.DisplayName;
                Debug.Log("SyncSavingWithCloud: userID \"" + SaveLoadData.instance.data.userID + "\", facebookID \"" + SaveLoadData.instance.data.facebookID + "\", name \"" + SaveLoadData.instance.data.name + "\"");
                int lastSync = 0;
                if (response.ScriptData != null)
                {
                    lastSync = System.Convert.ToInt32(response.ScriptData.GetGSData("SyncData").GetInt("LastSync"));
                }
                Debug.Log("SyncSavingWithCloud: last sync on device: " + SaveLoadData.instance.data.lastSyncTime + "; playTime: " + SaveLoadData.instance.data.playTime + "; lastSync on cloud: " + lastSync);
                // Zero means the cloud has no saved progress, so the device's data is uploaded in
                // full whatever saveMode is.
                if (lastSync == 0) //no saving on cloud
                {
                    SaveToCloud(TypeOfSave.Full);
                }
                else if (SaveLoadData.instance.data.lastSyncTime == lastSync)
                {
                    // Device and cloud last agreed at lastSync, so more play since then means only
                    // the device has changed.
                    if (lastSync < SaveLoadData.instance.data.playTime)
                    {
                        SaveToCloud(saveMode);
                    }
                    else
                    {
                        isSyncContinued = false;
                    }
                }
                else if (SaveLoadData.instance.data.lastSyncTime < lastSync)
                {
                    // The cloud has moved on since the last agreement. With no local play since,
                    // the cloud copy is taken; with local play as well, both sides changed and the
                    // player decides.
                    if(SaveLoadData.instance.data.lastSyncTime == SaveLoadData.instance.data.playTime)
                    {
                        LoadFromCloud(response);
                    }
                    else if (SaveLoadData.instance.data.lastSyncTime < SaveLoadData.instance.data.playTime)
                    {
                        ChooseSaveMenuShow(response);
                    }
                }
                else
                {
                    // The device records a sync newer than the cloud's, so the player decides.
                    ChooseSaveMenuShow(response);
                }
            }
            else if(response.HasErrors)
            {
                UnityEngine.Debug.LogError("SyncSavingWithCloud: " + response.Errors);
                // Even without the cloud, the progress is still written locally.
                SaveLoadData.instance.Save();
                isSyncContinued = false;
            }
        });
    }

    /// <summary>
    /// Pauses the game while it is hidden and resumes it when it is shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Showing the loading panel also freezes game time, and hiding it sets the time scale back to
    /// 1.
    /// </summary>
    public void ShowHideLoadingPanel(bool show)
    {
        LoadingPanel.SetActive(show);
        if(show)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    public void FacebookConnect()
    {
        // Sends the current Facebook token to GameSparks, allowing a switch to a player already
        // linked to that Facebook account.
        new FacebookConnectRequest().SetAccessToken(Facebook.Unity.AccessToken.CurrentAccessToken.TokenString)
        .SetDoNotLinkToCurrentPlayer(false)
        .SetSwitchIfPossible(true)
        .Send((fbauth_response) =>
        {
            if (!fbauth_response.HasErrors)
            {
                UnityEngine.Debug.Log("FacebookConnectRequest succes");
                GameController.instance.FacebookLoginHandler();
                if (LoginEvent != null)
                    LoginEvent();
                // After the login handlers run, a full sync reconciles the save of the player who
                // is now signed in.
                SyncSavingWithCloud(TypeOfSave.Full);
            }
            else
            {
                UnityEngine.Debug.LogError("FacebookConnectRequest Failed");
            }
        });
    }

    public void FacebookLogin()
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        // Read permissions are requested only when there is no Facebook session; either way, a
        // successful login goes on to FacebookConnect.
        if (!FB.IsLoggedIn)
        {
            FB.LogInWithReadPermissions(perms, result =>
            {
                if (!FB.IsLoggedIn)
                {
                    UnityEngine.Debug.LogError("FacebookLogin: login failed:" + result.Error);
                }
                else
                {
                    UnityEngine.Debug.Log("FacebookLogin: login success");
                    FacebookConnect();
                }
            });
        }
        else
        {
            Debug.Log("FacebookLogin: is log in");
            FacebookConnect();
        }
    }

    public void InviteFriends()
    {
        // Invites need a Facebook session; without one the call only logs an error.
        if(!FB.IsLoggedIn)
        {
            UnityEngine.Debug.LogError("Sync: inviteFriends interupted because of not facebook logged in");
        }
        else
        {
            FB.Mobile.AppInvite(new Uri("https://fb.me/APP_LINK_ID"),
                new Uri("https://images.example/invite-preview.png"));
        }
    }
}
