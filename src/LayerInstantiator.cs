/*
 * Keeps a strip of random props going. Once the newest child reaches pointWhenNeedInstance.x, a
 * random prefab of the current location is added after it at a random gap taken from
 * distanceRange.
 */
using UnityEngine;

public class LayerInstantiator : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Reads the last child, so at least one child must already be placed in the scene.
        if(gameObject.transform.GetChild(gameObject.transform.childCount-1).position.x <= pointWhenNeedInstance.x)
        {
            InstantObject();
        }
	}

    void InstantObject()
    {
        GameObjectList objects = locationObjects[(int)GameController.instance.currentLocation];
        Vector3 lastPosition = transform.GetChild(transform.childCount - 1).localPosition;
        GameObject go = Instantiate(objects[Random.Range(0, objects.Length())], transform, false) as GameObject;
        // A last local x of 5 and distanceRange (2, 4) place the new prop between x 7 and 9, on
        // the same y and z.
        go.transform.localPosition = new Vector3(lastPosition.x + Random.Range(distanceRange.x, distanceRange.y), lastPosition.y, lastPosition.z);
    }


    [System.Serializable]
    public class GameObjectList
    {
        public GameObject[] objects;

        public GameObject this[int index]
        {
            get
            {
                return objects[index];
            }
        }

        public int Length()
        {
            return objects.Length;
        }
    }




    public Vector2 pointWhenNeedInstance;
    public Vector2 distanceRange;

    public GameObjectList[] locationObjects = new GameObjectList[2];
}
