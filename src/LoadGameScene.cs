/*
 * Sets the quality level from screen width, then waits in turn for saved data, GameSparks
 * availability, the end of syncing and leaderboard loading before loading the game scene
 * asynchronously. Each of the later three waits runs alongside a timeout coroutine that can skip
 * ahead to loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameScene : MonoBehaviour
{
    public int lowResolution;
    public int hightResolution;
    public int scene;
    public int timeToStop;

    Coroutine doLoadingPlan;
    AsyncOperation async;
    private void Awake()
    {
        SetQuality();

        doLoadingPlan = StartCoroutine(DoLoadingPlan());
    }

    void SetQuality()
    {
        int width = Screen.width;
        // Narrower screens get higher level numbers. With lowResolution 720 and hightResolution
        // 1440, a width of 1080 gives level 1.
        if (width < lowResolution)
        {
            QualitySettings.SetQualityLevel(2, true);
        }
        else if (width < hightResolution)
        {
            QualitySettings.SetQualityLevel(1, true);
        }
        else
        {
            QualitySettings.SetQualityLevel(0, true);
        }
        Debug.Log("Quality set up to " + QualitySettings.GetQualityLevel());
    }
    IEnumerator DoLoadingPlan()
    {
        
        yield return new WaitForSecondsRealtime(0.05f);
        // This first wait has no timeout; it lasts until SaveLoadData reports loading done.
        yield return new WaitUntil(() => SaveLoadData.instance.isLoadDone == true);

        Coroutine restrictWaiting = StartCoroutine(RestrictWaiting(3));
        yield return new WaitUntil(() => GameSparks.Core.GS.Available == true);

        StopCoroutine(restrictWaiting);
        restrictWaiting = StartCoroutine(RestrictWaiting(2));
        yield return new WaitUntil(() => Sync.instance.isSyncContinued == false);

        StopCoroutine(restrictWaiting);
        restrictWaiting = StartCoroutine(RestrictWaiting(1.5f));
        LeaderboardData.instance.ForceLoad();
        yield return new WaitForSecondsRealtime(0.05f);
        yield return new WaitUntil(() => LeaderboardData.instance.countLoadingLeaderboard == 0);

        StopCoroutine(restrictWaiting);
        StartCoroutine(LoadScene());
    }
    IEnumerator RestrictWaiting(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("RestrictWaiting worked after " + time + " seconds");
        // On timeout the plan is stopped and the scene loaded, unless a ChooseSaveController
        // exists, in which case the plan keeps waiting.
        if (!FindObjectOfType<ChooseSaveController>())
        {
            StopCoroutine(doLoadingPlan);
            StartCoroutine(LoadScene());
        }
    }
    IEnumerator LoadScene()
    {
        // The null check keeps the plan and a timeout from both starting a load.
        if(async == null)
        {
            async = SceneManager.LoadSceneAsync(scene);

            while (!async.isDone)
            {
                yield return null;
            }
            // Stops any timeout still pending before this loader object is destroyed.
            StopAllCoroutines();
            Destroy(gameObject);
        }
    }

}
