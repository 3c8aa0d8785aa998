/*
 * End-of-round menu. On the first frame in the Empty state after each enable, a coroutine waits
 * until the mission ID matches the saved one and the mission container is stable, then tries to
 * load an interstitial ad. If loading reports failure, or in the editor, the end buttons appear at
 * once. Otherwise they appear when the ad closes or fails to load, through events subscribed on
 * enable.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndMenuContainer : MenuContainer
{
    public MenuContainer endMenuButtons;
    public MissionContainer missionContainer;
    protected bool firstEmpty = true;

    protected override void Update()
    {
        base.Update();
        switch (currentState)
        {
            case MenuState.Empty:
                if (firstEmpty)
                {
                    StartCoroutine(MenuWasShown());
                    firstEmpty = false;
                }
                break;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The reset lets the coroutine start once per showing of the menu.
        firstEmpty = true;
        AdsController.instance.interstitial.OnAdFailedToLoad += ShowEndButtons;
        AdsController.instance.interstitial.OnAdClosed += ShowEndButtons;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        AdsController.instance.interstitial.OnAdFailedToLoad -= ShowEndButtons;
        AdsController.instance.interstitial.OnAdClosed -= ShowEndButtons;
    }

    /// <summary>
    /// The default parameters let this match the ad event signature and still be called with no
    /// arguments.
    /// </summary>
    public void ShowEndButtons(System.Object sender = null, EventArgs args = null)
    {
        endMenuButtons.gameObject.SetActive(true);
        endMenuButtons.StartShowAnim();
        AdsController.instance.ShowDoubleCoinsButton();
    }

    IEnumerator MenuWasShown()
    {
        yield return new WaitUntil(() => { return MissionsController.instance.missionID == SaveLoadData.instance.data.missionID; });
        yield return new WaitUntil(() => { return missionContainer.isStableState; });
        if(!AdsController.instance.LoadInterstitialAd())
        {
            ShowEndButtons();
        }
        else if(Application.isEditor)
        {
            ShowEndButtons();
        }
    }

}
