/*
 * Slides a mission panel up and down between a shown and a hidden anchored y, following
 * GameController events, and also runs the reward sequence for a finished mission set. Show and
 * Hide only set mustShow, and Update moves the panel one step per frame toward the chosen end. On
 * arrival, OnShow records the time. OnHide either deactivates the object or, when StartReward has
 * set updatingMission, raises UpdateMissionsEvent so mission views redraw and then slides back in.
 * Once the panel is shown and at rest during Play or MainMenu, it hides itself after
 * waitBeforeHide seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionContainer : MonoBehaviour 
{
    /// <summary>
    /// Raised from OnHide when a reward hide finishes, so subscribers can redraw for the new
    /// mission set.
    /// </summary>
    public delegate void UpdateMissions();
    public static event UpdateMissions UpdateMissionsEvent;

    /// <summary>
    /// Showing moves y down toward showPosition and hiding moves it up toward hidePosition, so
    /// showPosition must lie below hidePosition.
    /// </summary>
    public float showPosition;
    public float hidePosition;

    public float showSpeed;
    public float hideSpeed;

    public float waitBeforeHide;

    public Text coinsRewardText;
    public CanvasGroup rewardGroup;
    public CanvasGroup finishGroup;

    /// <summary>
    /// False while the panel is moving, and true once Update finds it resting at either end.
    /// </summary>
    public bool isStableState;

    Animator missionSetCompleatedAnim;
    AudioSource compleatedAudio;

    float timeShow;

    public bool mustShow;
    public bool updatingMission;
    public bool compleatedMissions;

    Vector3 newPosition;
    RectTransform rt;

    void Awake()
    {
        compleatedAudio = GetComponent<AudioSource>();
        rt = GetComponent<RectTransform>();
        missionSetCompleatedAnim = GetComponent<Animator>();
        compleatedMissions = false;
    }
    void OnEnable()
    {
        // Every enable starts a slide in, and the finish badge is set first so it is right while
        // the panel moves.
        ShowFinishGroup();

        GameController.StartGameEvent += Hide;
        // Starting a game or returning to the menu cancels a pending reward, so the next completed
        // hide deactivates the panel instead of reloading missions.
        GameController.StartGameEvent += DoNotUpdateMission;
        GameController.MainMenuEvent += Hide;
        GameController.MainMenuEvent += DoNotUpdateMission;

        GameController.DeathEvent += Show;
        GameController.PauseEvent += Show;
        GameController.ResumeEvent += Hide;

        timeShow = 0;
        isStableState = false;

        mustShow = true;
    }
    void OnDisable()
    {
        GameController.StartGameEvent -= Hide;
        GameController.StartGameEvent -= DoNotUpdateMission;
        GameController.MainMenuEvent -= Hide;
        GameController.MainMenuEvent -= DoNotUpdateMission;

        GameController.DeathEvent -= Show;
        GameController.PauseEvent -= Show;
        GameController.ResumeEvent -= Hide;

        missionSetCompleatedAnim.Play("Empty");
    }

    void ShowFinishGroup()
    {
        if (MissionsController.instance.CheckCompleatedAllSets())
        {
            finishGroup.alpha = 1;
        }
        else
        {
            finishGroup.alpha = 0;
        }
    }

    public void Show()
    {
        ShowFinishGroup();
        mustShow = true;
    }
    public void Hide()
    {
        mustShow = false;
    }
    public void DoNotUpdateMission()
    {
        updatingMission = false;
    }

    void Update()
    {
        // Moves toward whichever end mustShow selects; once the panel is there, it falls through
        // to the resting handler.
        if (mustShow && rt.anchoredPosition.y > showPosition)
        {
            ShowMoving();
        }
        else if (!mustShow && rt.anchoredPosition.y < hidePosition)
        {
            HideMoving();
        }
        else
        {
            OtherPeriodHandler();
        }
    }
    void OtherPeriodHandler()
    {
        if (GameController.instance.currentGamePeriod == GameController.GamePeriod.Play || GameController.instance.currentGamePeriod == GameController.GamePeriod.MainMenu)
        {
            // OnShow sets timeShow on arrival, so the wait counts from the moment the panel
            // stopped.
            if (Time.time - timeShow > waitBeforeHide)
            {
                Hide();
            }
        }
        isStableState = true;
    }

    void ShowMoving()
    {
        isStableState = false;
        newPosition = rt.anchoredPosition;
        // Example: y 200, showSpeed 400 and deltaTime 0.02 give 192. A step that passes
        // showPosition is clamped, so the equality check below can fire.
        newPosition.y -= showSpeed * Time.deltaTime;

        if (newPosition.y < showPosition)
        {
            newPosition.y = showPosition;
        }
        rt.anchoredPosition = newPosition;
        if (newPosition.y == showPosition)
        {
            OnShow();
        }
    }
    void HideMoving()
    {
        isStableState = false;
        newPosition = rt.anchoredPosition;
        newPosition.y += hideSpeed * Time.deltaTime;
        if (newPosition.y > hidePosition)
        {
            newPosition.y = hidePosition;
        }
        rt.anchoredPosition = newPosition;
        if (newPosition.y == hidePosition)
        {
            OnHide();
        }
    }

    public void OnShow()
    {
        timeShow = Time.time;
    }
    public void OnHide()
    {
        rewardGroup.alpha = 0;
        // Reward path: reset the animator, let the views load the new set, slide back in, then
        // clear the flag so the next hide deactivates the panel.
        if (updatingMission)
        {
            missionSetCompleatedAnim.Play("Empty");
            rewardGroup.alpha = 0;
            UpdateMissionsEvent();
            Show();
            updatingMission = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void StartReward(int coins)
    {
        // Marks the next completed hide as the point where missions are reloaded.
        updatingMission = true;

        compleatedAudio.Play();
        missionSetCompleatedAnim.Play("Reward");
        coinsRewardText.text = coins.ToString();
    }

    public void MissionCompleated()
    {
        compleatedMissions = true;

        compleatedAudio.Play();
        missionSetCompleatedAnim.Play("CompleatedAll");
    }
}
