/*
 * Shows the rating prompt on the main menu once the saved distance reaches a threshold stored in
 * PlayerPrefs under RateMenu; zero there means the prompt never shows again.
 */
using UnityEngine;

public class RateController : MonoBehaviour {

	public Transform canvas;
	public GameObject rateMenu;
	public int showAfterDistance;
	void Awake()
	{
		if(!PlayerPrefs.HasKey("RateMenu"))
		{
			PlayerPrefs.SetInt("RateMenu", showAfterDistance);
		}
		else
		{
			if(PlayerPrefs.GetInt("RateMenu") == 0)
				enabled = false;
		}
	}
	void OnEnable()
	{
		GameController.MainMenuEvent += ShowRateMenu;
	}
	void OnDisable()
	{
		GameController.MainMenuEvent -= ShowRateMenu;
	}
	public void ShowRateMenu()
	{
		if(PlayerPrefs.GetInt("RateMenu")!=0 &&
			PlayerPrefs.GetInt("RateMenu")<=SaveLoadData.instance.data.distance)
		{
			GameObject rm = Instantiate (rateMenu, canvas, false) as GameObject;
			// This interval lets RemindLater in the spawned menu raise the threshold.
			rm.GetComponent<RateButtons>().showAfterDistance = showAfterDistance;
		}
	}
}
