/*
 * Counts layer-10 colliders inside this trigger. When the last one leaves while layers 0 and 10
 * still collide, it shows the wow text and adds avoid-crash mission progress. A leaving collider
 * tagged BigAirplane adds big-airplane progress as well. IsEnemyCollided reports whether any
 * layer-10 collider is still inside.
 */
using UnityEngine;

public class DistanceBonusDetect : MonoBehaviour
{
    public GameObject wowText;
    int enemyCount = 0;
    bool wasEnemyEnter = false;
   
    void Start() 
    {
        // Turns collision between layers 11 and 0 back on.
        Physics2D.IgnoreLayerCollision(11, 0, false);
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 10)
        {
            enemyCount++;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 10)
        {
            enemyCount--;
            if (enemyCount <= 0 && !Physics2D.GetIgnoreLayerCollision(0, 10))
            {
                wowText.SetActive(true);
                // The count is reset to zero so it cannot stay negative after extra exits.
                enemyCount = 0;
                MissionsController.instance.AddProgress(MissionsController.MissionType.AvoidCrash, 1);
                MissionsController.instance.AddProgress(MissionsController.MissionType.AvoidCrashInRound, 1);
                
                switch (col.tag)
                {
                    case "BigAirplane":
                        MissionsController.instance.AddProgress(MissionsController.MissionType.AvoidBigAirplane, 1);
                        MissionsController.instance.AddProgress(MissionsController.MissionType.AvoidBigAirplaneInRound, 1);
                        break;
                }
            }
        }
    }

    public bool IsEnemyCollided()
    {
        return enemyCount > 0;
    }

}
