/*
 * Every waitTime seconds while the game layers are moving, asks CameraMover to shake by the
 * distance from this object to the player, with the player's x scaled by test. The loop starts on
 * enable and stops on disable, or stops for good once the tagged player object is gone.
 */
using UnityEngine;
using System.Collections;

public class Shaker : MonoBehaviour {

	public Transform player;
	public float waitTime;
	Coroutine coroutine;
	public float test;
	 
	void OnEnable() {
		coroutine = StartCoroutine (Shake ());
	}

	void Awake () {
		GameObject p = GameObject.FindGameObjectWithTag ("Player");
		if (p) player = p.transform;
	}
	
	IEnumerator Shake () {
		while (true) {
			yield return new WaitForSeconds (waitTime);
			if (GameController.instance.layerMovementSpeed != 0) {
				if (player == null) {
					StopCoroutine (coroutine);
					yield break;
				}
				CameraMover.instance.Shake (Vector2.Distance (transform.position, new Vector2 (player.position.x * test, player.position.y)));
			}
		}
		
	}
	
	void OnDisable(){
		StopAllCoroutines ();
	}
}
