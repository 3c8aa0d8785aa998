/*
 * On every enable, it shows the sprite for GameController's current location. If the array length
 * differs from the location count, it logs an error and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteOnLocation : MonoBehaviour
{
	public Sprite[] locationsSprites;
	private Image img;
	
    void OnEnable()
    {
    	if(locationsSprites.Length != GameController.instance.locationsCount)
		{
			Debug.LogError("ChangeSpriteOnLocation: amount of sprites doesn't match");
			return;
		}

		if (!img)
			img = GetComponent<Image>();

		img.sprite = locationsSprites[(int)GameController.instance.currentLocation];
    }
}
