/*
 * Holds one leaderboard row and links it to the shared photo cache. Every constructor ends in the
 * main one, which asks LeaderboardData.instance to load the row's photo, so that instance must
 * exist first. The score-only constructor takes name and IDs from the local save, and the response
 * constructor reads the FB external ID and the JSON score field.
 */
using GameSparks.Api.Responses;
using UnityEngine;

public class LeaderboardEntry
{
    public string name;
    public string facebookID;
    public string userID;
    public int score;

    public LeaderboardEntry(string name, string facebookID, string userID, int score)
    {
        this.name = name;
        this.facebookID = facebookID;
        this.userID = userID;
        this.score = score;
	    LeaderboardData.instance.LoadPhoto(this.facebookID);
    }

    public LeaderboardEntry(int score) : this(SaveLoadData.instance.data.name, SaveLoadData.instance.data.facebookID, SaveLoadData.instance.data.userID, score) {}

    public LeaderboardEntry(LeaderboardDataResponse._LeaderboardData entry) : this(entry.UserName, entry.ExternalIds.GetString("FB"), entry.UserId, System.Convert.ToInt32(entry.JSONData["score"]))
    {
    }
    
    /// <summary>
    /// Returns the cached texture, or the default while a load starts.
    /// </summary>
    public Texture2D GetPhoto()
    {
	    if (LeaderboardData.instance.photos.ContainsKey(this.facebookID))
	    {
			return LeaderboardData.instance.photos[this.facebookID];
	    }
	    LeaderboardData.instance.LoadPhoto(this.facebookID);
	    return LeaderboardData.instance.defaultPhoto;
    }
}
