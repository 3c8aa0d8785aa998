/*
 * Owns the player's DataColector as a singleton kept across scene loads, read from
 * persistentDataPath in Awake or built as a fresh default. The purchase and game-over methods
 * change coins, records and unlocks and add play time. Then they either hand off to Sync for a
 * cloud sync when authenticated or write to disk, and a finished cloud load also triggers a disk
 * save. Each save serializes on the main thread and writes on a worker thread, and a save waits
 * for the previous write to finish.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameSparks.Core;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveLoadData : MonoBehaviour
{
	
	public delegate void MoneyWasChangedHandler();
	public static event MoneyWasChangedHandler MoneyWasChangedEvent;
	
	public DataColector data;
	public static SaveLoadData instance = null;
	public bool isLoadDone;
    private GameController GM;
    private float lastAddedTime;
    
	private Thread thread;
	private string path;
	
	public enum Location
	{
		FieldsLoc, EgyptLoc, DubaiLoc, WildWestLoc, ItalyLoc
	}

	public enum Upgrade
	{
		Shield, Magnet, CoinsX2, Fuel, Power
	}
	
	public enum Balloon
	{
		StandartBln, RedBln, WatermelonBln, BlueBln, RainbowBln, FireBln, VioletBln, BlueOrnamentBln, Skin9, Skin10, Skin11, Skin12, Skin13
	}
	
	void Awake()
	{
		isLoadDone = false;
		DontDestroyOnLoad (gameObject);
		if (instance == null)
		{
			instance = this;
		}
		lastAddedTime = 0;
		path = Application.persistentDataPath;
		Load ();
	}

	void OnEnable()
	{
		Sync.LoadFromCloudDoneEvent += Save;
	}
	
	void OnDisable()
	{
		Sync.LoadFromCloudDoneEvent -= Save;
	}

	/// <summary>
	/// Adds the whole seconds since the last call to the play time; the fraction left over counts
	/// at the next call.
	/// </summary>
	void TimeUpdate()
	{
		// Example: lastAddedTime 10 and Time.time 13.7 add 3 seconds, move lastAddedTime to 13 and
		// carry 0.7.
		int seconds = (int)(Time.time - lastAddedTime);
		data.playTime += seconds;
		lastAddedTime += seconds;
	}
	
	public void GameOverUpdate(int coins, KeyValuePair<Location, int> record)
	{
		// Overwrites the location's record with the given value, whether or not it is higher.
		data.records[record.Key] = record.Value;
		GameOverUpdate (coins);
	}
	
	public void GameOverUpdate (int coins)
	{
		TimeUpdate();
		data.coins += coins;
		SaveAndSync ();
	}

	public void CheckMission()
	{
		if (MissionsController.instance.CheckCompleatedMissionSet())
		{
			// A completed mission set moves to the next one with three progress counters at zero.
			data.missionID++;
			data.missionProgress = new List<int>{0, 0, 0};
		}
	}

	public bool BuyLocation(int coins, Location location)
	{
		if (HaveEnoughCoins(coins))
		{
			TimeUpdate();
			data.coins -= coins;
			data.openedLocations.Add(location);

			CallMoneyChangeEvent();
			MissionsController.instance.AddProgress(MissionsController.MissionType.BuyLocations, 1);
			SaveAndSync();
			
			return true;
		}
		return false;
	}

	public bool BuyBalloon(int coins, Balloon balloon)
	{
		if (HaveEnoughCoins(coins))
		{
			TimeUpdate();
			data.coins -= coins;
			data.openedBalloons.Add(balloon);
			data.currentBalloon = balloon;
			CallMoneyChangeEvent();
			MissionsController.instance.AddProgress(MissionsController.MissionType.BuyBalloons, 1);
			SaveAndSync();
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Saves nothing itself; the change is stored at the next save or sync.
	/// </summary>
	public bool UpgradeUpdate(int coins, Upgrade upgradeKey)
	{
		if (HaveEnoughCoins(coins))
		{
			data.coins -= coins;
			data.upgrades[upgradeKey]++;

			CurrentUpgradeUpdate(new KeyValuePair<Upgrade, int>(upgradeKey, 1));

			CallMoneyChangeEvent();

			return true;
		}
		return false;
	}

	public void CurrentUpgradeUpdate(KeyValuePair<Upgrade, int> currentUpgrade)
	{
		// The key must already be present; a fresh save creates every Upgrade key at 0.
		data.currentUpgrades[currentUpgrade.Key] += currentUpgrade.Value;
		TimeUpdate();
	}

	public void BuyAdsFree()
	{
		data.adsFree = true;
		TimeUpdate();
		SaveAndSync ();
	}

	public void AddCoins(int coins)
	{
		data.coins += coins;
		TimeUpdate();
		SaveAndSync();
	}
	
	/// <summary>
	/// Passes when the balance would not go negative, so coins 50 and price 50 succeed. It counts
	/// the amount toward the SpendCoins mission before the purchase happens.
	/// </summary>
	bool HaveEnoughCoins (int coins)
	{
		if (data.coins - coins >= 0)
		{
			MissionsController.instance.AddProgress(MissionsController.MissionType.SpendCoins, coins);
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Runs on a worker thread and writes the data object as Save serialized it.
	/// </summary>
	void ThreadSave(object bytes){
		File.WriteAllBytes (path + "/saveFile.save", (byte[])bytes);
		Debug.Log ("SaveLoadData: save done");
	}

	public void SaveAndSync()
	{
		// Runs before every save or sync so that a completed mission set is advanced in what gets
		// stored.
		CheckMission();
		if (GS.Authenticated)
		{
			// With a session, the save goes through Sync's full cloud sync instead of a direct
			// disk write here.
			Sync.instance.SyncSavingWithCloud(Sync.TypeOfSave.Full);
		}
		else
		{
			Save();
		}
	}

	public void Save()
	{
		Debug.Log ("SaveLoadData: save to disk ...");
		// A save still being written is finished first, so two threads never write the file at once.
		if (thread != null)
			thread.Join ();
		// Serialized here, so the game cannot change the data while the worker writes it.
		BinaryFormatter bf = new BinaryFormatter ();
		MemoryStream stream = new MemoryStream ();
		bf.Serialize (stream, data);
		thread = new Thread (ThreadSave);
		// stream.ToArray hands the worker its own byte array, which it writes to saveFile.save.
		thread.Start (stream.ToArray ());
	}
	
	private void Load()
	{
		DataColector saved = null;
		if (File.Exists (Application.persistentDataPath + "/saveFile.save")) {
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Open (path + "/saveFile.save", FileMode.Open);
			try {
				saved = (DataColector)bf.Deserialize (file);
			} catch (Exception e) {
				// A save file that can't be read is replaced by a new save, as if there were none.
				Debug.LogError ("SaveLoadData: save file can't be read: " + e.Message);
			}
			file.Close ();
		}
		if (saved != null) {
			data = saved;
			// Adds a 0 record for any Location missing from the saved data, so lookups by location
			// find a value.
			foreach (Location loc in Enum.GetValues(typeof(Location)))
			{
				if (!data.records.ContainsKey(loc))
				{
					data.records.Add(loc, 0);
				}
			}

			Debug.Log(JsonUtility.ToJson(data));
		} else {
			List<Balloon> openedBalloonsList = new List<Balloon>{Balloon.StandartBln};
			Dictionary<Location, int> recordsDict = new Dictionary<Location, int>();
			foreach (Location loc in Enum.GetValues(typeof(Location)))
			{
				recordsDict.Add(loc, 0);
			}
			List<Location> openedLocationsList = new List<Location>{Location.FieldsLoc};
			Dictionary<Upgrade, int> emptyUpgradeDict = new Dictionary<Upgrade, int>();
			foreach (Upgrade upgr in Enum.GetValues(typeof(Upgrade)))
			{
				emptyUpgradeDict.Add(upgr, 0);
			}
			// Fresh save with every record and upgrade level at 0, only FieldsLoc and StandartBln
			// opened, and StandartBln current.
			data = new DataColector(0, 50, 0, 0, recordsDict, openedLocationsList, openedBalloonsList, Balloon.StandartBln, emptyUpgradeDict, emptyUpgradeDict, 0, null, string.Empty, string.Empty, string.Empty, false);
		}
			isLoadDone = true;
	}

	public void CallMoneyChangeEvent()
	{
		MoneyWasChangedEvent();
	}
}
