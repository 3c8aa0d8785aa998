using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buy menu of a location that is not opened yet: its price, indexed by Location, and the buy
/// button.
/// </summary>
public class BuyLocation : MonoBehaviour
{
    public static BuyLocation instance = null;

    public int[] prices;
    public Text priceText;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void UpdatePriceText(int location)
    {
        priceText.text = prices[location].ToString();
    }

    public void Buy()
    {
        SaveLoadData.Location location = GameController.instance.currentLocation;
        // Too few coins leave the buy menu as it is.
        if (SaveLoadData.instance.BuyLocation(prices[(int)location], location))
        {
            SelectLevel.instance.ShowNeededMenu();
        }
    }
}
