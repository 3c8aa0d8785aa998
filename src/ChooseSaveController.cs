/*
 * Shows a cloud save beside the device save so the player can pick one. ChangeData fills the cloud
 * texts from a GameSparks account response and the device texts from SaveLoadData. Each Choose
 * method passes the pick to Sync and plays the hide animation, and disabling the panel destroys
 * it.
 */
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;

public class ChooseSaveController : MonoBehaviour
{
	public Text cloudDistance;
	public Text cloudCoins;
	public Text cloudLocations;
	
	public Text deviceDistance;
	public Text deviceCoins;
    public Text deviceLocations;

	void OnDisable()
	{
		Destroy (gameObject);
	}
	
	public void ChangeData(AccountDetailsResponse response)
	{
		int distance = 0;
		if (response.ScriptData != null)
		{
			// Distance comes from the SyncData object in the script data; with no script data the
			// cloud distance shows 0.
			distance = System.Convert.ToInt32(response.ScriptData.GetGSData("SyncData").GetInt("Distance"));
		}
		cloudDistance.text = distance.ToString();
		cloudCoins.text = response.Currency1.ToString();

		int countLocations = 0;
		foreach (var good in response.VirtualGoods.BaseData)
		{
			try
			{
				// A virtual good counts as a location only if its key parses as a Location name;
				// any other key throws ArgumentException and is skipped.
				System.Enum.Parse(typeof (SaveLoadData.Location), good.Key);
				++countLocations;
			}
			catch (System.ArgumentException)
			{
			}
		}
		
		cloudLocations.text = countLocations.ToString();

		deviceDistance.text = SaveLoadData.instance.data.distance.ToString();
		deviceCoins.text = SaveLoadData.instance.data.coins.ToString();
		deviceLocations.text = SaveLoadData.instance.data.openedLocations.Count.ToString();
	}
	
	public void ChooseDevice()
	{
		Sync.instance.ChooseSave (Sync.ChooseSaveMode.Device);
		GetComponent<Animator>().Play("MenuHide");
	}

	public void ChooseCloud()
	{
		Sync.instance.ChooseSave (Sync.ChooseSaveMode.Cloud);
		GetComponent<Animator>().Play("MenuHide");
	}
}
