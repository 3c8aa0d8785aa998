/*
 * Play makes the object grow by speedInc per frame up to maxSize, then shrink by speedDec back to
 * scale 1 and stop; scale stays clamped between 1 and maxSize, with z fixed at 1.
 */
using UnityEngine;

public class ZoomingAnimation : MonoBehaviour 
{

	public float speedInc;
	public float speedDec;
	public float maxSize;

	private bool isIncreasing;
	private bool isDecreasing;

	// Update is called once per frame
	void Update () 
	{
		if (isIncreasing)
			transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x + speedInc, 1, maxSize),
			                                   Mathf.Clamp(transform.localScale.y + speedInc, 1, maxSize),
			                                   1);
		else if (isDecreasing)
			transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x - speedDec, 1, maxSize),
			                                   Mathf.Clamp(transform.localScale.y - speedDec, 1, maxSize),
			                                   1);
		// Exact comparisons work here because Clamp returns the bound itself when a step
		// overshoots.
		if (transform.localScale.x == 1)
			isDecreasing = false;
		if (transform.localScale.x == maxSize)
		{
			isIncreasing = false;
			isDecreasing = true;
		}
	}

	public void Play()
	{
		isIncreasing = true;
		isDecreasing = false;
	}
}
