using System.Collections;
using UnityEngine;

public class ShareAppLink : MonoBehaviour
{
	private bool isSharingProcessing = false;
	private bool isFocus = false;

	#region ShareAppLink
	/// <summary>
	/// Sends a plain-text Android share intent through a chooser, then stays busy until the app
	/// gets focus back.
	/// </summary>
	private IEnumerator ShareAppLinkWithFriends()
	{
		isSharingProcessing = true;

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Download \"Crazy Air Travel\" for free now! https://play.google.com/store/apps/details?id=com.Galrador.AirTravel");

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share with friends");
		currentActivity.Call("startActivity", chooser);

		// The chooser takes focus away from the game, but only after this call returns, so focus
		// counts as lost from here and regaining it marks the end of the share.
		isFocus = false;
		yield return new WaitUntil(() => this.isFocus == true);
		isSharingProcessing = false;
	}

	void OnApplicationFocus(bool focus)
	{
		isFocus = focus;
	}

	/// <summary>
	/// Ignores presses while a share is still open, so only one chooser is shown at a time.
	/// </summary>
	public void OnShareAppLink()
	{
		if (this.isSharingProcessing == false)
		{
			StartCoroutine(this.ShareAppLinkWithFriends());
		}
	}
	#endregion
}
