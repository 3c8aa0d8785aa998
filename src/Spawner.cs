/*
 * Spawns objects at a fixed x while a run is active: Update calls SpawnGOIfNeed, which draws an
 * object with GetRandomGameObject, asks GetInstantiatePosition for a clear y, then calls
 * SpawnNewGO. Spawned objects become children of this transform, and the spacing check and audio
 * handlers rely on that. GameController events start, pause, resume and stop the cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour
{
	public Vector2 spawnValues;

	/// <summary>
	/// Children at or left of this x are ignored by the spacing check.
	/// </summary>
	public float considerLine;

	public float startWait;
	public float increscentSpeed;
	public float minWaveWait;
	public float maxWaveWait;
	public float distanceBetweenObjects;
	public bool isSameObjectSpawn;
	
	protected float currentMaxWaveWait;
	
	protected float timeAfterLastSpawn;
    protected float timePauseStarted;
    protected bool isSpawn;
	protected float nextWave;
	
	protected int[] totalSpawnWeight;

	protected SaveLoadData.Location curLocation;

	protected GameObject previousGO, objectToSpawn;

	public SpawnableGO[] generalGO;
	public LocationGO[] locationGO;

	/// <summary>
	/// Weight tables: each object index appears spawnChance times and is shuffled once in Start;
	/// the location tables are indexed by the current location.
	/// </summary>
	protected List<byte> generalChance;
	protected List<byte>[] locationChance;
	/// <summary>
	/// Previous draw, added to the upper bound of the next random range.
	/// </summary>
	protected int lastRandom;

	public float waitIfIsntSpaceForInstance = 0.1f;

	[System.Serializable]
	public struct LocationGO
	{
		[SerializeField]
		public SpawnableGO[] gameObjects;
	}

	[System.Serializable]
	public struct SpawnableGO
	{
		public GameObject gameObject;
		public int spawnChance;
	}

	void Start()
	{
		isSpawn = false;
		generalChance = new List<byte>();
		for(byte i = 0; i < generalGO.Length; i++)
		{
			for (byte j = 0; j < generalGO[i].spawnChance; j++)
			{
				generalChance.Add(i);
			}
		}
		generalChance.Shuffle<byte>();
		locationChance = new List<byte>[locationGO.Length];
		for(int i = 0; i < locationGO.Length; i++)
		{
			locationChance[i] = new List<byte>();
			for (byte j = 0; j < locationGO[i].gameObjects.Length; j++)
			{
				for (byte z = 0; z < locationGO[i].gameObjects[j].spawnChance; z++)
				{
					locationChance[i].Add(j);
				}
			}
			locationChance[i].Shuffle<byte>();
		}
    }

	void OnEnable()
	{
		GameController.StartGameEvent += StartGameHandler;
		GameController.MainMenuEvent += MainMenuHandler;
		GameController.DeathEvent += DeathHandler;
		GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
	}
	
	void Update()
	{
		if (isSpawn)
		{
			SpawnGOIfNeed();
		}
	}

	protected void SpawnGOIfNeed()
	{
		if(Time.time - timeAfterLastSpawn >= nextWave)
		{
			if (!objectToSpawn)
            {
                objectToSpawn = GetRandomGameObject();
            }
            // If repeats are not allowed and the draw matches the last spawn, a fresh draw is
            // stored and checked on a later frame instead of spawning now.
            if (!isSameObjectSpawn && previousGO == objectToSpawn)
            {
                objectToSpawn = GetRandomGameObject();
                return;
            }
			Vector3 spawnPosition = Vector3.zero;
			if (!GetInstantiatePosition(objectToSpawn, ref spawnPosition))
			{
				// The same pending object is retried once waitIfIsntSpaceForInstance more seconds
				// have passed.
				nextWave = nextWave + waitIfIsntSpaceForInstance;
				return;
			}
			if (!SpawnNewGO(objectToSpawn, spawnPosition))
			{
				objectToSpawn = null;
				return;
			}
			previousGO = objectToSpawn;
			objectToSpawn = null;
			timeAfterLastSpawn = Time.time;
			// Example: maxWaveWait 3, minWaveWait 1 and increscentSpeed 0.5 give upper bounds of
			// 2.5, 2, 1.5 and then 1, which then holds; each wait is drawn between minWaveWait and
			// that bound.
			currentMaxWaveWait = Mathf.Clamp(currentMaxWaveWait - increscentSpeed, minWaveWait, maxWaveWait);
			nextWave = Random.Range(minWaveWait, currentMaxWaveWait);
		}
    }

	/// <summary>
	/// Parents the copy under the spawner so the spacing check and audio handlers see it; an
	/// override that returns false drops the pending choice.
	/// </summary>
	protected virtual bool SpawnNewGO(GameObject go, Vector3 spawnPosition)
	{
		go = Instantiate(go, spawnPosition, Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		return true;
	}
	/// <summary>
	/// Removes the span from bottomPoint to upperPoint from every free interval, splitting,
	/// trimming or dropping each one, then replaces the caller's list. Example: free (0,10) cut by
	/// (3,5) becomes (0,3) and (5,10).
	/// </summary>
	void CutIntervals(ref List<Vector2> listAvailable, float bottomPoint, float upperPoint)
	{
		var toReturn = new List<Vector2>(listAvailable);
		foreach (var interval in listAvailable)
		{
			if (bottomPoint == interval.x)
			{
				if (upperPoint < interval.y)
					toReturn.Add(new Vector2(upperPoint, interval.y));
				toReturn.Remove(interval);
			}
			else if (bottomPoint > interval.x && bottomPoint < interval.y)
			{
				toReturn.Add(new Vector2(interval.x, bottomPoint));
				if (upperPoint < interval.y)
					toReturn.Add(new Vector2(upperPoint, interval.y));
				toReturn.Remove(interval);
			}
			else if (bottomPoint < interval.x)
			{
				if (upperPoint >= interval.y)
					toReturn.Remove(interval);
				else if (upperPoint > interval.x)
				{
					toReturn.Add(new Vector2(upperPoint, interval.y));
					toReturn.Remove(interval);
				}
			}
		}
		listAvailable = toReturn;
	}

	/// <summary>
	/// Needs EnemyController and ObjectWithBoundary on the prefab. Starts from the allowed y range
	/// and, for each nearby child closer horizontally than distanceBetweenObjects, cuts out that
	/// child's height padded by the distance and by half the new object's height, so the remaining
	/// values are centres. Example: child y 2..4, distance 1 and half height 0.5 remove (0.5,5.5).
	/// Returns false when nothing is left.
	/// </summary>
	protected virtual bool GetInstantiatePosition(GameObject go, ref Vector3 pos)
	{
        var enemyController = go.GetComponent<EnemyController>();
		Bounds curBounds = go.GetComponent<ObjectWithBoundary>().GetBounds();
		var xPos = spawnValues.x;
		xPos -= curBounds.extents.x;
		List<Vector2> availableIntervals = new List<Vector2>();
		availableIntervals.Add(new Vector2(enemyController.rangePositionY.x, enemyController.rangePositionY.y));
		foreach (Transform child in transform)
		{
			if (child.position.x > considerLine)
			{
				var childBounds = child.GetComponent<ObjectWithBoundary>().GetBounds();
				var rightBoundsX = childBounds.max.x;
				if (xPos - rightBoundsX < distanceBetweenObjects)
				{
					var bottomPoint = childBounds.min.y - distanceBetweenObjects - curBounds.extents.y;
					var upperPoint = childBounds.max.y + distanceBetweenObjects + curBounds.extents.y;
					CutIntervals(ref availableIntervals, bottomPoint, upperPoint);
				}
			}
		}
		if (availableIntervals.Count == 0)
			return false;
		var index = Random.Range(0, availableIntervals.Count);
		Vector2 chosenInterval = availableIntervals[index];
		pos = new Vector2(spawnValues.x, Random.Range(chosenInterval.x, chosenInterval.y));
		return true;
	}

    /// <summary>
    /// nextWave starts at startWait to delay the first spawn; the location is captured here for the
    /// weight tables.
    /// </summary>
    protected virtual void StartGameHandler()
	{
		timeAfterLastSpawn = Time.time;
		currentMaxWaveWait = maxWaveWait;
		nextWave = startWait;
		isSpawn = true;
		curLocation = GameController.instance.currentLocation;
		objectToSpawn = null;
	}
	
	void MainMenuHandler()
	{
		isSpawn = false;
    }

	void DeathHandler()
	{
		foreach (Transform child in transform)
		{
			AudioSource au = child.gameObject.GetComponent<AudioSource>();
			if(au != null)
			{
				au.Stop();
			}
		}
		isSpawn = false;
    }

    void PauseHandler()
    {
        foreach (Transform child in transform)
        {
            AudioSource au = child.gameObject.GetComponent<AudioSource>();
            if (au != null)
            {
                au.Pause();
            }
        }
        isSpawn = false;
        timePauseStarted = Time.time;
    }

	protected virtual void ResumeHandler()
    {
        foreach (Transform child in transform)
        {
            AudioSource au = child.gameObject.GetComponent<AudioSource>();
            if (au != null)
            {
                au.Play();
            }
        }
        // Moves the last-spawn time forward by the pause length so paused time does not count.
        // Example: spawn at 10, pause at 12 and resume at 20 give 18, keeping the 2 seconds
        // already elapsed.
        timeAfterLastSpawn += Time.time - timePauseStarted;
        isSpawn = true;
    }

	void OnDisable()
	{
		GameController.StartGameEvent -= StartGameHandler;
		GameController.MainMenuEvent -= MainMenuHandler;
		GameController.DeathEvent -= DeathHandler;
		GameController.PauseEvent -= PauseHandler;
        GameController.ResumeEvent -= ResumeHandler;
    }

    /// <summary>
    /// Draws from the general table combined with the current location's table. Example: with 6
    /// general and 4 location entries, a draw of 1003 gives 3, a general index, while 7 gives
    /// location entry 1. With no location tables, only the general table is used.
    /// </summary>
    GameObject GetRandomGameObject()
	{
		GameObject go;
		int rand = Random.Range(0, 1000 + lastRandom);
		if (locationChance.Length != 0)
			rand %= (generalChance.Count + locationChance[(int)curLocation].Count);
		else
			rand %= generalChance.Count;
		lastRandom = rand;
		if (rand < generalChance.Count)
		{
			rand = generalChance[rand];
			go = generalGO[rand].gameObject;
		}
		else
		{
			rand = locationChance[(int)curLocation][rand - generalChance.Count];
			go = locationGO[(int)curLocation].gameObjects[rand].gameObject;
		}
		return go;
	}
}
