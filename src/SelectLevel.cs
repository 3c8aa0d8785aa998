/*
 * Moves the current location left or right and fires ChangeLevelEvent. It then locks the arrow and
 * play buttons for changingLevelDuration seconds, after which Update fires StopChangeLevelEvent
 * and unlocks them. ShowNeededMenu shows the play menu for an opened location and the buy menu
 * with a price otherwise, also after a cloud load.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {

	public float changingLevelDuration;
	public Button leftBtn;
	public Button rightBtn;
	public Button playBtn;

	public delegate void ChangeLevelEventHandler();
	public static event ChangeLevelEventHandler ChangeLevelEvent;
	public delegate void StopChangeLevelEventHandler();
	public static event StopChangeLevelEventHandler StopChangeLevelEvent;

	private float _changingLevelTime;
	private bool waitForStop;
	private GameController GM;
	public static SelectLevel instance = null;
	void Awake()
	{
		// The first instance is kept; later ones still work but aren't stored here.
		if(instance == null)
		{
			instance = this;
		}
		GM = GameController.instance;
		waitForStop = false;
	}
	void OnEnable()
	{
		Sync.LoadFromCloudDoneEvent += ShowNeededMenu;
	}

	void OnDisable()
	{
		Sync.LoadFromCloudDoneEvent -= ShowNeededMenu;
	}
	void Update()
	{
		// The buttons unlock only after the transition time has passed since the last change.
		if(waitForStop && Time.time - _changingLevelTime > changingLevelDuration)
		{
			waitForStop = false;
			StopChangeLevelEvent();
			playBtn.interactable = true;
			// An arrow stays disabled at the matching end of the range 0 to locationsCount-1.
			if((int)GM.currentLocation == 0) 
			{
				leftBtn.interactable = false;
			}
			else if((int)GM.currentLocation != 0)
			{
				leftBtn.interactable = true;
			}
			if((int)GM.currentLocation == GM.locationsCount-1)
			{
				rightBtn.interactable = false;
			}
			else if((int)GM.currentLocation != GM.locationsCount-1)
			{
				rightBtn.interactable = true;
			}
		}
	}
	public void NextLevel()
	{
		// Example: with 3 locations and current location 2, the next-level step is refused.
		if((int)GM.currentLocation + 1 < GM.locationsCount)
		{
			GM.currentLocation++;
			ChangeLevelEvent();
			leftBtn.interactable = false;
			rightBtn.interactable = false;
			playBtn.interactable = false;
			_changingLevelTime = Time.time;
			waitForStop = true;
			
			ShowNeededMenu();
		}
	}
	public void PrevLevel()
	{
		if((int)GM.currentLocation - 1 >= 0)
		{
			GM.currentLocation--;
			ChangeLevelEvent();
			leftBtn.interactable = false;
			rightBtn.interactable = false;
			playBtn.interactable = false;
			_changingLevelTime = Time.time;
			waitForStop = true;

			ShowNeededMenu();
		}
	}

	public void ShowNeededMenu()
	{
		// Locations that are not opened show the buy menu with that location's price.
		if(SaveLoadData.instance.data.openedLocations.Contains(GM.currentLocation))
		{
			MenuController.instance.ShowMenu("PlayMenu");
		}
		else
		{
			MenuController.instance.ShowMenu("BuyMenu");
			BuyLocation.instance.UpdatePriceText((int)GM.currentLocation);
		}
	}
}
