// Stand-ins for the ad SDKs AdvertisementManager calls (GoogleMobileAds.Api, AudienceNetwork,
// AdColony, ChartboostSDK, AppLovin, UnityEngine.Advertisements): no ad service is reached. Ads load
// at once; showing one prints a line, plays nothing and reports the ad closed; a rewarded ad reports
// itself finished, so the game's own callbacks grant the reward.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            Engine.Print("ad shown: AdMob interstitial " + unitId);
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        string unitId;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Engine.Print("ad shown: AdMob rewarded video " + unitId);
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AudienceNetwork
{
    public delegate void FBAdCallback();
    public delegate void FBAdErrorCallback(string error);

    public class InterstitialAd : IDisposable
    {
        readonly string placementId;
        public FBAdCallback interstitialAdDidLoad;
        public FBAdCallback interstitialAdDidClose;

        public InterstitialAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public bool LoadAd()
        {
            interstitialAdDidLoad?.Invoke();
            return true;
        }
        public bool Show()
        {
            Engine.Print("ad shown: Audience Network interstitial " + placementId);
            interstitialAdDidClose?.Invoke();
            return true;
        }
        public void Dispose() { }
    }

    public class RewardedVideoAd : IDisposable
    {
        readonly string placementId;
        public FBAdCallback RewardedVideoAdDidLoad;
        public FBAdErrorCallback RewardedVideoAdDidFailWithError;
        public FBAdCallback RewardedVideoAdWillLogImpression;
        public FBAdCallback RewardedVideoAdDidClick;
        public FBAdCallback RewardedVideoAdComplete;

        public RewardedVideoAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public bool LoadAd()
        {
            RewardedVideoAdDidLoad?.Invoke();
            return true;
        }
        /// <summary>
        /// RewardedVideoAdDidFailWithError and RewardedVideoAdDidClick are never raised by this
        /// stub.
        /// </summary>
        public bool Show()
        {
            Engine.Print("ad shown: Audience Network rewarded video " + placementId);
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdComplete?.Invoke();
            return true;
        }
        public void Dispose() { }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility { }
}

namespace AdColony
{
    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public enum AdOrientationType { AdColonyOrientationPortrait, AdColonyOrientationLandscape, AdColonyOrientationAll }

    public class AppOptions
    {
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;
        public static event Action<string, string> OnCustomMessageReceived;

        /// <summary>
        /// appId and options are ignored, and each zone ID passed comes back as a configured zone.
        /// </summary>
        public static void Configure(string appId, AppOptions options, string[] zoneIds) =>
            OnConfigurationCompleted?.Invoke(zoneIds.Select(z => new Zone { Identifier = z }).ToList());

        public static void RequestInterstitialAd(string zoneId, AdOptions options) =>
            OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });

        public static void ShowAd(InterstitialAd ad)
        {
            Engine.Print("ad shown: AdColony " + ad.ZoneId);
            OnOpened?.Invoke(ad);
            // Every show grants amount 1 with an empty name, whatever the zone; AdColony grants
            // the amount and name set for a rewarded zone.
            OnRewardGranted?.Invoke(ad.ZoneId, true, string.Empty, 1);
            OnClosed?.Invoke(ad);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<bool> didInitialize;

        public static void cacheRewardedVideo(CBLocation location) => cached.Add(location);
        public static bool hasRewardedVideo(CBLocation location) => cached.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            Engine.Print("ad shown: Chartboost rewarded video " + location);
            cached.Remove(location);
            // The reward is always 1 here; Chartboost passes the amount set for the location.
            didCompleteRewardedVideo?.Invoke(location, 1);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        /// <summary>
        /// The placement ID is ignored: after Initialize every placement counts as ready, where
        /// Unity Ads reports each placement on its own.
        /// </summary>
        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("ad shown: Unity Ads " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public static class AppLovin
{
    static bool interstitialReady;
    static bool rewardedReady;
    static string listener;

    public static void InitializeSdk() => interstitialReady = true;
    public static void PreloadInterstitial() => interstitialReady = true;
    public static bool HasPreloadedInterstitial() => interstitialReady;
    public static void LoadRewardedInterstitial() => rewardedReady = true;
    public static bool IsIncentInterstitialReady() => rewardedReady;
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void ShowInterstitial(string placement)
    {
        Engine.Print("ad shown: AppLovin interstitial " + placement);
        interstitialReady = false;
    }

    // Events reach the listener object by message, as the SDK sends them.
    public static void ShowRewardedInterstitial(string placement)
    {
        Engine.Print("ad shown: AppLovin rewarded " + placement);
        rewardedReady = false;
        GameObject target = GameObject.Find(listener);
        if (target == null) return;
        foreach (MonoBehaviour mb in target.GetComponentsInChildren<MonoBehaviour>())
        {
            Engine.Send(mb, "onAppLovinEventReceived", "REWARDAPPROVEDINFO");
            Engine.Send(mb, "onAppLovinEventReceived", "HIDDENREWARDED");
        }
    }
}
