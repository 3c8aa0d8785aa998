/*
 * Plays or pauses a set of particle systems on each GameController event according to a per-event
 * flag: true plays them and false pauses them.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour
{
	public bool startGameActive;
	public bool mainMenuActive;
	public bool deathActive;
	public bool pauseActive;
    public bool resumeActive;

    /// <summary>
    /// All systems are switched together.
    /// </summary>
    public ParticleSystem[] particleSystems;

	/// <summary>
	/// Records whether the systems were last played, taken as true from Start, so a switch only
	/// acts when the state changes and repeated events do nothing.
	/// </summary>
	private bool isActive;
	
	void OnEnable()
	{
		GameController.StartGameEvent += StartGameHandler;
		GameController.MainMenuEvent += MainMenuHandler;
		GameController.DeathEvent += DeathHandler;
		GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
	}
	
	void Start()
	{
		isActive = true;
	}
	
	void StartGameHandler()
	{
		ParticlesSwich(startGameActive);
	}
	
	void MainMenuHandler()
	{
        ParticlesSwich(mainMenuActive);
	}
	
	void DeathHandler()
	{
        ParticlesSwich(deathActive);
	}
	
	void PauseHandler()
	{
        ParticlesSwich(pauseActive);
	}

    void ResumeHandler()
    {
        ParticlesSwich(resumeActive);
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
    /// Pause freezes the particles in place and Play continues them.
    /// </summary>
    private void ParticlesSwich(bool onParticle)
	{
		if (onParticle && !isActive)
		{
			for (int i = 0; i < particleSystems.Length; ++i)
				particleSystems[i].Play();
            isActive = true;
		}
		else if (!onParticle && isActive)
		{
			for (int i = 0; i < particleSystems.Length; ++i)
				particleSystems[i].Pause();
            isActive = false;
		}
	}

}
