/*
 * Shows a level as a row of child Images: the first u get the filled sprite and the rest the empty
 * one; a u above the child count only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePoints : MonoBehaviour 
{
	public Sprite empty;
	public Sprite filled;
	public void SetUpgradePoints(int u)
	{
		if (u > transform.childCount)
		{
			Debug.LogError("Upgrade points is not enough");
			return;
		}
		for (int i = 0; i < u; i++)
		{
			transform.GetChild(i).GetComponent<Image>().sprite = filled;
		}
		for (int i = u; i < transform.childCount; i++ )
		{
			transform.GetChild(i).GetComponent<Image>().sprite = empty;
		}
	}
}
