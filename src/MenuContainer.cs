/*
 * Slides a UI panel vertically by sampling two AnimationCurves whose values are anchored y
 * positions over time. StartShowAnim and StartHideAnim set the state and a start time. Update then
 * moves the panel each frame until the curve's last key value is reached and the state becomes
 * Empty; a finished hide also deactivates the object. Game events only start hides, and only for
 * periods listed in deactivateIn.
 */
using UnityEngine;
using static GameController;

public class MenuContainer : MonoBehaviour
{
    public enum MenuState { Show, Hide, Empty }

    public AnimationCurve showAnimation;
    public AnimationCurve hideAnimation;
    public GamePeriod[] deactivateIn;
    public MenuState currentState;

    protected float startAnimTime;
    protected RectTransform rectTransform;
    /// <summary>
    /// True when the show curve ends lower than it starts, so showing moves the panel down; the end
    /// checks and the resume tests flip on it.
    /// </summary>
    protected bool showFromTop;


    //Set pos out of screen before start
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, showAnimation.Evaluate(0));
        //Recognize the type of animation: Pos Y-axis 100 -> 1000 or 1000 -> 100
        showFromTop = showAnimation.keys[showAnimation.length - 1].value < showAnimation.keys[0].value;

    }

    protected virtual void OnEnable()
    {
        GameController.StartGameEvent += ShowOrHide;
        GameController.MainMenuEvent += ShowOrHide;
        GameController.DeathEvent += ShowOrHide;
        GameController.PauseEvent += ShowOrHide;
        GameController.ResumeEvent += ShowOrHide;
    }
    protected virtual void OnDisable()
    {
        GameController.StartGameEvent -= ShowOrHide;
        GameController.MainMenuEvent -= ShowOrHide;
        GameController.DeathEvent -= ShowOrHide;
        GameController.PauseEvent -= ShowOrHide;
        GameController.ResumeEvent -= ShowOrHide;
    }

    protected virtual void Update()
    {
        switch (currentState)
        {
            case MenuState.Show:
                ShowAnim();
                break;

            case MenuState.Hide:
                HideAnim();
                break;
        }
    }


    private void ShowOrHide()
    {
        // Nothing here shows a panel; periods not in deactivateIn leave it as it is.
        foreach (GamePeriod period in deactivateIn)
        {
            if (GameController.instance.currentGamePeriod == period)
                StartHideAnim();
        }
    }


    //Executing show animation
    private void ShowAnim()
    {
        float counter = showAnimation.Evaluate(Time.time - startAnimTime);
        if (showFromTop)
        {
            // For a 1000 to 100 show curve, reaching 100 or less ends the show, and Empty stops
            // Update from moving the panel further.
            if (counter <= showAnimation.keys[showAnimation.length - 1].value)
            {
                counter = showAnimation.keys[showAnimation.length - 1].value;
                currentState = MenuState.Empty;
            }
        }
        else if (counter >= showAnimation.keys[showAnimation.length - 1].value)
        {
            counter = showAnimation.keys[showAnimation.length - 1].value;
            currentState = MenuState.Empty;
        }
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, showAnimation.Evaluate(Time.time - startAnimTime));
    }

    //Executing hide animation
    private void HideAnim()
    {
        float counter = hideAnimation.Evaluate(Time.time - startAnimTime);
        if (showFromTop)
        {
            if (counter >= hideAnimation.keys[hideAnimation.length - 1].value)
            {
                counter = hideAnimation.keys[hideAnimation.length - 1].value;
                currentState = MenuState.Empty;
                // Deactivating also runs OnDisable, so the panel stops listening to game events
                // until it is enabled again.
                gameObject.SetActive(false);
            }
        }
        else if (counter <= hideAnimation.keys[hideAnimation.length - 1].value)
        {
            counter = hideAnimation.keys[hideAnimation.length - 1].value;
            currentState = MenuState.Empty;
            gameObject.SetActive(false);
        }
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, hideAnimation.Evaluate(Time.time - startAnimTime));
    }


    //Method execution to continue show animation
    public void StartShowAnim()
    {
        currentState = MenuState.Show;

        if (showFromTop)
        {
            // A y already past the first key means the panel is partway, so the start time is
            // backdated by where that y falls on the curve. For example, 0.3 s found gives
            // startAnimTime = now − 0.3. Otherwise the curve runs from its start.
            if (rectTransform.anchoredPosition.y < showAnimation.keys[0].value)
                startAnimTime = Time.time - GetTimeRelativeToAnimation(showAnimation);
            else startAnimTime = Time.time;
        }
        else
        {
            if (rectTransform.anchoredPosition.y > showAnimation.keys[0].value)
                startAnimTime = Time.time - GetTimeRelativeToAnimation(showAnimation);
            else startAnimTime = Time.time;
        }
    }
    //Method execution to continue hide animation
    public void StartHideAnim()
    {
        currentState = MenuState.Hide;

        if (showFromTop)
        {
            // Mirrors the show case: for a panel shown from the top, a y above the hide curve's
            // first key means the hide is already under way.
            if (rectTransform.anchoredPosition.y > hideAnimation.keys[0].value)
                startAnimTime = Time.time - GetTimeRelativeToAnimation(hideAnimation);
            else startAnimTime = Time.time;
        }
        else
        {
            if (rectTransform.anchoredPosition.y < hideAnimation.keys[0].value)
                startAnimTime = Time.time - GetTimeRelativeToAnimation(hideAnimation);
            else startAnimTime = Time.time;
        }
    }

    //Method execution of definition time of animation by input position ... example: position 1040 will return 0.17 (seconds)
    private float GetTimeRelativeToAnimation(AnimationCurve curve)
    {
        Debug.Log("GetTimeRelativeToAnimation");
        float time = 0;
        // Steps through the curve in 0.01 s increments up to its last key time and returns the
        // first time whose value lies within 10 units of the current y. If the curve passes that y
        // twice, the earlier crossing wins.
        while (time < curve[curve.length - 1].time)
        {
            if (Mathf.Abs(curve.Evaluate(time) - rectTransform.anchoredPosition.y) <= 10)
            {
                return time;
            }
            time += 0.01f;
        }
        Debug.Log("GetTimeRelativeToAnimation: nothing find");
        // No match yields 0, so the animation replays from its start.
        return 0;
    }







}
