/*
 * Shows the current location's leaderboard by switching a fixed pool of row objects under
 * ScrollList on and off instead of creating rows. Enabling clears the status objects, draws once
 * and subscribes to LeaderboardUpdateEvent, so each new response redraws. Disabling unsubscribes
 * and hides every row and the invite row.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;

public class LeaderbordController : MonoBehaviour
{
	public Transform ScrollList;
	public GameObject InternetConection;
	public GameObject LoadingCircle;
	public GameObject ProblemText;
	public RectTransform PanelFitter;
	public RectTransform InviteFriendsRecord;

	private int entryCount;
	public float spaceBetweenEntry = 47.5f;
	public float firstEntry = -5.7f;

	public static string photoDestination = "facebookPhotos";

	void OnEnable()
	{
		this.InternetConection.SetActive(false);
		this.LoadingCircle.SetActive(false);
		this.ProblemText.SetActive(false);
		UpdateLeaderboard();

        photoDestination = Path.Combine(Application.persistentDataPath, photoDestination);

        LeaderboardData.LeaderboardUpdateEvent += UpdateLeaderboard;
	}

	void OnDisable()
	{
		LeaderboardData.LeaderboardUpdateEvent -= UpdateLeaderboard;
		this.InviteFriendsRecord.gameObject.SetActive(false);
		foreach (Transform t in this.ScrollList)
		{
			t.gameObject.SetActive(false);
		}
	}

    void UpdateLeaderboard()
    {
	    // Goes ahead with a session or with more than one cached entry, so earlier records still
	    // show offline; otherwise the connection message appears.
	    if (GS.Authenticated || LeaderboardData.instance.HaveOtherRecordsForCurrentLocation())
	    {
			LoadingCircle.SetActive(true);
			InternetConection.SetActive(false);
			LoadRecords();
	    }
	    else
	    {
			InternetConection.SetActive(true);
			LoadingCircle.SetActive(false);
	    }
    }

    void LoadRecords()
    {
	    var leaderboards = LeaderboardData.instance.GetCurrentLeaderboard();
	    if (leaderboards == null)
	    {
		    LoadingCircle.SetActive(false);
		    // The problem text appears only when the first row isn't already visible, so a failed
		    // refresh leaves earlier rows on screen.
		    if(!this.ScrollList.GetChild(0).gameObject.activeInHierarchy)
			    ProblemText.SetActive(true);

		    return;
	    }
	    ProblemText.SetActive(false);
	    
	    // Height is 42 per entry plus 62; for example, 5 entries give 272.
	    this.PanelFitter.sizeDelta = new Vector2(this.PanelFitter.sizeDelta.x, leaderboards.Count * 42 + 62);

	    // Rows past the entry count are hidden; entries past the row count get no row.
	    for (int i = 0; i < this.ScrollList.childCount; i++)
	    {
		    if (i < leaderboards.Count)
		    {
			    this.ScrollList.GetChild(i).gameObject.SetActive(true);
		    }
		    else
		    {
			    this.ScrollList.GetChild(i).gameObject.SetActive(false);
		    }
	    }

	    this.InviteFriendsRecord.gameObject.SetActive(true);
	    // The invite row sits 50 units below the last shown row; ScrollList needs at least as many
	    // children as entries.
	    Vector2 newPosition = this.ScrollList.GetChild(leaderboards.Count - 1).GetComponent<RectTransform>().anchoredPosition;
	    newPosition.y -= 50;
	    this.InviteFriendsRecord.anchoredPosition = newPosition;
	    
	    LoadingCircle.SetActive(false);
    }
}
