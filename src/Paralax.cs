/*
 * Sets the object's y each frame to its starting y plus coeficient times the camera position
 * reported by CameraMover.
 */
using UnityEngine;

public class Paralax : MonoBehaviour 
{
    public float coeficient;

    Vector3 initPosition;
    CameraMover cm;
    Vector3 translate;

	void Awake ()
    {
        initPosition = transform.position;
        cm = Camera.main.gameObject.GetComponent<CameraMover>();
        translate = Vector3.zero;
	}
	void Update ()
    {
        float newY = initPosition.y + coeficient * cm.GetCameraPosition();

        translate.y = newY - transform.position.y;
        // Translating by the difference lands the object on newY; translate has only a y part.
        transform.Translate(translate);
	}
}
