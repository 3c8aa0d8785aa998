using UnityEngine;

public class CoinsAndBonusSpawner : Spawner
{
    public GameObject[] bonuses;
    public float startBonusWait;
    public float minBonusWait;
    public float maxBonusWait;
    float timeAfterLastBonusSpawn;
    float timeNextBonus;

}
