/*
 * Destroys all child objects whenever this component is disabled.
 */
using UnityEngine;

public class RemoveChildOnDeactivated : MonoBehaviour {

	void OnDisable()
	{
		for (int i = 0; i < transform.childCount; i++) {
			Destroy(transform.GetChild(i).gameObject);
		}
	}
}
