/*
 * Stacks UI elements vertically under a shared parent: in Awake each element can rescale its
 * height for the screen aspect and then places itself distance below its previous sibling.
 */
using UnityEngine;

public class UIVerticalLayout : MonoBehaviour 
{
	private static float baseAspectRatio = 1.77777778f;

	public bool isResizable;
	public float distance;

	private RectTransform rectTransform;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		if (isResizable)
			Resize();
		Positionate();
	}

	private void Resize()
	{
		float cameraAspectRatio = Camera.main.aspect;
		// Example: a 4:3 camera (1.333) gives 1.778 / 1.333 = 1.333, so the height grows by a
		// third; wider screens shrink it.
		float koef = baseAspectRatio / cameraAspectRatio;
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y * koef);
	}

	private void Positionate()
	{
		int curSiblingIndex = transform.GetSiblingIndex();
		if (curSiblingIndex == 0)
		{
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
		}
		else
		{
			// Example: a previous sibling at y -100 with height 50 and distance 10 places this one
			// at -160.
			var rectPrev = transform.parent.GetChild(curSiblingIndex - 1).GetComponent<RectTransform>();
			var startPointPrev = rectPrev.anchoredPosition.y;
			var endPointPrev = startPointPrev - rectPrev.sizeDelta.y;
			var startPointCurr = endPointPrev - distance;
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, startPointCurr);
		}
	}
}
