/*
 * Spawns a marker line for each leaderboard record as the player's score comes near it during a
 * run. Init runs on each start-game event. It takes the current location's list, which
 * LeaderboardData sorts highest first, and starts at the last and lowest entry. Each frame, the
 * record at the index is instantiated as a child once the player is within instantScoreDifference
 * points of it, and the index then moves up toward higher scores.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendLineRecordsController : MonoBehaviour
{
	public GameObject lineRecordPrefab;
	public GameObject myLineRecordPrefab;
	public int instantScoreDifference;
	[HideInInspector]
	public float distancePerOneScore;
	public float lineDistanceCollide;
	private bool recordsExist;
	private int currentRecordID;
	private List<LeaderboardEntry> recordsList;
	private float initXPosition;

	void OnEnable()
	{
		GameController.StartGameEvent += Init;
	}

	void OnDisable()
	{
		GameController.StartGameEvent -= Init;
	}
	
	public void Init()
	{
		recordsList = LeaderboardData.instance.leaderboards[GameController.instance.currentLocation];
		currentRecordID = recordsList.Count - 1;
		// Index Count - 1 must be above 0, so with one entry or none no lines spawn in this run.
		recordsExist = currentRecordID > 0;
		// Maps the spawn gap to 800 local units; for example, instantScoreDifference 100 gives 8
		// units per point.
		distancePerOneScore = 800f / instantScoreDifference;
		initXPosition = this.lineRecordPrefab.transform.localPosition.x;
	}
	
	void Update()
	{
		this.ManageCreatingNewLineRecord();
	}
	
	void ManageCreatingNewLineRecord()
	{
		if (this.recordsExist && this.CheckRecordsList())
		{
			// Records scoring below 1 are passed over without a line.
			if (this.recordsList[this.currentRecordID].score < 1)
			{
				--this.currentRecordID;
			}
			else
			{
				if ((this.recordsList[this.currentRecordID].score - GameController.instance.score) < instantScoreDifference)
				{
					GameObject linePrefab;
					if (this.recordsList[this.currentRecordID].userID == SaveLoadData.instance.data.userID)
					{
						linePrefab = Instantiate (myLineRecordPrefab, this.transform, false) as GameObject;
					}
					else
					{
						linePrefab = Instantiate (lineRecordPrefab, this.transform, false) as GameObject;
					}
					linePrefab.transform.SetAsFirstSibling();
					linePrefab.GetComponent<LineRecordController>().Init(this.recordsList[this.currentRecordID], this.distancePerOneScore, GameController.instance.score, CountCloseLine());
					--this.currentRecordID;
				}
			}
		}
	}

	/// <summary>
	/// Walks the children from index 0, where SetAsFirstSibling puts the newest line. It counts
	/// while a child's x plus lineDistanceCollide times (count + 1) exceeds the start x, and stops
	/// at the first child that fails. Example: spacing 30, start 0, children at -10, -50 and -200
	/// give 2. The count pushes the new line's photo down so it doesn't overlap.
	/// </summary>
	private int CountCloseLine()
	{
		int count = 0;
		if (this.transform.childCount > 0)
		{
			for (int i = 0; i < this.transform.childCount; i++)
			{
				if (this.transform.GetChild(i).localPosition.x +  lineDistanceCollide * (count + 1) > this.initXPosition)
				{
					count++;
				}
				else
				{
					break;
				}
			}
		}
		return count;
	}

	private bool CheckRecordsList()
	{
		if (this.currentRecordID < 0)
		{
			this.recordsExist = false;
			return false;
		}
		if (this.currentRecordID < 0)
		{
			this.recordsExist = false;
			return false;
		}
		return true;
	}
}
