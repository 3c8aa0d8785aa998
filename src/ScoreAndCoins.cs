/*
 * Shows one of four values in this Text. With isIncreased it counts up from zero using a step that
 * keeps doubling; otherwise the value is shown at once. InitVariable reloads the target on enable
 * and on money, level and cloud-load events.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreAndCoins : MonoBehaviour {

	public enum ScoreType {Score, Coins, HighScore, AllCoins};
	public ScoreType scoreType;
	[HideInInspector]
	public bool isIncreased;

	[HideInInspector]
	public float valPoints = 25f;
	[HideInInspector]
	public float valPerTime = 1f;
	/// <summary>
	/// The working copies are reset from valPoints and valPerTime on every InitVariable, so each
	/// count-up starts slowly.
	/// </summary>
	private float curValPoints = 25f;
	private float curValPerTime = 1f;
	private Text textComponent;
	private float endVal;
	private float curEndVal;
	private GameController GM;
	
	void OnEnable ()
	{
		SaveLoadData.MoneyWasChangedEvent += InitVariable;
		SelectLevel.ChangeLevelEvent += InitVariable;
		Sync.LoadFromCloudDoneEvent += InitVariable;
		InitVariable();
	}

	void OnDisable()
	{
		SaveLoadData.MoneyWasChangedEvent -= InitVariable;
		SelectLevel.ChangeLevelEvent -= InitVariable;
		Sync.LoadFromCloudDoneEvent -= InitVariable;
	}

	void Awake()
	{
		textComponent = GetComponent<Text>();
		GM = GameController.instance;
	}

	public void InitVariable()
	{
		switch(scoreType)
		{
		case ScoreType.Score:
			endVal = GM.score;
			break;
		case ScoreType.Coins:
			endVal = GameController.instance.coins;
			break;
		case ScoreType.AllCoins:
			endVal = SaveLoadData.instance.data.coins;
			break;
		case ScoreType.HighScore:
			// Without a GameController, FieldsLoc is used; a missing record keeps the previous
			// endVal and logs an error.
			SaveLoadData.Location location;
			if(GameController.instance)
			{
				location = GameController.instance.currentLocation;
			}
			else
			{
				location = SaveLoadData.Location.FieldsLoc;
			}
			if(SaveLoadData.instance.data.records.ContainsKey(location))
			{
				endVal = SaveLoadData.instance.data.records[location];
			}
			else
			{
				Debug.LogError("InitVariable: location " + location.ToString() + " doesn't have record");
			}
			break;
		}
		curEndVal = 0;
		curValPoints = valPoints;
		curValPerTime = valPerTime;
		if(!isIncreased)
		{
			textComponent.text = ((int)endVal).ToString();
		}
	}

	void Update () 
	{
		if(isIncreased)
		{
			if(curEndVal < endVal)
			{
				// A step that would pass the target lands exactly on it.
				if(curEndVal + curValPerTime > endVal)
				{
					curEndVal += endVal - curEndVal;
				}
				else
				{
					curEndVal += curValPerTime;
				}
				// Example with the defaults: it counts by 1 to 25, then by 2 until it passes 50,
				// then by 4, and so on.
				if(curEndVal >=curValPoints)
				{
					curValPoints *= 2;
					curValPerTime *= 2;
				}
			}
			textComponent.text = ((int)curEndVal).ToString();
		}
		
	}
}
