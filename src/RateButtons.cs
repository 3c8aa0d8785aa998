using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class RateButtons : MonoBehaviour {
	public int showAfterDistance;
	public void NotRate()
	{
		PlayerPrefs.SetInt("RateMenu", 0);
		Destroy (gameObject);
	}

	public void RateNow()
	{
		PlayerPrefs.SetInt("RateMenu", 0);
		Application.OpenURL("market://details?id=com.example.airtravel");
		Destroy(gameObject);
	}
	public void RemindLater()
	{
		PlayerPrefs.SetInt("RateMenu", SaveLoadData.instance.data.distance+ showAfterDistance);
		Destroy (gameObject);
	}
}
