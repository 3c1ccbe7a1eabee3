/*
 * Checks startup through the GameSparks SDK, the account answer filling the statics on
 * BaseSceneManager, and the root surviving scene reloads. It also checks the three-character rule
 * on names and the TimerController's tick accounting. For the timer it uses a counting stub in
 * place of the game's timers.
 */
using System;
using System.Linq;
using System.Threading;
using GameSparks.Core;
using GameSparks.Platforms;
using UnityEngine.UI;
using Xunit;

public class SignInTests : GameTest
{
    /// <summary>
    /// Shared account answer; its values are checked as coins 120, diamonds 7 and the coinD good at
    /// 2.
    /// </summary>
    const string Account = "answer AccountDetailsRequest {\"currency1\":120,\"currency2\":7,\"virtualGoods\":{\"coinD\":2},\"displayName\":\"Bob\"}";

    [Fact]
    public void TheSdkComesUpThroughThePlatformAndTheAccountFillsThePlayersData()
    {
        Run(Account, "answer DeviceAuthenticationRequest {\"userId\":\"u1\"}", "scene Main", "tick 2");
        Assert.NotNull(Get<DefaultPlatform>("BaseSceneManager"));
        Assert.True(GS.Available);
        Assert.True(Wrote("GameSparks DeviceAuthenticationRequest"));
        Assert.Equal("u1", GameSparksLogic.Instance.UserId);
        Assert.Equal(120, BaseSceneManager.Coins);
        Assert.Equal(7, BaseSceneManager.Diamond);
        Assert.Equal("2", BaseSceneManager.instance.OpenedItems["coinD"].ToString());
        Assert.True(Wrote("GameSparks ListAchievementsRequest") && Wrote("GameSparks LogEventRequest dRewardCheck"));
        Assert.Contains("GameSparks Preview mode", UnityEngine.GUILayout.labels);
    }

    [Fact]
    public void TheMenuRootStaysAcrossScenesAndAnErrorAnswerKeepsTheData()
    {
        // The error answer comes after a good one, and the coins are still expected at 120.
        Run(Account, "scene Main", "tick 2", "answer AccountDetailsRequest {\"error\":{\"code\":\"NOTAUTHORIZED\"}}");
        BaseSceneManager first = BaseSceneManager.instance;
        // Reloading Main and refreshing keeps the same instance and only one BaseSceneManager
        // root.
        Run("scene Main", "tick", "send BaseSceneManager RefreshPlayerData");
        Assert.Same(first, BaseSceneManager.instance);
        Assert.Single(UnityEngine.Engine.roots, r => r.name == "BaseSceneManager");
        Assert.Equal(120, BaseSceneManager.Coins);
    }

    [Fact]
    public void ANameNeedsThreeCharactersAndGoesToTheBackend()
    {
        // Two characters leave Confirm disabled; three enable it, and ChangeName then sends the
        // display name.
        Run("scene Main", "tick 2", "send NamePanel OnChange Al");
        Assert.False(Get<Button>("Menu/NamePanel/Confirm").interactable);
        Run("send NamePanel OnChange Ali", "send NamePanel ChangeName");
        Assert.True(Get<Button>("Menu/NamePanel/Confirm").interactable);
        Assert.True(Wrote("GameSparks ChangeUserDetailsRequest {\"displayName\":\"Ali\"}"));
    }

    /// <summary>
    /// Adds up the ticks passed to each Update, so a test can see what the controller hands out.
    /// </summary>
    class CountingTimer : IControlledTimer
    {
        public long Total;
        public void Update(long ticks) { Total += ticks; }
    }

    [Fact]
    public void TheTimerControllerAdvancesEachTimerByTheTicksElapsed()
    {
        TimerController controller = new TimerController();
        CountingTimer first = new CountingTimer(), second = new CountingTimer();
        // The start is taken before Initialize, so the measured elapsed time bounds the total from
        // above.
        long start = DateTime.UtcNow.Ticks;
        controller.Initialize();
        controller.AddTimer(first);
        controller.AddTimer(second);
        Thread.Sleep(20);
        controller.Update();
        controller.Update();
        long elapsed = DateTime.UtcNow.Ticks - start;
        // Both Updates together must cover at least the 20 ms sleep, 200,000 ticks, and never
        // exceed the elapsed time, with equal totals for both timers.
        Assert.InRange(first.Total, 20 * TimeSpan.TicksPerMillisecond, elapsed);
        Assert.Equal(first.Total, second.Total);
    }
}
