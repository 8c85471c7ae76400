/*
 * Drives interstitial and rewarded-video ads through the ChartboostSDK static API, all at the
 * MainMenu location. Start attaches this component's handlers to the SDK's static events and
 * requests both ad types into the cache. LaunchBanner and LaunchVideo then show a cached ad or,
 * when none is ready, request one instead. OnDisable removes the same handlers. When a rewarded
 * video completes, the handler writes an unlock state and timestamp into the assigned Game object
 * and PlayerPrefs.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostManager : MonoBehaviour {

	/// <summary>
	/// Game whose key, startUnlockTimer and howManyUnlocks are written after a rewarded video
	/// completes; nothing in this class looks it up, so it must be assigned before that event
	/// fires.
	/// </summary>
	public Game gamescript;

	// Use this for initialization
	void Start () {
        // Handlers are attached before the first cache requests so that cache and failure events
        // from those requests reach this component.
        SetupDelegates();

        // Turns on the SDK's automatic caching; the two explicit requests below still fill the
        // MainMenu location at startup.
        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Shows the MainMenu interstitial when one is cached; otherwise this call shows nothing and
    /// only requests a cache, so a later call can succeed.
    /// </summary>
    public void LaunchBanner()
    {
        if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.MainMenu))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
        }
        else
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
        }
    }
    
    /// <summary>
    /// Same show-or-cache pattern for the rewarded video; the unlock is granted only in
    /// didCompleteRewardedVideo, not here.
    /// </summary>
    public void LaunchVideo()
    {
        if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.MainMenu))
        {
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
        }
        else
        {
            ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
        }
    }

    /// <summary>
    /// Every event subscribed here is removed in OnDisable, so the two lists must be edited
    /// together; the events are reached through the type name and are therefore static, and a
    /// handler left attached would keep running on this component.
    /// </summary>
    void SetupDelegates()
    {
        // Set UP deleagates
        // Listen to all impression-related events
        ChartboostSDK.Chartboost.didInitialize += didInitialize;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
        ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
        ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
        ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
        ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;
        ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCacheInPlay +=didCacheInPlay;
        ChartboostSDK.Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
        ChartboostSDK.Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
    }

    public void CacheBanner()
    {

    }

    public void CacheVideo()
    {

    }

    /// <summary>
    /// Start runs once per component, so after a disable and re-enable the handlers removed here
    /// are not attached again.
    /// </summary>
    void OnDisable()
    {
        // remove delegates
        ChartboostSDK.Chartboost.didInitialize -= didInitialize;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
        ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApps;
        ChartboostSDK.Chartboost.didClickMoreApps -= didClickMoreApps;
        ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
        ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
        ChartboostSDK.Chartboost.didFailToRecordClick -= didFailToRecordClick;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCacheInPlay -= didCacheInPlay;
        ChartboostSDK.Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
        ChartboostSDK.Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        ChartboostSDK.Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    #region Delegate Implementation

    /// <summary>
    /// Of the handlers below, only didCompleteRewardedVideo changes game or saved state; the rest
    /// are subscribed but do nothing.
    /// </summary>
    void didInitialize(bool status)
    {
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissInterstitial(CBLocation location)
    {
    }

    void didCloseInterstitial(CBLocation location)
    {
    }

    void didClickInterstitial(CBLocation location)
    {
    }

    void didCacheInterstitial(CBLocation location)
    {
    }

    void didDisplayInterstitial(CBLocation location)
    {
    }

    void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissMoreApps(CBLocation location)
    {
    }

    void didCloseMoreApps(CBLocation location)
    {
    }

    void didClickMoreApps(CBLocation location)
    {
    }

    void didCacheMoreApps(CBLocation location)
    {
    }

    void didDisplayMoreApps(CBLocation location)
    {
    }

    void didFailToRecordClick(CBLocation location, CBClickError error)
    {
    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissRewardedVideo(CBLocation location)
    {
    }

    void didCloseRewardedVideo(CBLocation location)
    {
    }

    void didClickRewardedVideo(CBLocation location)
    {
    }

    void didCacheRewardedVideo(CBLocation location)
    {
    }

    /// <summary>
    /// Rewards a finished video: sets the pref under gamescript.key to -1, stamps the unlock start
    /// time, and counts one more unlock.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        PlayerPrefs.SetInt(gamescript.key, -1);

        gamescript.startUnlockTimer = System.DateTime.Now;
        // The time is stored as DateTime.ToBinary, a long written as a decimal string, so it can
        // be read back with long.Parse and DateTime.FromBinary with its Kind kept.
        PlayerPrefs.SetString("PrefsTime", gamescript.startUnlockTimer.ToBinary().ToString());
        // The count is incremented in memory and then saved, so the Game field and the
        // howManyUnlocks pref stay equal; for example 2 becomes 3 in both.
        gamescript.howManyUnlocks = gamescript.howManyUnlocks + 1;
        PlayerPrefs.SetInt("howManyUnlocks", gamescript.howManyUnlocks);
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
    }

    void didCacheInPlay(CBLocation location)
    {
    }

    void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
    {
    }

    void didPauseClickForConfirmation()
    {
    }

    void willDisplayVideo(CBLocation location)
    {
    }
	
	#endregion
}
