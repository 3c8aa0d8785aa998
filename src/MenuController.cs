/*
 * Switches between the play menu, animated by the Animator on this object, and the buy menu,
 * tracking which one is showing in isBuyMode.
 */
using UnityEngine;

public class MenuController : MonoBehaviour

{
    public static MenuController instance = null;

    private void Awake()
    {
        if (instance == null)
        {
            // Only the first instance is stored; later ones still run but are not reachable
            // through instance.
            instance = this;
        }
        playMenu = GetComponent<Animator>();
        isBuyMode = false;
    }

    public Animator buyMenu;
    private Animator playMenu;
    private bool isBuyMode;

    public void ShowMenu(string menuName)
    {
        switch (menuName)
        {
            case "PlayMenu":
                // Returning to the play menu only animates when the buy menu was open, so repeated
                // calls do nothing; unknown names are ignored.
                if(isBuyMode == true)
                {
                    isBuyMode = false;
                    playMenu.Play("ShowMenuArrow");
                    buyMenu.Play("BuyHide");
                    Debug.Log("MenuController: playMenu call");
                    break;
                }
                break;
            case "BuyMenu":
                isBuyMode = true;
                playMenu.Play("HideMenuArrow");
                buyMenu.gameObject.SetActive(true);
                Debug.Log("MenuController: buyMenu call");
                break;
        }
    }

    void DeactivatePlayBuyMenu()
    {
        buyMenu.gameObject.SetActive(false);
    }
}
