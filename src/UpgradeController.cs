/*
 * Drives the shop panel for five upgrades. Awake finds each upgrade's points panel, buy button
 * with its label and icon, and minus button, and stores them by upgrade type; OnEnable redraws
 * every panel from saved data, and OnDisable saves and syncs. Each upgrade has a bought level
 * (upgrades) and an equipped level (currentUpgrades): the plus button first re-equips owned levels
 * for free, then buys the next level, and the minus button unequips one level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour 
{
	public GameObject Shield;
	public GameObject Magnet;
	public GameObject CoinsX2;
	public GameObject Fuel;
	public GameObject Power;

	public int[] upgradePrices;

	public Sprite costPlusButtonSprite;
	public Sprite freePlusButtonSprite;
	public Sprite maxPlusButtonSprite;

	/// <summary>
	/// Highest level, taken from the number of point slots in the Shield panel and applied to every
	/// upgrade; upgradePrices needs at least this many entries.
	/// </summary>
	private int maxUpgrade;

	/// <summary>
	/// UI parts of one upgrade row; the constructor takes the points panel, buy button, label,
	/// minus button and then the icon, which differs from the field order.
	/// </summary>
	public class OneUpgradeUI
	{
		public UpgradePoints upgradePoints;
		public Button buttonScript;
		public Image buttonImage;
		public Button minusButtonScript;
		public Text buttonText;
		public OneUpgradeUI(UpgradePoints u, Button b, Text t, Button m, Image i)
		{
			upgradePoints = u;
			buttonScript = b;
			buttonText = t;
			minusButtonScript = m;
			buttonImage = i;
		}
	}

	private Dictionary<SaveLoadData.Upgrade, OneUpgradeUI> upgradesUIscr;

	void Awake()
	{
		// Logs an error and leaves upgradesUIscr unset if any root object is missing.
		if (!Shield || !Magnet || !CoinsX2 || !Fuel || !Power)
		{
			Debug.LogError("Some upgrade object is not attach.");
			return;
		}

		Dictionary<SaveLoadData.Upgrade, OneUpgradeUI> result;
		
		result = new Dictionary<SaveLoadData.Upgrade, OneUpgradeUI>();

		// Each row expects children named PointsPanel, BuyButton and MinusButton; the buy button's
		// first child holds the icon Image and its second the price Text.
		result.Add(SaveLoadData.Upgrade.Shield,
                   new OneUpgradeUI(Shield.transform.Find("PointsPanel").gameObject.GetComponent<UpgradePoints>(),
                                    Shield.transform.Find("BuyButton").gameObject.GetComponent<Button>(),
                                    Shield.transform.Find("BuyButton").GetChild(1).GetComponent<Text>(),
                                    Shield.transform.Find("MinusButton").gameObject.GetComponent<Button>(),
                                    Shield.transform.Find("BuyButton").GetChild(0).GetComponent<Image>()));

        result.Add(SaveLoadData.Upgrade.Magnet,
                   new OneUpgradeUI(Magnet.transform.Find("PointsPanel").gameObject.GetComponent<UpgradePoints>(),
                                    Magnet.transform.Find("BuyButton").gameObject.GetComponent<Button>(),
                                    Magnet.transform.Find("BuyButton").GetChild(1).GetComponent<Text>(),
                                    Magnet.transform.Find("MinusButton").gameObject.GetComponent<Button>(),
                                    Magnet.transform.Find("BuyButton").GetChild(0).GetComponent<Image>()));

        result.Add(SaveLoadData.Upgrade.CoinsX2,
                   new OneUpgradeUI(CoinsX2.transform.Find("PointsPanel").gameObject.GetComponent<UpgradePoints>(),
                                    CoinsX2.transform.Find("BuyButton").gameObject.GetComponent<Button>(),
                                    CoinsX2.transform.Find("BuyButton").GetChild(1).GetComponent<Text>(),
                                    CoinsX2.transform.Find("MinusButton").gameObject.GetComponent<Button>(),
                                    CoinsX2.transform.Find("BuyButton").GetChild(0).GetComponent<Image>()));

        result.Add(SaveLoadData.Upgrade.Fuel,
                   new OneUpgradeUI(Fuel.transform.Find("PointsPanel").gameObject.GetComponent<UpgradePoints>(),
                                    Fuel.transform.Find("BuyButton").gameObject.GetComponent<Button>(),
                                    Fuel.transform.Find("BuyButton").GetChild(1).GetComponent<Text>(),
                                    Fuel.transform.Find("MinusButton").gameObject.GetComponent<Button>(),
                                    Fuel.transform.Find("BuyButton").GetChild(0).GetComponent<Image>()));


        result.Add(SaveLoadData.Upgrade.Power,
                   new OneUpgradeUI(Power.transform.Find("PointsPanel").gameObject.GetComponent<UpgradePoints>(),
                                    Power.transform.Find("BuyButton").gameObject.GetComponent<Button>(),
                                    Power.transform.Find("BuyButton").GetChild(1).GetComponent<Text>(),
                                    Power.transform.Find("MinusButton").gameObject.GetComponent<Button>(),
                                    Power.transform.Find("BuyButton").GetChild(0).GetComponent<Image>()));

        upgradesUIscr = result;
		maxUpgrade = upgradesUIscr[SaveLoadData.Upgrade.Shield].upgradePoints.gameObject.transform.childCount;
	}

	void OnEnable()
	{
		foreach(var pair in SaveLoadData.instance.data.currentUpgrades)
		{
			UpdateUpgradePanel(pair.Key, pair.Value);
		}
	}

	/// <summary>
	/// Saves whenever the panel is disabled.
	/// </summary>
	void OnDisable()
	{
		SaveLoadData.instance.SaveAndSync();
    }

	/// <summary>
	/// value is the equipped level. The plus button is free while equipped is below bought,
	/// disabled with the max sprite once bought reaches maxUpgrade, and otherwise shows the price
	/// indexed by value; minus is enabled for any nonzero level.
	/// </summary>
	private void UpdateUpgradePanel(SaveLoadData.Upgrade name, int value)
	{
		upgradesUIscr[name].upgradePoints.SetUpgradePoints(value);

		if (SaveLoadData.instance.data.currentUpgrades[name] < SaveLoadData.instance.data.upgrades[name])
		{
			upgradesUIscr[name].buttonText.text = string.Empty;
			upgradesUIscr[name].buttonScript.interactable = true;
			upgradesUIscr[name].buttonImage.sprite = freePlusButtonSprite;
		}
		else if (SaveLoadData.instance.data.upgrades[name] >= maxUpgrade)
		{
			upgradesUIscr[name].buttonText.text = string.Empty;
			upgradesUIscr[name].buttonScript.interactable = false;
			upgradesUIscr[name].buttonImage.sprite = maxPlusButtonSprite;
		}
		else
		{
			// Example: with equipped and bought both at 2 and prices 100, 250, 500, the label
			// shows 500.
			upgradesUIscr[name].buttonText.text = upgradePrices[value].ToString();
			upgradesUIscr[name].buttonScript.interactable = true;
			upgradesUIscr[name].buttonImage.sprite = costPlusButtonSprite;
		}
		upgradesUIscr[name].minusButtonScript.interactable = value != 0;
	}

	public void OnPressMinusBtn(int upgradeID)
	{
		// The button passes the upgrade as an int that must match an Upgrade enum value.
		var type = (SaveLoadData.Upgrade)upgradeID;
		if (SaveLoadData.instance.data.currentUpgrades[type] <= 0)
			return;
		// Requests a change of -1 to the equipped level, then redraws from the stored result.
		SaveLoadData.instance.CurrentUpgradeUpdate(new KeyValuePair<SaveLoadData.Upgrade, int>(type, -1));
		UpdateUpgradePanel(type, SaveLoadData.instance.data.currentUpgrades[type]);
	}

	public void OnPressBtn(int upgradeID)
	{
		var type = (SaveLoadData.Upgrade)upgradeID;
		// Re-equipping a level already owned costs nothing.
		if ( SaveLoadData.instance.data.currentUpgrades[type] < SaveLoadData.instance.data.upgrades[type])
		{
			SaveLoadData.instance.CurrentUpgradeUpdate(new KeyValuePair<SaveLoadData.Upgrade, int>(type, 1));
			UpdateUpgradePanel(type, SaveLoadData.instance.data.currentUpgrades[type]);
			
		}
		else if ( SaveLoadData.instance.data.upgrades[type] < maxUpgrade )
		{
			// Charges the price of the next level, indexed by the bought level; for example,
			// bought 1 with prices 100, 250 charges 250. Nothing is redrawn or counted when
			// UpgradeUpdate returns false.
			if (SaveLoadData.instance.UpgradeUpdate(upgradePrices[SaveLoadData.instance.data.upgrades[type]], type))
			{
				UpdateUpgradePanel(type, SaveLoadData.instance.data.currentUpgrades[type]);
				// Every purchase counts toward BuyUpgrade; Magnet, Shield, Power and Fuel also
				// count toward their own mission, and CoinsX2 toward none.
				MissionsController.instance.AddProgress(MissionsController.MissionType.BuyUpgrade, 1);
				if (type == SaveLoadData.Upgrade.Magnet)
					MissionsController.instance.AddProgress(MissionsController.MissionType.BuyMagnetUpgrade, 1);
				else if (type == SaveLoadData.Upgrade.Shield)
					MissionsController.instance.AddProgress(MissionsController.MissionType.BuyShieldUpgrade, 1);
				else if (type == SaveLoadData.Upgrade.Power)
					MissionsController.instance.AddProgress(MissionsController.MissionType.BuyPowerUpgrade, 1);
				else if (type == SaveLoadData.Upgrade.Fuel)
					MissionsController.instance.AddProgress(MissionsController.MissionType.BuyFuelUpgrade, 1);
			}
		}
	}
}
