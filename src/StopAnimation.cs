/*
 * Freezes or unfreezes this object's Animator on death, pause and resume events according to a
 * per-event flag: true runs it at speed 1 and false sets speed 0.
 */
using UnityEngine;

public class StopAnimation : MonoBehaviour
{
	public bool deathActive;
	public bool pauseActive;
    public bool resumeActive;

	private Animator animator;
	private bool isActive;
	
	void OnEnable()
	{
		GameController.DeathEvent += DeathHandler;
		GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
    }
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		isActive = true;
	}
	
	void DeathHandler()
	{
		AnimationSwich(deathActive);
	}
	
	void PauseHandler()
	{
		AnimationSwich(pauseActive);
	}
	
    void ResumeHandler()
    {
        AnimationSwich(resumeActive);
    }

    void OnDisable()
	{
		GameController.DeathEvent -= DeathHandler;
		GameController.PauseEvent -= PauseHandler;
        GameController.ResumeEvent -= ResumeHandler;
    }
	
	/// <summary>
	/// isActive starts true in Awake and guards both branches, so repeated events with the same
	/// flag change nothing.
	/// </summary>
	private void AnimationSwich(bool onAnim)
	{
		if (onAnim && !isActive)
		{
			animator.speed = 1.0f;
            isActive = true;
		}
		else if (!onAnim && isActive)
		{
			animator.speed = 0.0f;
            isActive = false;
		}
	}
}
