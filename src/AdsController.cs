/*
 * Sends every ad request in the game to the ConsoliAds SDK, with each show method passing a fixed
 * placement index, and skips all of them once the stored IS_INAPP flag reads true. Other scripts
 * reach it through the lazily found Singleton Instance.
 */
using UnityEngine;

public class AdsController : Singleton<AdsController> {

    void Awake()
    {
        // Keeps the object alive across the scene reloads that restart a run, so Instance stays
        // valid afterwards.
        DontDestroyOnLoad(this);
    }

    public void SHOW_MAIN_MENU_AD() 
    {
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliAds.Instance.ShowBanner(0);
        }
    }

    public void SHOW_SELECTION_AD()
    {
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
	}

	public void SHOW_REWARDED_VIDEO_AD()
	{
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliAds.Instance.ShowRewardedVideo(1);
        }
	}

	public void SHOW_ON_PAUSE_AD()
	{
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliAds.Instance.ShowInterstitial(3);
        }
	}

	public void SHOW_GAME_EXIT_AD()
	{
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
	}

	public void HIDE_ADMOB_BANNER ()	
	{
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            ConsoliGSSUtills.hideBanner();
        }
	}
}
