/*
 * Plays the Main scene through text commands and checks the ad and shop flows by the lines the
 * engine wrote and by which objects are active. It covers banners, rewarded and early-closed
 * videos, owned remove-ads, declined and paid purchases, and the time format both timers share.
 */
using System.Linq;
using FyberPlugin;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AdsAndShopTests : GameTest
{
    /// <summary>
    /// Counts exact line matches, where Wrote only needs a line containing the text, so it can tell
    /// one banner creation from two.
    /// </summary>
    static int Count(string line) { return Engine.Output.Count(l => l == line); }

    [Fact]
    public void BannersAndRewardedVideosPlayAndPay()
    {
        Run("scene Main", "tick 400");
        Assert.True(Find("RewardedButton").activeSelf);
        // Set before toggling so that disabling the banner object hides the Fyber banner; the
        // off-then-on pair leaves it shown at the top.
        Get<BannerPanel>("Banner").hideOnDisable = true;
        Run("send Banner SetActive false", "send Banner SetActive true");
        Assert.True(FyberUnity.bannerAd.Shown && FyberUnity.bannerAd.AtTop);
        Run("send Banner SetActive false");
        Assert.False(FyberUnity.bannerAd.Shown);

        Run("send BaseSceneManager ShowRewardid");
        Assert.True(Wrote("GameSparks LogEventRequest rvideo"));
        Assert.True(Find("PlayerRewarded").activeSelf && Find("BaseSceneManager/PlayerRewarded/Field2").activeSelf);

        // A second request after the banner was only unhidden makes no new banner, so each line
        // counts 1; after hiding with true, the next request makes another, bringing the count to
        // 2.
        Run("send BaseSceneManager RequestBannerADMOB", "send BaseSceneManager HideBannerADMOB false", "send BaseSceneManager RequestBannerADMOB");
        Assert.Equal(1, Count("AdMob banner made at Top"));
        Assert.Equal(1, Count("AdMob banner shown"));
        Run("send BaseSceneManager HideBannerADMOB true", "send BaseSceneManager RequestBannerADMOB");
        Assert.Equal(2, Count("AdMob banner made at Top"));
    }

    [Fact]
    public void AVideoWatchedForARevivePaysTheReviveInstead()
    {
        PlayerPrefs.SetInt("Played", 1);
        Run("scene Main", "tick 400", "send Stages Run", "tick 182", "hit StickMan spike");
        StickManController dead = RunManager.instance.controller;
        // The next ad closes early, so no revive is granted: the dead controller stays current and
        // one rvideo event is logged.
        Ad.CloseNextEarlyForTest();
        Run("send RunManager ReviveForAd", "send BaseSceneManager ShowRewardid");
        Assert.Same(dead, RunManager.instance.controller);
        Assert.Equal(1, Count("GameSparks LogEventRequest rvideo {}"));

        // Now the revive goes through: the old controller is destroyed and so equals null, a new
        // one takes its place, no second rvideo event appears and the ad container is hidden.
        Run("send RunManager ReviveForAd");
        Assert.True(dead == null && RunManager.instance.controller != null);
        Assert.Equal(1, Count("GameSparks LogEventRequest rvideo {}"));
        Assert.False(Find("AdContainer").activeSelf);
    }

    [Fact]
    public void OwningRemoveAdsBlocksInterstitialsAndBanners()
    {
        Run("answer AccountDetailsRequest {\"virtualGoods\":{\"removeAds\":1}}", "scene Main", "tick 400",
            "send BaseSceneManager RequestInterstitialAd", "send Banner SetActive false", "send Banner SetActive true");
        Assert.False(Wrote("Fyber request INTERSTITIAL") || Wrote("Fyber request BANNER"));
        Assert.Equal(1, PlayerPrefs.GetInt("RA"));
    }

    [Fact]
    public void PurchasesFailUnpaidAndAPaidOneRemovesItsItem()
    {
        // The account answer reports djump owned; a declined purchase keeps RemoveAdsItem, a paid
        // one sends the buy request and removes it, and the double-jump item goes only once Main
        // loads again.
        Run("answer AccountDetailsRequest {\"virtualGoods\":{\"djump\":1}}", "scene Main", "tick 200");
        Assert.Equal(1, Count("ShopInitializer : Initialized"));
        Assert.Equal(1, Count("Store initialised with 3 products"));

        Run("send Shop BuyProductID remove_ads");
        Assert.True(Wrote("OnPurchaseFailed: remove_ads, PaymentDeclined"));
        Assert.True(Find("RemoveAdsItem") != null);

        UnityPurchasing.PayNextPurchaseForTest();
        Run("send Shop BuyProductID remove_ads");
        Assert.True(Wrote("GameSparks GooglePlayBuyGoodsRequest") && Wrote("c3RhbmQtaW4="));
        Assert.Null(Find("Shop").transform.Find("RemoveAdsItem"));

        Assert.NotNull(Find("Shop").transform.Find("DoubleJumpItem"));
        Run("scene Main", "tick");
        Assert.Null(Find("Shop").transform.Find("DoubleJumpItem"));

        // Letting the offer timer run out hides both the offer and its gift.
        Get<OfferTimer>("Offer").Timer = 0.5f;
        Run("tick 32");
        Assert.False(Find("OfferGift").activeSelf || Find("Offer").activeSelf);
    }

    [Fact]
    public void TimersShowAtMostTwoUnits()
    {
        OfferTimer offer = new GameObject().AddComponent<OfferTimer>();
        RewardTimer reward = new GameObject().AddComponent<RewardTimer>();
        // Each pair traces the two-unit rule: 90061 s is 1 d, 1 h, 1 m and 1 s but shows 1d 1h;
        // 86461 s has no hours, so minutes come second; 0 gives empty text.
        foreach (var (seconds, text) in new[] { (90061, "1d 1h "), (86461, "1d 1m "), (3725, "1h 2m "), (61, "1m 1s"), (59, "59s"), (0, "") })
        {
            Assert.Equal(text, offer.IntToTime(seconds, true, true));
            Assert.Equal(text, reward.IntToTime(seconds, true, true));
        }
    }
}
