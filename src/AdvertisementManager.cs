/*
 * Routes every ad in the game through one object that loads interstitials and rewarded videos from
 * several networks at start-up and later shows the first one that reports ready. Each public Show
 * entry method tries a fixed order of providers and returns at the first one that shows. The
 * rewarded entries fall back to NoAdsAtTheMoment when every provider declines. Every reward
 * callback, whatever network raises it, ends in Reward, which hands the reward to the manager of
 * the active scene. Several providers request a new ad by themselves after one closes or
 * completes.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AudienceNetwork;
using AudienceNetwork.Utility;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using AdColony;
using UnityEngine.Events;

/// <summary>
/// Single shared instance: it is assigned only in Start, so other scripts that read instance before
/// this object's Start has run see null.
/// </summary>
public class AdvertisementManager : MonoBehaviour
{

    //----------------------------------------------------------------------------------------------------------------------
    //Attributes

	#region - Attributes -

    public static AdvertisementManager instance;


    /// <summary>
    /// Used only by the entrance placement. Each request replaces it with a new object.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd adMob_Interstitial_1;
    /// <summary>
    /// Used only by the placement shown after a number of games. It is rebuilt the same way as slot
    /// 1.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd adMob_Interstitial_2;

    /// <summary>
    /// Holds RewardBasedVideoAd.Instance, so it is one shared object that is reloaded each time
    /// rather than rebuilt. All three rewarded entries use it.
    /// </summary>
    private RewardBasedVideoAd adMob_RewardedVideo_1;
	
    /// <summary>
    /// Facebook slots 1 and 2 match the entrance and after-games placements, the same as the AdMob
    /// pair.
    /// </summary>
    private AudienceNetwork.InterstitialAd facebook_Interstitial_1;
    private AudienceNetwork.InterstitialAd facebook_Interstitial_2;

	/// <summary>
	/// One Facebook rewarded slot for each rewarded entry: 1 for refuel, 2 for unlock wheel, 3 for
	/// unlock color.
	/// </summary>
	private AudienceNetwork.RewardedVideoAd facebook_Rewarded_Video_1;
    private AudienceNetwork.RewardedVideoAd facebook_Rewarded_Video_2;
    private AudienceNetwork.RewardedVideoAd facebook_Rewarded_Video_3;


    /// <summary>
    /// Holds the ad delivered by OnRequestInterstitial. Null means there is nothing to show: it
    /// starts null and is set back to null when the ad expires.
    /// </summary>
    private AdColony.InterstitialAd AdColonyInterstitial;
    //----------------------------------------

    [Header("Interstitials ID")]
    [Header("AdMob")]
    public string AdMobInterstitialID_1;
    public string AdMobInterstitialID_2;

    public string AdMobRewardedVideoID_1;
    
    /// <summary>
    /// Set by the AdMob reward event and consumed in Update, so AdMob rewards are handed out from
    /// the frame loop rather than inside the ad event handler.
    /// </summary>
    private bool shouldRewardUser = false;

    //---------------------------------------

    [Header("Facebook")]
	public string FacebookInterstitialID_1;
    public string FacebookInterstitialID_2;
    public string FacebookRewardedID_1;
    public string FacebookRewardedID_2;
    public string FacebookRewardedID_3;

    //--------

    [Header("Unity")]
    public string UnityGameId;
    //---------------------------

    [Header("AdColony")]
    public string AdColonyAppID;
    public string AdColonyZoneID;
    //----------------------------------------

    private bool AdMobRewardBasedEventHandlersSet = false;

    /// <summary>
    /// Set by each Facebook ad's load callback and cleared as soon as that ad is shown. The Show
    /// methods use these flags in place of a library readiness check.
    /// </summary>
    private bool isFacebookInterstitial_1_Loaded = false;
    private bool isFacebookInterstitial_2_Loaded = false;

    private bool isFacebookRewarded_1_Loaded = false;
    private bool isFacebookRewarded_2_Loaded = false;
    private bool isFacebookRewarded_3_Loaded = false;


	#endregion
   
    #region - Built In Methods -

    /// <summary>
    /// Registers handlers and starts a load for every network once, at start-up. Ads are then
    /// refreshed by their own close or complete callbacks.
    /// </summary>
    private void Start()
    {
        //-------------------------------------------------------------------------------

        instance = this;
        // Keeps this object, and the SDK callbacks bound to it, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        //-------------------------------------------------------------------------------

        SetupChartboostHandlers();

        RequestAdmobInterstitial_1();
        RequestAdmobInterstitial_2();
        
		RequestAdMobReward_1();

		//------------
		
		RequestFacebookInterstitial_1();
        RequestFacebookInterstitial_2();

        RequestFacebookRewarded_1();
        RequestFacebookRewarded_2();
        RequestFacebookRewarded_3();
        //--------------------------------------------
        AdColonyHandlers();
        // Runs after AdColonyHandlers, so OnConfigurationCompleted is already subscribed when
        // configuration finishes and can request the first ad.
        ConfigureAdColony();
        //--------------------------------------------

        InitializeAppLovin();

        InitializeUnityAds();
    }


    private void Update()
    {
        // Checked once per frame. The flag is cleared after Reward, so each AdMob reward event
        // gives one reward.
        if (shouldRewardUser)
        {
            Reward();
            shouldRewardUser = false;
        }
    }


    /// <summary>
    /// Chooses the receiver by comparing the active scene's name with the three known scene names.
    /// In any other scene the reward is silently dropped.
    /// </summary>
    public void Reward()
    {
        if (SceneManager.GetActiveScene().name == ReferencesScript.GAME_SCENE)
            GameManager.instance.Reward();
        else if (SceneManager.GetActiveScene().name == ReferencesScript.BONUS_SCENE)
            BonusGameManager.instance.Reward();
        else if (SceneManager.GetActiveScene().name == ReferencesScript.MAIN_SCENE)
            MainMenuScript.instance.GiveReward();

    }

    /// <summary>
    /// Uses the same scene dispatch as Reward. It is called only by the rewarded entries, after all
    /// their providers have declined.
    /// </summary>
    public void NoAdsAtTheMoment()
    {
        if (SceneManager.GetActiveScene().name == ReferencesScript.GAME_SCENE)
            GameManager.instance.NoAdsMethod();
        else if (SceneManager.GetActiveScene().name == ReferencesScript.BONUS_SCENE)
            BonusGameManager.instance.NoAdsMethod();
        else if (SceneManager.GetActiveScene().name == ReferencesScript.MAIN_SCENE)
            MainMenuScript.instance.NoAdsMethod();
    }

    #endregion
    //----------------------------------------------------------------------------------------------------------------------
    //Interstitial Methods

    #region -  Interstitial Methods -
    public void DestroyInterstitials()
    {
        // Releases both AdMob interstitials and all five Facebook ads without requesting
        // replacements. The AdMob rewarded video, AdColony, Chartboost, AppLovin and Unity Ads are
        // not touched.
        DestroyAdmobInterstitial_1();
        DestroyAdmobInterstitial_2();
		
		DestroyFacebookInterstitial_1();
        DestroyFacebookInterstitial_2();

        DestroyFacebookRewarded_1();
        DestroyFacebookRewarded_2();
        DestroyFacebookRewarded_3();

       
       
    }

    //-----------------------------------------------------------------------------------------
    //Admob

    private void RequestAdmobInterstitial_1()
    {
        // A fresh object is built on every request, so the close handler below is attached once to
        // each new object.
        adMob_Interstitial_1 = new GoogleMobileAds.Api.InterstitialAd(AdMobInterstitialID_1);

        AdRequest request = new AdRequest.Builder().Build();
        adMob_Interstitial_1.LoadAd(request);

        // When the ad closes, this handler destroys it and requests a replacement. Each shown
        // interstitial is therefore followed by a newly loaded one.
        adMob_Interstitial_1.OnAdClosed += AdMob_Insterstitial_1_OnAdClosed;
    }

    private bool ShowAdmobInterstitial_1()
    {
        // Returns false while the ad is still loading, which lets the caller fall through to the
        // next provider.
        if (adMob_Interstitial_1.IsLoaded())
        {
            adMob_Interstitial_1.Show();
            return true;
        }
        return false;
    }

    private void DestroyAdmobInterstitial_1()
    {
        if (adMob_Interstitial_1 != null)
            adMob_Interstitial_1.Destroy();
    }

    void AdMob_Insterstitial_1_OnAdClosed(object sender, EventArgs e)
    {
        DestroyAdmobInterstitial_1();
        RequestAdmobInterstitial_1();
    }
    //------
    private void RequestAdmobInterstitial_2()
    {
        adMob_Interstitial_2 = new GoogleMobileAds.Api.InterstitialAd(AdMobInterstitialID_2);

        AdRequest request = new AdRequest.Builder().Build();
        adMob_Interstitial_2.LoadAd(request);

        adMob_Interstitial_2.OnAdClosed += AdMob_Insterstitial_2_OnAdClosed;
    }

    private bool ShowAdmobInterstitial_2()
    {
        if (adMob_Interstitial_2.IsLoaded())
        {
            adMob_Interstitial_2.Show();
            return true;
        }
        return false;
    }

    private void DestroyAdmobInterstitial_2()
    {
        if (adMob_Interstitial_2 != null)
            adMob_Interstitial_2.Destroy();
    }

    void AdMob_Insterstitial_2_OnAdClosed(object sender, EventArgs e)
    {
        DestroyAdmobInterstitial_2();
        RequestAdmobInterstitial_2();

    }
    //---------------------------------------------------------------------------------------------------------------
    //Admob RewardedVideo
    
    private void RequestAdMobReward_1()
    {
        // Stores the shared instance, then loads into it. The same object serves every later
        // reload.
        adMob_RewardedVideo_1 = RewardBasedVideoAd.Instance;
        RequestAdmobReward_1();

    }


    private void RequestAdmobReward_1()
    {
        AdRequest request = new AdRequest.Builder()
             .Build();
        // The ad unit ID goes with each load call, not with the object's construction.
        adMob_RewardedVideo_1.LoadAd(request, AdMobRewardedVideoID_1);

        if (!AdMobRewardBasedEventHandlersSet)
        {
            adMob_RewardedVideo_1.OnAdRewarded += AdMob_RewardedVideo_1_OnAdRewarded;
            adMob_RewardedVideo_1.OnAdClosed += AdMob_RewardedVideo_1_OnAdClosed;

            AdMobRewardBasedEventHandlersSet = true;
        }
    }

    /// <summary>
    /// Reloads on every close, whether or not the video earned a reward, so the next rewarded entry
    /// has a video ready.
    /// </summary>
    private void AdMob_RewardedVideo_1_OnAdClosed(object sender, EventArgs e)
    {
        RequestAdmobReward_1();
    }

    /// <summary>
    /// Only raises the flag; Update calls Reward on the next frame.
    /// </summary>
    private void AdMob_RewardedVideo_1_OnAdRewarded(object sender, GoogleMobileAds.Api.Reward e)
    {
        shouldRewardUser = true;
    }

    

    private bool ShowAdmobRewardedVideo_1()
    {
        if (adMob_RewardedVideo_1.IsLoaded())
        {
            adMob_RewardedVideo_1.Show();
            return true;
        }
        else
            return false;
    }
    //----------------------------------------------------------------------------------------------------------------------
    //Facebook Interstitial

    private void RequestFacebookInterstitial_1()
    {
        // Each request builds a new Facebook object and registers it with this GameObject before
        // wiring its callbacks.
        facebook_Interstitial_1 = new AudienceNetwork.InterstitialAd(FacebookInterstitialID_1);
        facebook_Interstitial_1.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        facebook_Interstitial_1.interstitialAdDidLoad = (delegate () {

            isFacebookInterstitial_1_Loaded = true;
        });

        // When the ad closes, it is disposed and the slot is rebuilt and reloaded, which sets the
        // load flag again once the new ad arrives.
        facebook_Interstitial_1.interstitialAdDidClose = (delegate () {
            DestroyFacebookInterstitial_1();
            RequestFacebookInterstitial_1();
        });
        facebook_Interstitial_1.LoadAd();
    }

    private bool ShowFacebookInterstitial_1()
    {
        if (isFacebookInterstitial_1_Loaded)
        {
            facebook_Interstitial_1.Show();
            // The flag is cleared right after Show, so calls made before the replacement loads
            // return false and move on to the next provider.
            isFacebookInterstitial_1_Loaded = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void DestroyFacebookInterstitial_1()
    {
        if (facebook_Interstitial_1 != null)
            facebook_Interstitial_1.Dispose();
    }
    //----------------------------------------
    private void RequestFacebookInterstitial_2()
    {
        facebook_Interstitial_2 = new AudienceNetwork.InterstitialAd(FacebookInterstitialID_2);
        facebook_Interstitial_2.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        facebook_Interstitial_2.interstitialAdDidLoad = (delegate () {

            isFacebookInterstitial_2_Loaded = true;
        });

        facebook_Interstitial_2.interstitialAdDidClose = (delegate () {
            DestroyFacebookInterstitial_2();
            RequestFacebookInterstitial_2();
        });
        facebook_Interstitial_2.LoadAd();
    }

    private bool ShowFacebookInterstitial_2()
    {
        if (isFacebookInterstitial_2_Loaded)
        {
            facebook_Interstitial_2.Show();
            isFacebookInterstitial_2_Loaded = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void DestroyFacebookInterstitial_2()
    {
        if (facebook_Interstitial_2 != null)
            facebook_Interstitial_2.Dispose();
    }

    //-------------------------------------------------------------------
    //Facebook Rewarded Video

    

    //---------------------------------
    //Facebook Rewarded Video 1

    private void RequestFacebookRewarded_1()
    {
        // Rewarded slot 1 follows the same build, register and load pattern as the interstitials,
        // but it refreshes itself on completion rather than on close.
        facebook_Rewarded_Video_1 = new AudienceNetwork.RewardedVideoAd(FacebookRewardedID_1);
        facebook_Rewarded_Video_1.Register(gameObject);

        facebook_Rewarded_Video_1.RewardedVideoAdDidLoad = (delegate () {
            Debug.Log("RewardedVideo ad loaded.");
            isFacebookRewarded_1_Loaded = true;
        });
        // A failed load is only logged. The load flag stays false, so ShowFacebookRewarded_1
        // declines.
        facebook_Rewarded_Video_1.RewardedVideoAdDidFailWithError = (delegate (string error) {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
        });
        facebook_Rewarded_Video_1.RewardedVideoAdWillLogImpression = (delegate () {
            Debug.Log("RewardedVideo ad logged impression.");
        });
        facebook_Rewarded_Video_1.RewardedVideoAdDidClick = (delegate () {
            Debug.Log("RewardedVideo ad clicked.");
        });

        // Unlike AdMob, the reward is given straight from this callback. The slot is then disposed
        // and reloaded, and this is its only reload path.
        facebook_Rewarded_Video_1.RewardedVideoAdComplete = (delegate () {
            Debug.Log("Reward");
            
            Reward();
            DestroyFacebookRewarded_1();
            RequestFacebookRewarded_1();
        });
        facebook_Rewarded_Video_1.LoadAd();
    }


    private bool ShowFacebookRewarded_1()
    {
        if (isFacebookRewarded_1_Loaded)
        {
            facebook_Rewarded_Video_1.Show();
            // Cleared straight after Show, so the same ad is never offered twice while its
            // replacement is still loading.
            isFacebookRewarded_1_Loaded = false;
            return true;
        }
        else
        {
            Debug.Log("Ad not loaded. Click load to request an ad.");
            return false;
        }
    }

    private void DestroyFacebookRewarded_1()
    {
        if (facebook_Rewarded_Video_1 != null)
            facebook_Rewarded_Video_1.Dispose();

        Debug.Log("RewardedVideoAdTest was destroyed!");
    }

    //---------------------------------
    //Facebook Rewarded Video 2

    private void RequestFacebookRewarded_2()
    {
        // Slot 2 is identical to slot 1 and serves the unlock-wheel entry.
        facebook_Rewarded_Video_2 = new AudienceNetwork.RewardedVideoAd(FacebookRewardedID_2);
        facebook_Rewarded_Video_2.Register(gameObject);

        facebook_Rewarded_Video_2.RewardedVideoAdDidLoad = (delegate () {
            Debug.Log("RewardedVideo ad loaded.");
            isFacebookRewarded_2_Loaded = true;
        });
        facebook_Rewarded_Video_2.RewardedVideoAdDidFailWithError = (delegate (string error) {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
        });
        facebook_Rewarded_Video_2.RewardedVideoAdWillLogImpression = (delegate () {
            Debug.Log("RewardedVideo ad logged impression.");
        });
        facebook_Rewarded_Video_2.RewardedVideoAdDidClick = (delegate () {
            Debug.Log("RewardedVideo ad clicked.");
        });

        // Gives the reward, then disposes and reloads slot 2.
        facebook_Rewarded_Video_2.RewardedVideoAdComplete = (delegate () {
            Debug.Log("Reward");

            Reward();
            DestroyFacebookRewarded_2();
            RequestFacebookRewarded_2();
        });
        facebook_Rewarded_Video_2.LoadAd();
    }


    private bool ShowFacebookRewarded_2()
    {
        if (isFacebookRewarded_2_Loaded)
        {
            facebook_Rewarded_Video_2.Show();
            isFacebookRewarded_2_Loaded = false;
            return true;
        }
        else
        {
            Debug.Log("Ad not loaded. Click load to request an ad.");
            return false;
        }
    }

    private void DestroyFacebookRewarded_2()
    {
        if (facebook_Rewarded_Video_2 != null)
            facebook_Rewarded_Video_2.Dispose();

        Debug.Log("RewardedVideoAdTest was destroyed!");
    }

    //-----------------------------------
    //Facebook Rewarded Video 3

    private void RequestFacebookRewarded_3()
    {
        // Slot 3 is identical to slot 1 and serves the unlock-color entry.
        facebook_Rewarded_Video_3 = new AudienceNetwork.RewardedVideoAd(FacebookRewardedID_3);
        facebook_Rewarded_Video_3.Register(gameObject);

        facebook_Rewarded_Video_3.RewardedVideoAdDidLoad = (delegate () {
            Debug.Log("RewardedVideo ad loaded.");
            isFacebookRewarded_3_Loaded = true;
        });
        facebook_Rewarded_Video_3.RewardedVideoAdDidFailWithError = (delegate (string error) {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
        });
        facebook_Rewarded_Video_3.RewardedVideoAdWillLogImpression = (delegate () {
            Debug.Log("RewardedVideo ad logged impression.");
        });
        facebook_Rewarded_Video_3.RewardedVideoAdDidClick = (delegate () {
            Debug.Log("RewardedVideo ad clicked.");
        });

        // Gives the reward, then disposes and reloads slot 3.
        facebook_Rewarded_Video_3.RewardedVideoAdComplete = (delegate () {
            Debug.Log("Reward");

            Reward();
            DestroyFacebookRewarded_3();
            RequestFacebookRewarded_3();
        });
        facebook_Rewarded_Video_3.LoadAd();
    }


    private bool ShowFacebookRewarded_3()
    {
        if (isFacebookRewarded_3_Loaded)
        {
            facebook_Rewarded_Video_3.Show();
            isFacebookRewarded_3_Loaded = false;
            return true;
        }
        else
        {
            Debug.Log("Ad not loaded. Click load to request an ad.");
            return false;
        }
    }

    private void DestroyFacebookRewarded_3()
    {
        if (facebook_Rewarded_Video_3 != null)
            facebook_Rewarded_Video_3.Dispose();

        Debug.Log("RewardedVideoAdTest was destroyed!");
    }


#endregion

    //------------------------------------------------------------------------------------------------------------------
    //AdColony

#region - AdColony -
    void AdColonyHandlers()
    {
        
        // Requests the first AdColony ad only when configuration returns at least one zone. A null
        // or empty zone list leaves nothing requested.
        Ads.OnConfigurationCompleted += (List<Zone> zones_) => {
            if (zones_ == null || zones_.Count <= 0)
            {
            }
            else
            {
                RequestAdColony();
            }
        };

       

        Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) => {
            // Stores the delivered ad; ShowAdColony treats any non-null value as ready.
            AdColonyInterstitial = ad_;
        };
        Ads.OnRequestInterstitialFailed += () => {
        };
        Ads.OnOpened += (AdColony.InterstitialAd ad_) => {
        };
        Ads.OnClosed += (AdColony.InterstitialAd ad_) => {
            // Requests the next ad after each close. The stored ad is replaced when the new one
            // arrives.
            RequestAdColony();
        };
        Ads.OnExpiring += (AdColony.InterstitialAd ad_) => {
            // Clearing the field makes ShowAdColony decline an ad that is about to expire.
            AdColonyInterstitial = null;
        };
        Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) => {
            // Any grant event calls Reward. The zone, success, name and amount arguments are not
            // inspected.
            Reward();
        };

        Ads.OnCustomMessageReceived += (string type, string message) => {
        };
    }


    void ConfigureAdColony()
    {
        AppOptions appOptions = new AppOptions();
        appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;
        // Configures only the single zone from the inspector, which is the same zone
        // RequestAdColony asks for.
        string[] zoneIds = { AdColonyZoneID };

        Ads.Configure(AdColonyAppID, appOptions, zoneIds);

    }

    void RequestAdColony()
    {
        AdOptions adOptions = new AdOptions();
        // Turns off AdColony's own dialogs before and after the ad.
        adOptions.ShowPrePopup = false;
        adOptions.ShowPostPopup = false;
   
        Ads.RequestInterstitialAd(AdColonyZoneID, adOptions);
    }

    private bool ShowAdColony()
    {
        if (AdColonyInterstitial != null)
        {
            // The stored reference is not cleared here; it is replaced when OnClosed leads to a
            // new request.
            Ads.ShowAd(AdColonyInterstitial);
            return true;
        }
        else
            return false;
    }

    #endregion

    #region - Chartboost -
     void SetupChartboostHandlers()
    {
        // Both subscriptions are static events, so they outlive scene changes just as this object
        // does.
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didInitialize += Chartboost_didInitialize;
    }

    void Chartboost_didInitialize(bool obj)
    {
        // Caches one rewarded video at the default location as soon as Chartboost reports
        // initialization. The bool argument is not checked.
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
        // This will cache a video ad
    }

    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
    {
        Debug.Log("Chartboost - Reward");

        // Chartboost rewards go straight to Reward from this callback.
        Reward();
    }

    public void cacheChartboost()
    {
        // Caches a rewarded video at the same default location that ShowChartboost checks.
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

    private bool ShowChartboost()
    {

        // Shows only when a video is already cached at the default location. Otherwise it returns
        // false, so the entry can end in NoAdsAtTheMoment.
        if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
        {
            // Show the ad because there is one cached
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
            return true;
        }
        else
        {
            return false;
        }

    }
    #endregion

    #region - AppLovin -

    void InitializeAppLovin()
    {
        AppLovin.InitializeSdk();
        AppLovin.LoadRewardedInterstitial();
        // Names this GameObject as the receiver of AppLovin events, which arrive as strings in
        // onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
    }


    /// <summary>
    /// numberOfInterstitial is the placement string, "1" for entrance and "2" for after-games. When
    /// nothing is preloaded, it starts a preload so a later call can succeed, but it still returns
    /// false this time.
    /// </summary>
    private bool ShowAppLovinInterstitial(string numberOfInterstitial)
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial(numberOfInterstitial);
            return true;
        }
        else
        {
            AppLovin.PreloadInterstitial();
            return false;
        }
    }

    private bool ShowAppLovinRewardedVideo()
    {
        // Checks only readiness; it does not start a load.
        if (AppLovin.IsIncentInterstitialReady() == true)
        {
            AppLovin.ShowRewardedInterstitial("Rewarded");
            return true;
        }
        else
            return false;
    }

    void onAppLovinEventReceived(string ev)
    {
        // Events are matched by substring because they can carry extra colon-separated values. The
        // reward check comes first in the chain.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            Debug.Log("AppLovin - Reward");
          Reward();

            // A rewarded video was successfully displayed and the user should get the reward
        }
            // Some events will return extra information via a colon-separated value
        
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // After a rewarded video is hidden, the next one starts loading, which keeps
            // ShowAppLovinRewardedVideo ready for later calls.
            AppLovin.LoadRewardedInterstitial();

            // Rewarded video is hidden. Pre-load the next one now
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            // A rewarded video has been loaded
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // A rewarded video failed to load
        }
    }
    #endregion

    #region - UnityAds -


    void InitializeUnityAds()
    {
        // The second argument turns test mode off.
        Advertisement.Initialize(UnityGameId, false);
    }

    private bool ShowUnityRewardAd()
    {
        // The result callback is attached to the options, so the outcome of the show is reported
        // to AdCallbackhandler.
        ShowOptions options = new ShowOptions
        {
            resultCallback = AdCallbackhandler
        };


        // Uses the fixed placement "rewardedVideo" for all three rewarded entries.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
            return true;
        }
        else
        {
            return false;
        }

    }

    void AdCallbackhandler(ShowResult result)
    {
        // Only Finished gives a reward; Skipped and Failed are logged and nothing else happens.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("UnityAds - Reward");
                Reward();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am so dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;

        }
    }

    #endregion

    //----------------------------------------------------------------------------------------------------------------------
    //Generally functions

    //Advertisement - Entrance
    public void ShowEntranceInterstitial()
    {
        // Admob
        if (ShowAdmobInterstitial_1() == true)
            return;
        // Facebook
        else if (ShowFacebookInterstitial_1() == true)
            return;
        //AppLovin
        else if (ShowAppLovinInterstitial("1") == true)
            return;
        


    }

    // Advertisement - Interstitial
    public void ShowInterstitialAfterSixGames()
    {
        // Admob
        if (ShowAdmobInterstitial_2() == true)
            return;
        // Facebook
        else if (ShowFacebookInterstitial_2() == true)
            return;
        //AppLovin
        else if (ShowAppLovinInterstitial("2") == true)
            return;
    }

    // Advertisement - Refuel rewarded video
    public void ShowRefuelRewardedVideo()
    {
        //Unity
        if (ShowUnityRewardAd() == true)
            return;
        //Admob
        else if (ShowAdmobRewardedVideo_1() == true)
            return;
        //Facebook
        else if (ShowFacebookRewarded_1() == true)
            return;
        //AppLovin
        else if (ShowAppLovinRewardedVideo() == true)
            return;
        //AdColony
        else if (ShowAdColony() == true)
            return;
        //Chartboost
        else if (ShowChartboost() == true)
            return;

        // Reached only when Unity, AdMob, Facebook slot 1, AppLovin, AdColony and Chartboost have
        // all declined, in that order.
        NoAdsAtTheMoment();
    }

    // Advertisement - Unlocking rewarded video
    public void ShowUnlockWheelRewardedVideo()
    {
        //Unity
        if (ShowUnityRewardAd() == true)
            return;
        //Admob
        else if (ShowAdmobRewardedVideo_1() == true)
            return;
        //Facebook
        else if (ShowFacebookRewarded_2() == true)
            return;
        //AppLovin
        else if (ShowAppLovinRewardedVideo() == true)
            return;
        //AdColony
        else if (ShowAdColony() == true)
            return;
        //Chartboost
        else if (ShowChartboost() == true)
            return;

        // Same order as refuel, except that Facebook slot 2 is tried. Reached only when every
        // provider declined.
        NoAdsAtTheMoment();
    }

    public void ShowUnlockColorRewardedVideo()
    {
        //Unity
        if (ShowUnityRewardAd() == true)
            return;
        //Admob
        else if (ShowAdmobRewardedVideo_1() == true)
            return;
        //Facebook
        else if (ShowFacebookRewarded_3() == true)
            return;
        //AppLovin
        else if (ShowAppLovinRewardedVideo() == true)
            return;
        //AdColony
        else if (ShowAdColony() == true)
            return;
        //Chartboost
        else if (ShowChartboost() == true)
            return;

        // Same order again, using Facebook slot 3. Reached only when every provider declined.
        NoAdsAtTheMoment();
    }
}
