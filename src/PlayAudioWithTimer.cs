/*
 * Plays a clip at random intervals of waitTimeMin to waitTimeMax seconds. A game pause pauses both
 * the clip and the timer, and a death stops the timer.
 */
using UnityEngine;

public class PlayAudioWithTimer : MonoBehaviour 
{
    public AudioSource audioSource;
    public float waitTimeMin;
    public float waitTimeMax;

    private float nextPlaying;
    private float timePauseStarted;
    /// <summary>
    /// Records that a pause interrupted a clip, so ResumeHandler plays it again.
    /// </summary>
    bool isPlaying;
    bool playingGame;
    void Awake()
    {
        playingGame = true;
        isPlaying = false;
        nextPlaying = Time.time + Random.Range(waitTimeMin, waitTimeMax);
    }
	void Update () 
	{
        if (!playingGame)
        {
            return;
        }

		if (Time.time > nextPlaying)
		{
			audioSource.Play();
			nextPlaying = Time.time + Random.Range(waitTimeMin, waitTimeMax);
		}
	}

    void PauseHandler()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
            isPlaying = true;
        }

        playingGame = false;
        timePauseStarted = Time.time;
    }
    protected virtual void ResumeHandler()
    {
        if (isPlaying)
        {
            audioSource.Play();
            isPlaying = false;
        }

        playingGame = true;
        // Shifts the schedule by the length of the pause. Example: a clip due at 10, paused at 8
        // and resumed at 12 is rescheduled to 14, so it still has 2 seconds left.
        nextPlaying += Time.time - timePauseStarted;
    }

    void OnEnable()
    {
        GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
        GameController.DeathEvent += DeathHandler;
    }
    void OnDisable()
    {
        GameController.PauseEvent -= PauseHandler;
        GameController.ResumeEvent -= ResumeHandler;
        GameController.DeathEvent -= DeathHandler;
    }

    void DeathHandler()
    {
        // Only a later ResumeHandler restarts the timer.
        playingGame = false;
    }
}
