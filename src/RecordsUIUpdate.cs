/*
 * Shows the saved best score for the current location, refreshing when enabled and whenever the
 * level changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordsUIUpdate : MonoBehaviour {

	private Text bestScoreText;

	void Awake()
	{
		bestScoreText = GetComponent<Text>();
	}
	void OnEnable()
	{
		SelectLevel.ChangeLevelEvent += UpdateBestScoreText;
		UpdateBestScoreText();
	}

	void OnDisable()
	{
		SelectLevel.ChangeLevelEvent -= UpdateBestScoreText;
	}

	private void UpdateBestScoreText()
	{
		bestScoreText.text = SaveLoadData.instance.data.records[GameController.instance.currentLocation].ToString();
	}
}
