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
        foreach (TheMenu storeStruct in Menus)
        {
            switch (instance.currentGamePeriod)
            {
                case GamePeriod.Play:
                    if (storeStruct.startGameActive)
                    {
                        storeStruct.gameObject.SetActive(true);

                    }
                    else 
                        if(storeStruct.gameObject.activeSelf == true)
                        storeStruct.anim.Play("MenuHide");
                    
                    alphaBackgroundAnim.Play("MenuHide");
                    break;

                case GamePeriod.MainMenu:
                    if (storeStruct.mainMenuActive)
                    {
                        storeStruct.gameObject.SetActive(true);

                    }
                    else 
                        if (storeStruct.gameObject.activeSelf == true)
                        storeStruct.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;

                case GamePeriod.GameOver:
                    if (storeStruct.deathActive)
                    {
                        storeStruct.gameObject.SetActive(true);

                    }
                    else 
                        if (storeStruct.gameObject.activeSelf == true)
                        storeStruct.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;

                case GamePeriod.Pause:
                    if (storeStruct.pauseActive)
                    {
                        storeStruct.gameObject.SetActive(true);

                    }
                    else 
                        if (storeStruct.gameObject.activeSelf == true)
                        storeStruct.anim.Play("MenuHide");

                    alphaBackgroundAnim.gameObject.SetActive(true);
                    break;
            }
        }

    }






}
