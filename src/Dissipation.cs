/*
 * After StartDissipation, it waits startDelay and then, each frame, shrinks the x and y scale and
 * moves toward the given object. It destroys itself once the x scale falls below 0.005.
 */
using UnityEngine;

public class Dissipation : MonoBehaviour
{

	bool isDissipationStarted;
	GameObject colideObj;
	float startDissipation;

	[SerializeField]
	private static float speed = 0.017f * 10;
	[SerializeField]
	private static float movingSpeed = 5;
	[SerializeField]
	private static float startDelay = 0.05f;


	void Update()
	{
		if (isDissipationStarted && Time.time - startDissipation >= startDelay)
		{
			// The shrink is per frame, not per second. At 0.17 a frame, a scale of 1 drops below
			// 0.005 on the sixth frame.
			transform.localScale = new Vector3(transform.localScale.x - speed, transform.localScale.y - speed, transform.localScale.z);
			if (transform.localScale.x < 0.005)
			{
				Destroy(gameObject);
			}
			// Destroy takes effect after the frame, so this move still runs on the final frame.
			Vector3 movingToBalloon = colideObj.transform.position - gameObject.transform.position;
			transform.Translate(movingToBalloon * Time.deltaTime * movingSpeed);

		}

	}

	public void StartDissipation(GameObject go)
	{
		colideObj = go;
		isDissipationStarted = true;
		startDissipation = Time.time;
	}
}
