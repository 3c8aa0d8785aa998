/*
 * Fills one leaderboard row from LeaderboardData, using the row's place among its siblings as the
 * index. The row refreshes when it is enabled and on every leaderboard update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordEntry : MonoBehaviour {
	
	public RawImage photo;
	public Text name;
	public Text score;
	private Image panel;
	private Text rank;
	
	
	void Awake()
	{
		panel = GetComponent<Image>();
		// The first child must carry the rank Text; rank is sibling index plus one, set once.
		rank = transform.GetChild(0).GetComponent<Text>();
		rank.text = (transform.GetSiblingIndex()+1).ToString();
	}

	void OnEnable()
	{
		LeaderboardData.LeaderboardUpdateEvent += UpdateEntry;
		UpdateEntry();
	}

	void OnDisable()
	{
		LeaderboardData.LeaderboardUpdateEvent -= UpdateEntry;
	}
	private void UpdateEntry()
	{
		List<LeaderboardEntry> leaderboard = LeaderboardData.instance.GetCurrentLeaderboard();
		// A row past the leaderboard's end is hidden, as LeaderbordController hides it.
		if(leaderboard == null || transform.GetSiblingIndex() >= leaderboard.Count)
		{
			gameObject.SetActive(false);
			return;
		}
		LeaderboardEntry entry = leaderboard[transform.GetSiblingIndex()];
		photo.texture = entry.GetPhoto();
		name.text = entry.name;
		score.text = entry.score.ToString();
		// The player's own row, matched by facebookID, gets myRecordColor.
		if(entry.facebookID == SaveLoadData.instance.data.facebookID)
		{
			panel.color = LeaderboardData.instance.myRecordColor;
		}
		else
		{
			panel.color = LeaderboardData.instance.recordColor;
		}
	}
}
