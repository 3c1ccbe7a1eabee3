// Stand-in for the Fyber ads SDK (FyberPlugin): every request is filled at once with an ad of its
// format, and a started ad runs to its end unless a test closes it early. Each call writes one line.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { INTERSTITIAL, REWARDED_VIDEO, BANNER }
    public enum AdStatus { OK, Error }

    public class Fyber
    {
        public static Fyber With(string appId) { Debug.Log("Fyber with " + appId); return new Fyber(); }
        public Fyber WithSecurityToken(string securityToken) { return this; }
        public void Start() { Debug.Log("Fyber started"); }
    }

    public static class FyberLogger
    {
        public static void EnableLogging(bool enable) { Debug.Log("Fyber logging " + enable); }
    }

    public static class FyberCallback
    {
        public static event Action<string> NativeError;
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;

        internal static void Available(Ad ad) { Engine.Invoke(AdAvailable, ad); }
        internal static void Started(Ad ad) { Engine.Invoke(AdStarted, ad); }
        internal static void Finished(AdResult result) { Engine.Invoke(AdFinished, result); }
    }

    public class RequestError
    {
        public string Description { get; set; }
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; internal set; }
        public AdStatus Status { get; internal set; }
        public string Message { get; internal set; }
    }

    public class Ad
    {
        internal Ad(AdFormat format) { AdFormat = format; }
        public AdFormat AdFormat { get; }
        static bool closeNext;

        /// <summary>The next ad started is closed by the user before its end.</summary>
        public static void CloseNextEarlyForTest() { closeNext = true; }

        public virtual void Start()
        {
            Debug.Log("Fyber start " + AdFormat);
            FyberCallback.Started(this);
            string message = closeNext ? "CLOSE_ABORTED" : "CLOSE_FINISHED";
            closeNext = false;
            // AdFinished is raised with status OK right after AdStarted. In the real SDK it comes
            // only when the user closes an ad that was actually shown.
            FyberCallback.Finished(new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = message });
        }
    }

    public class BannerAd : Ad
    {
        internal BannerAd() : base(AdFormat.BANNER) { }
        public bool Shown { get; private set; }
        public bool AtTop { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerAd DisplayAtTop() { AtTop = true; Debug.Log("Fyber banner at top"); return this; }
        public override void Start() { Show(); }
        public void Show() { Shown = true; Debug.Log("Fyber banner shown"); }
        public void Hide() { Shown = false; Debug.Log("Fyber banner hidden"); }
        public void Destroy() { Shown = false; Destroyed = true; Debug.Log("Fyber banner destroyed"); }
    }

    public class AdMobNetworkBannerSizes
    {
        public static readonly AdMobNetworkBannerSizes BANNER = new AdMobNetworkBannerSizes();
    }

    public class InterstitialRequester
    {
        public static InterstitialRequester Create() { return new InterstitialRequester(); }
        /// <summary>
        /// This requester and the other two fill every request at once with AdAvailable. The real
        /// Fyber SDK asks the ad networks and may answer with AdNotAvailable or RequestFail
        /// instead, and this stub never raises those events.
        /// </summary>
        public void Request() { Debug.Log("Fyber request INTERSTITIAL"); FyberCallback.Available(new Ad(AdFormat.INTERSTITIAL)); }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
        public RewardedVideoRequester NotifyUserOnCompletion(bool notify) { return this; }
        public void Request() { Debug.Log("Fyber request REWARDED_VIDEO"); FyberCallback.Available(new Ad(AdFormat.REWARDED_VIDEO)); }
    }

    public class BannerRequester
    {
        public static BannerRequester Create() { return new BannerRequester(); }
        public BannerRequester WithNetworkSize(AdMobNetworkBannerSizes size) { return this; }
        public void Request() { Debug.Log("Fyber request BANNER"); FyberCallback.Available(new BannerAd()); }
    }
}
