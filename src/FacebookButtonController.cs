/*
 * Forwards UI button presses to the Sync singleton, one starting a friend invite and the other a
 * Facebook login, each after a debug log line.
 */
using UnityEngine;

public class FacebookButtonController : MonoBehaviour
{
	public void InviteFriends(){
		Debug.Log ("Button invite friends was pressed");
		Sync.instance.InviteFriends ();
	}

	public void LoginToFacebook(){
		Debug.Log ("Button invite friends was pressed");
		Sync.instance.FacebookLogin ();
	}
}
