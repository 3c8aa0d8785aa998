/*
 * Shows or hides the children of this object in response to GameController's static events. Each
 * event handler passes its own inspector flag to ShowOrHideMenu, which acts only when that flag
 * differs from the tracked visibility, so repeated events of the same kind do nothing. Showing
 * activates the children and turns their raycasts on. Hiding turns raycasts off and then either
 * plays the hide animation or, with no Animator, deactivates the children at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuShow : MonoBehaviour
{
    /// <summary>
    /// Whether the menu should be visible after each matching event; false hides it.
    /// </summary>
    public bool startGameActive, mainMenuActive, deathActive, pauseActive, resumeActive;

    Animator animator;
    /// <summary>
    /// Visibility as last set here; it starts false, so the first event whose flag is true shows
    /// the menu.
    /// </summary>
    bool isActive;


    private void OnEnable()
    {
        GameController.StartGameEvent += StartGameHandler;
        GameController.MainMenuEvent += MainMenuHandler;
        GameController.DeathEvent += DeathHandler;
        GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
    }


    void Start () {
        animator = GetComponent<Animator>();
	}
	
	void Update () {
		
	}

    void StartGameHandler() { ShowOrHideMenu(startGameActive); }
    void MainMenuHandler() { ShowOrHideMenu(mainMenuActive); }
    void DeathHandler() { ShowOrHideMenu(deathActive); }
    void PauseHandler() { ShowOrHideMenu(pauseActive); }
    void ResumeHandler() { ShowOrHideMenu(resumeActive); }


    private void OnDisable()
    {
        GameController.StartGameEvent -= StartGameHandler;
        GameController.MainMenuEvent -= MainMenuHandler;
        GameController.DeathEvent -= DeathHandler;
        GameController.PauseEvent -= PauseHandler;
        GameController.ResumeEvent -= ResumeHandler;
    }


    void ShowMenu()
    {
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(true);
            Image i = t.gameObject.GetComponent<Image>();
            if (i != null) { i.raycastTarget = true; }
        }
        if (animator != null) { animator.Play("MenuShow"); }
        isActive = true;
    }

    void HideMenu()
    {
        foreach (Transform t in transform)
        {
            Image i = t.gameObject.GetComponent<Image>();
            if (i != null) { i.raycastTarget = false; }
        }
        if (animator != null) { animator.Play("MenuHide"); }
        else { Deactivate(); }
        isActive = false;
    }

    void ShowOrHideMenu(bool show)
    {
        if (show && !isActive) { ShowMenu(); }
        else if (!show && isActive) { HideMenu(); }
    }

    void Deactivate()
    {
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(false);
        }
    }    
}
