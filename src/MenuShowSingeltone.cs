/*
 * On each of the five GameController state events, walks Menus for the period GameController now
 * holds. It activates every menu flagged for that period and plays MenuHide on active ones that
 * are not. The dimming background is hidden during play and activated in the other three handled
 * periods; any other period changes nothing.
 */
using UnityEngine;
using static GameController;

public class MenuShowSingeltone : MonoBehaviour
{
    [System.Serializable]
    public struct TheMenu
    {
        public GameObject gameObject;
        public Animator anim;
        public bool startGameActive;
        public bool mainMenuActive;
        public bool deathActive;
        public bool pauseActive;
    }



    /// <summary>
    /// The flags pick the periods an entry is switched on in; in every other handled period, an
    /// active entry gets MenuHide played on its anim.
    /// </summary>
    public TheMenu[] Menus;
    public Animator alphaBackgroundAnim;

    private bool isActive;


    void OnEnable()
    {
        StartGameEvent += ShowOrHideMenu;
        MainMenuEvent += ShowOrHideMenu;
        DeathEvent += ShowOrHideMenu;
        PauseEvent += ShowOrHideMenu;
        ResumeEvent += ShowOrHideMenu;
    }

    void Start()
    {
        isActive = gameObject.activeSelf;
    }

    void OnDisable()
    {
        StartGameEvent -= ShowOrHideMenu;
        MainMenuEvent -= ShowOrHideMenu;
        DeathEvent -= ShowOrHideMenu;
        PauseEvent -= ShowOrHideMenu;
        ResumeEvent -= ShowOrHideMenu;
    }

    void ShowOrHideMenu()
    {
        Debug.Log("MenuShowSingle: stage " + instance.currentGamePeriod);
        foreach (TheMenu menu in Menus)
        {
            // The switch reads the period at event time, so ResumeEvent lands in whichever case
            // the period has become; there is no separate resume case.
            switch (instance.currentGamePeriod)
            {
                case GamePeriod.Play:
                    if (menu.startGameActive)
                    {
                        menu.gameObject.SetActive(true);

                    }
                    else 
                        if(menu.gameObject.activeSelf == true)
                        menu.anim.Play("MenuHide");
                    
                    // The background is handled inside the loop, once per menu, so an empty Menus
                    // array leaves it untouched.
                    alphaBackgroundAnim.Play("MenuHide");
                    break;

                case GamePeriod.MainMenu:
                    if (menu.mainMenuActive)
                    {
                        menu.gameObject.SetActive(true);

                    }
                    else 
                        if (menu.gameObject.activeSelf == true)
                        menu.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;

                case GamePeriod.GameOver:
                    if (menu.deathActive)
                    {
                        menu.gameObject.SetActive(true);

                    }
                    else 
                        if (menu.gameObject.activeSelf == true)
                        menu.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;

                case GamePeriod.Pause:
                    if (menu.pauseActive)
                    {
                        menu.gameObject.SetActive(true);

                    }
                    else 
                        if (menu.gameObject.activeSelf == true)
                        menu.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;
            }
        }

    }






}
