/*
 * Activates configured menu objects whenever GameController raises any of its five period events,
 * choosing them by the current game period. Every event goes to ShowMenus, which reads
 * GameController.instance.currentGamePeriod. For each entry listing that period, it activates the
 * GameObject and then starts its show animation.
 */
using UnityEngine;

public class MenusController : MonoBehaviour
{
    [System.Serializable]
    public struct Menu
    {
        public GameObject menu;
        public MenuContainer menuScript;

        public GameController.GamePeriod[] activateIn;

        /// <summary>
        /// Linear scan of activateIn; an empty array means the menu is never shown.
        /// </summary>
        public bool CheckShowInThisPeriod(GameController.GamePeriod currentGamePeriod)
        {
            for (int i = 0; i < activateIn.Length; i++)
            {
                if (currentGamePeriod == activateIn[i]) { return true; }
            }
            return false;
        }
    }

    public Menu[] menus;

   private void OnEnable()
    {
        GameController.StartGameEvent += ShowMenus;
        GameController.MainMenuEvent += ShowMenus;
        GameController.DeathEvent += ShowMenus;
        GameController.PauseEvent += ShowMenus;
        GameController.ResumeEvent += ShowMenus;
    }

    private void OnDisable()
    {
        GameController.StartGameEvent -= ShowMenus;
        GameController.MainMenuEvent -= ShowMenus;
        GameController.DeathEvent -= ShowMenus;
        GameController.PauseEvent -= ShowMenus;
        GameController.ResumeEvent -= ShowMenus;
    }

    void ShowMenus()
    {
        // This only activates; menus whose periods do not match are left as they are.
        for (int i = 0; i < menus.Length; i++)
        {
            if (menus[i].CheckShowInThisPeriod(GameController.instance.currentGamePeriod))
            {
                menus[i].menu.SetActive(true);
                menus[i].menuScript.StartShowAnim();
            }
        }
    }
}
