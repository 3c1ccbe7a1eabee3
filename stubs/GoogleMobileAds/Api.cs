// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a banner that keeps its state and
// writes each call.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        /// <summary>
        /// The ad unit id and size are ignored here, where the SDK requests an ad for that unit and
        /// size.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { Debug.Log("AdMob banner made at " + position); }
        public bool Loaded { get; private set; }
        public bool Shown { get; private set; }
        public void LoadAd(AdRequest request) { Loaded = Shown = true; Debug.Log("AdMob banner loaded"); }
        public void Show() { Shown = true; Debug.Log("AdMob banner shown"); }
        public void Hide() { Shown = false; Debug.Log("AdMob banner hidden"); }
        public void Destroy() { Shown = false; Debug.Log("AdMob banner destroyed"); }
    }
}
