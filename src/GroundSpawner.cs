/*
 * Spawns location-specific fuel on a random timer alongside the base waves. It replaces placement
 * with a gap check: a new object goes at spawnValues only when the space from the newest child's
 * right edge is at least distanceBetweenObjects. A failed placement pushes back both the fuel
 * timer and the base wave. Pause time is added back on resume.
 */
using UnityEngine;

public class GroundSpawner : Spawner
{
    public GameObject[] fuels;
    public float startFuelWait;
    public float minFuelWait;
    public float maxFuelWait;
    float timeAfterLastFuelSpawn;
    float timeNextFuel; 

    void Update() 
    {
        if (isSpawn)
        {
            SpawnFuel();
            SpawnGOIfNeed();
        }
    }

    void SpawnFuel() 
    {
        if (Time.time - timeAfterLastFuelSpawn > timeNextFuel)
        {
            Vector3 position = Vector3.zero;
            // The fuels array must follow the order of the Location enum.
            GameObject curFuel = fuels[(int)curLocation];
            if (!GetInstantiatePosition(curFuel, ref position))
            {
                nextWave += waitIfIsntSpaceForInstance;
                timeNextFuel += waitIfIsntSpaceForInstance;
                return;
            }
            SpawnNewGO(curFuel, position);
            timeAfterLastFuelSpawn = Time.time;
            timeNextFuel = Random.Range(minFuelWait, maxFuelWait);
        }
    }

    protected override bool GetInstantiatePosition(GameObject go,ref Vector3 pos) 
    {
        // With no children, there is nothing to overlap.
        if (transform.childCount == 0)
        {
            pos = spawnValues;
            return true;
        }

        Bounds goColider = go.GetComponent<ObjectWithBoundary>().GetBounds();
        // The last child is treated as the most recent spawn. Both objects need
        // ObjectWithBoundary.
        Bounds lastChildColider = transform.GetChild(transform.childCount - 1).GetComponent<ObjectWithBoundary>().GetBounds();

        float leftBoundGo = (spawnValues.x - goColider.size.x);
        float rightBoundLastChild = (lastChildColider.center.x + lastChildColider.size.x);
        // Full sizes are used, not half extents. For example, spawnValues.x 20 with size 4 gives
        // 16, and a child at center 10 with size 3 gives 13. The gap of 3 fails when
        // distanceBetweenObjects is 5.
        if ((leftBoundGo - rightBoundLastChild) < distanceBetweenObjects)
            return false;

        pos = spawnValues;
        return true;
    }

    protected override void ResumeHandler()
    {
        base.ResumeHandler();
        // Moves the last-spawn time forward by the pause length.
        timeAfterLastFuelSpawn += Time.time - timePauseStarted;
    }

    protected override void StartGameHandler()
    {
        base.StartGameHandler();
        timeAfterLastFuelSpawn = Time.time;
        timeNextFuel = startFuelWait;
    }
}
