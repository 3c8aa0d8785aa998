/*
 * Adds timed bonus spawns on top of the base spawner's wave spawning. Each bonus is picked at
 * random, and after a successful spawn the next delay is drawn between minBonusWait and
 * maxBonusWait. When there is no room to place a bonus, both the base wave and the bonus timer are
 * pushed back. Time spent paused is added back on resume so the delay does not run during a pause.
 */
using UnityEngine;

public class CoinsAndBonusSpawner : Spawner
{
    public GameObject[] bonuses;
    public float startBonusWait;
    public float minBonusWait;
    public float maxBonusWait;
    public bool skipBonus;
    float timeAfterLastBonusSpawn;
    float timeNextBonus;

    void Update()
    {
        if (isSpawn)
        {
            SpawnBonus();
            SpawnGOIfNeed();
        }
    }

    void SpawnBonus()
    {
        // timeAfterLastBonusSpawn holds the time of the last spawn, so this checks the elapsed
        // time against the current delay.
        if (Time.time - timeAfterLastBonusSpawn > timeNextBonus)
        {
            Vector3 position = Vector3.zero;
            GameObject curBonus = bonuses[Random.Range(0, bonuses.Length)];
            // While a shield is held or active no other shield is spawned; the next frame picks
            // again.
            if (skipBonus && curBonus.CompareTag("Shield"))
            {
                return;
            }
            if (!GetInstantiatePosition(curBonus, ref position))
            {
                nextWave += waitIfIsntSpaceForInstance;
                timeNextBonus += waitIfIsntSpaceForInstance;
                return;
            }
            SpawnNewGO(curBonus, position);
            timeAfterLastBonusSpawn = Time.time;
            timeNextBonus = Random.Range(minBonusWait, maxBonusWait);
        }
    }

    protected override void ResumeHandler()
    {
        base.ResumeHandler();
        // Shifts the last-spawn time forward by the length of the pause.
        timeAfterLastBonusSpawn += Time.time - timePauseStarted;
    }

    protected override void StartGameHandler()
    {
        base.StartGameHandler();
        timeAfterLastBonusSpawn = Time.time;
        timeNextBonus = startBonusWait;
    }
}
