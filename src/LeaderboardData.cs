/*
 * Caches a GameSparks social leaderboard for each Location, plus profile photos keyed by Facebook
 * ID, for the leaderboard screen and the in-run record lines. Reloads start on the main-menu
 * event, at most once per waitForNextUpdating seconds. They also start after a cloud load, and
 * after a cloud save following login until a load response unsubscribes that. A reload sends one
 * request per location, and countLoadingLeaderboard tracks those still pending. Each response
 * replaces and re-sorts its location's list, and it raises LeaderboardUpdateEvent when that
 * location is the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameSparks.Api.Requests;
using UnityEngine;
using GameSparks.Core;

public class LeaderboardData : MonoBehaviour
{
	public Dictionary<SaveLoadData.Location, List<LeaderboardEntry>> leaderboards;
	public Dictionary<string, Texture2D> photos;

    public static LeaderboardData instance;
    public float waitForNextUpdating;
    public Texture2D defaultPhoto;
    public Color recordColor;
    public Color myRecordColor;
    
	public int countLoadingLeaderboard;

	float lastSync;

    public delegate void LeaderboardUpdateHandler();

    public static event LeaderboardUpdateHandler LeaderboardUpdateEvent;

    void Awake()
    {
	    // Only the first instance becomes the singleton, but any later one still runs the rest of
	    // Awake.
	    if (instance == null)
	    {
		    instance = this;
		    
	    }

	    countLoadingLeaderboard = 0;

	    // Makes the static photo folder absolute under persistentDataPath before any photo is read
	    // or written.
	    photoDestination = Path.Combine(Application.persistentDataPath, photoDestination);

	    leaderboards = new Dictionary<SaveLoadData.Location, List<LeaderboardEntry>>();
	    photos = new Dictionary<string, Texture2D>();

	    // Starting one interval in the past lets the first TypicalLoad pass its time check at
	    // once.
	    lastSync = -waitForNextUpdating;

	    // Each Location starts with an empty list, so indexing by location finds a list before any
	    // response arrives.
	    foreach (SaveLoadData.Location location in Enum.GetValues(typeof (SaveLoadData.Location)))
	    {
		    if (!leaderboards.ContainsKey(location))
		    {
			    leaderboards[location] = new List<LeaderboardEntry>();
		    }
	    }
    }
    
    void OnEnable()
    {
	    GameController.MainMenuEvent += TypicalLoad;
	    Sync.LoadFromCloudDoneEvent += ForceLoad;
	    Sync.LoginEvent += SubscribeToSave;
    }
    
    void OnDisable()
    {
	    GameController.MainMenuEvent -= TypicalLoad;
	    Sync.LoadFromCloudDoneEvent -= ForceLoad;
	    Sync.LoginEvent -= SubscribeToSave;
    }

    /// <summary>
    /// Runs on login; ForceLoad stays on cloud-save completion until a Load response removes it.
    /// </summary>
    void SubscribeToSave()
    {
	    Sync.SaveToCloudDoneEvent += ForceLoad;
    }

	public void LoadFull()
	{
		// A full reload is skipped while any request from an earlier one is still pending.
		if (countLoadingLeaderboard == 0)
		{
			foreach (SaveLoadData.Location location in Enum.GetValues(typeof (SaveLoadData.Location)))
			{
				if (!leaderboards.ContainsKey(location))
				{
					leaderboards[location] = new List<LeaderboardEntry>();
				}
				Load(location);
			}
		}
	}

	public void ForceLoad()
	{
		LoadFull();
	}

    public void TypicalLoad()
    {
	    if (Time.time - lastSync >= waitForNextUpdating)
	    {
			LoadFull();
	    }
    }

    public void Load(SaveLoadData.Location location)
    {
    	// With no session nothing is sent, and the counter is not raised.
    	if(!GS.Authenticated)
    	{
    		return;
    	}

	    countLoadingLeaderboard++;
        
        new SocialLeaderboardDataRequest().
	    SetLeaderboardShortCode(location.ToString()).
				SetEntryCount(15).
			    SetDontErrorOnNotSocial(true).              
	    Send((response)=>{
	        // On success the list is rebuilt from the response, asking for 15 entries, and each
	        // new entry starts its photo load; on error the old list stays.
	        if(!response.HasErrors)
	        {
		        Debug.Log ("LeaderboardData: loading records");
				leaderboards[location] = new List<LeaderboardEntry>();
				foreach(var entry in response.Data)
	                leaderboards[location].Add(new LeaderboardEntry(entry));
	        }
	        else
	        {
	            Debug.LogError("Error Retrieving Leaderboard Data " + response.Errors.GetString("authentication"));
	        }
		    
		    SortLeaderboard(location);
		    Sync.SaveToCloudDoneEvent -= ForceLoad;

		    if (GameController.instance != null && GameController.instance.currentLocation == location && LeaderboardUpdateEvent != null)
			    LeaderboardUpdateEvent();
		    
		    // When the last pending response arrives, lastSync is stamped, which starts the
		    // TypicalLoad cooldown; the clamp keeps the counter from going below zero.
		    countLoadingLeaderboard--;
		    if (countLoadingLeaderboard <= 0)
		    {
		    	countLoadingLeaderboard=0;
		    	lastSync = Time.time;
		    }
		 });
    }

    public bool HaveOtherRecordsForCurrentLocation()
    {
	    return leaderboards[GameController.instance.currentLocation].Count > 1;
    }

    /// <summary>
    /// Only changes an entry the local user already has; if there is none, nothing is updated and
    /// no event fires.
    /// </summary>
    public void NewPlayerRecord(SaveLoadData.Location location, int score)
    {
	    foreach (var entry in leaderboards[location])
	    {
		    if (entry.userID == SaveLoadData.instance.data.userID)
		    {
			    entry.score = score;
			    this.SortLeaderboard(location);
			    
			    if (LeaderboardUpdateEvent != null)
					LeaderboardUpdateEvent();
				break;
		    }
	    }
    }

    public void SortLeaderboard(SaveLoadData.Location location)
    {
	    // Descending by score through the negated CompareTo; for example, scores 5, 20 and 12
	    // become 20, 12 and 5.
	    leaderboards[location].Sort((x, y) => -x.score.CompareTo(y.score));
    }

	public static string photoDestination = "FacebookPhotos";

    /// <summary>
    /// Started by LoadPhotoFromDisk when no cached file exists; on success it writes the PNG into
    /// the cache folder and replaces the default texture in photos.
    /// </summary>
    IEnumerator LoadPhotoFromFacebook(string facebookID)
    {
        string fileName = Path.Combine (photoDestination, facebookID + ".png");
	    if (!Directory.Exists (photoDestination))
	    {
		    Directory.CreateDirectory (photoDestination);
	    }

	    // Downloads a new 50x50 picture when there is no file or the file is over an hour old.
	    if (!File.Exists (fileName) || (DateTime.Now - File.GetLastWriteTime(fileName)).TotalHours > 1)
	    {
		    WWW www = new WWW("http://graph.facebook.com/" + facebookID + "/picture?width=50&height=50");
		    
		    yield return www;
		    Debug.LogError("CreateProfilePhoto:  " + facebookID);
		    if (string.IsNullOrEmpty(www.error))
		    {
			    // www.texture makes a new texture at each read, so it is read once.
			    Texture2D texture = www.texture;
			    byte[] bytes = texture.EncodeToPNG();
			    File.WriteAllBytes (fileName, bytes);
				photos[facebookID] = texture;
		    }
		    else
		    {
			    Debug.LogError("CreateProfilePhoto: error " + www.error);
		    }
	    }
    }

    /// <summary>
    /// The default photo is stored first, so repeated calls for one ID start at most one disk read
    /// or download, and callers show the default until the real photo arrives.
    /// </summary>
    public void LoadPhoto(string facebookID)
    {
	    if (!photos.ContainsKey(facebookID))
	    {
			photos.Add(facebookID, defaultPhoto);
			LoadPhotoFromDisk(facebookID);
	    }
    }

    void LoadPhotoFromDisk(string facebookID)
    {
	    string fileName = Path.Combine(photoDestination, facebookID + ".png");
	    if (Directory.Exists(photoDestination) && File.Exists(fileName))
	    {
		    byte[] bytes = File.ReadAllBytes(fileName);
		    // LoadImage replaces the 50x50 size with the PNG's own dimensions.
		    Texture2D texture = new Texture2D(50, 50, TextureFormat.RGB24, false);
		    texture.LoadImage(bytes);
		    photos[facebookID] = texture;
	    }
	    else
	    {
		    Debug.LogWarning("CreateProfilePhoto: warning, facebookID \"" + facebookID + "\"");
		    this.StartCoroutine(this.LoadPhotoFromFacebook(facebookID));
		}
    }

    /// <summary>
    /// Returns null and starts a full reload when the current location has no list or an empty one;
    /// callers treat null as not ready.
    /// </summary>
    public List<LeaderboardEntry> GetCurrentLeaderboard()
    {
	    if (!leaderboards.ContainsKey(GameController.instance.currentLocation))
	    {
		    Debug.LogError("LeaderboardData: current location \"" + GameController.instance.currentLocation + "\" doesn't exist in LeaderboardData.instance.leaderboards");
		    ForceLoad();
		    return null;
	    }
	    List<LeaderboardEntry> currentLeaderboard = leaderboards[GameController.instance.currentLocation];
	    	
	    if (currentLeaderboard.Count == 0)
	    {
		    Debug.LogError("LeaderboardData: currentLeaderboard " + GameController.instance.currentLocation + " is empty");
		    ForceLoad();
		    return null;
	    }
	    Debug.Log ("LeaderboardData: return success leaderboards");
	    return leaderboards[GameController.instance.currentLocation];
    }
}
