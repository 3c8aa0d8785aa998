/*
 * Spawns random prefabs inside a rectangle as children of this object, either one every waveWait
 * seconds or, in count mode, until goCount children exist.
 */
using UnityEngine;

public class TimeSpawner : MonoBehaviour 
{
	public GameObject[] gameObjects;
	public Vector3 spawnValues;
	public Vector2 spawnerAreaSize;
	public int goCount;
	public float waveWait;
	public bool createInPause;
	public bool timeMode;
	
	private float tempTime;
	
	void Start()
    {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Works out to createInPause or isMovementIncrescent being true.
		if ( createInPause || !createInPause && GameController.instance.isMovementIncrescent) 
		{
			if (timeMode)
			{
				// tempTime starts at zero, so the first timed spawn happens once Time.time exceeds
				// waveWait.
				if (Time.time - tempTime > waveWait)
				{
					SpawnObject();
					tempTime = Time.time;
				}
			}
			else if (transform.childCount < goCount)
			{
				SpawnObject();
			}
		}
	}

	void SpawnObject()
	{	
		Vector3 spawnPosition = new Vector3(Random.Range(spawnValues.x, spawnValues.x + spawnerAreaSize.x), Random.Range(spawnValues.y, spawnValues.y + spawnerAreaSize.y), spawnValues.z);
		Quaternion spawnRotation = Quaternion.identity;
		GameObject go = gameObjects[Random.Range(0, gameObjects.Length)];
		go = Instantiate(go, spawnPosition, spawnRotation) as GameObject;
		go.transform.parent = transform;
	}
}
