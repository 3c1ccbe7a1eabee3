/*
 * Starts runs from the menu through StartRun, which seeds PlayerPrefs and an account answer, then
 * checks movement, scoring, touch input, the tutorial, revives, stage levels and the rate prompt.
 * PlayerPrefs values set before StartRun, such as TotalScore and rate, decide what the later
 * assertions expect. Runner reads the controller from RunManager.instance on each access, so after
 * a revive it names the new runner and not the destroyed one. Deaths are made with hit steps and
 * revives with the RunManager's Contine message.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>From the menu into a run, through the 3-2-1-Go countdown; the tutorial was seen unless asked for.</summary>
    static void StartRun(string goods = "{}", bool firstRun = false, int diamonds = 200)
    {
        // Leaving Played unset is what makes the tutorial appear on a first run.
        if (!firstRun) PlayerPrefs.SetInt("Played", 1);
        // Diamonds go in as currency2 and goods as virtualGoods; the 182 ticks carry the run past
        // its countdown.
        Run("answer AccountDetailsRequest {\"currency2\":" + diamonds + ",\"virtualGoods\":" + goods + "}", "scene Main", "tick 2", "send Stages Run", "tick 182");
    }

    static StickManController Runner { get { return RunManager.instance.controller; } }

    [Fact]
    public void ARunCountsDownRunsCollectsAndEndsOnASpike()
    {
        // 4995 plus the run's score is expected to reach level 2 at the end of this test.
        PlayerPrefs.SetInt("TotalScore", 4995);
        StartRun("{\"coinD\":2}");
        // The countdown leaves Count children on the Canvas, in order 3, 2, 1, Go.
        Assert.Equal(new[] { "3", "2", "1", "Go" }, Find("Canvas").transform.Cast<Transform>().Where(t => t.name == "Count").Select(t => t.GetComponent<Text>().text));
        float start = Runner.transform.position.x;
        Run("tick 60");
        // 60 ticks are expected to move the runner 6 × 1.2 = 7.2 units, to one decimal, with the
        // camera following on x.
        Assert.Equal(start + 6 * 1.2f, Runner.transform.position.x, 1);
        Assert.Equal(Runner.transform.position.x, CamAspect.MainCam.transform.position.x);
        Transform block = Find("Blocks").transform.GetChild(0);
        Assert.True(block.position.x > CamAspect.GetRightBound());
        Assert.True(RunManager.Score > 35);
        Run("tick 240");
        // After 300 ticks in all, Tile0 is expected at 3 × 20 = 60.
        Assert.Equal(3 * 20, Find("Tile0").transform.position.x);

        // With the coinD good at 2, one pickup shows 2 coins, while ServerCoins holds 14, the CNS
        // value sent on death.
        Run("trigger Body Coins");
        Assert.Equal(2, RunManager.Coins);
        Assert.Equal(14, RunManager.ServerCoins);

        Run("hit Body spike");
        int score = Mathf.FloorToInt(RunManager.Score);
        Assert.True(Wrote("XpCoins {\"CNS\":14,\"XP\":" + (int)RunManager.ServerXP + "}"));
        // The leaderboard score is ServerXP divided by 3, cast to int.
        Assert.True(Wrote("PostLBScore {\"score\":" + (int)(RunManager.ServerXP / 3) + "}"));
        Assert.Equal(score, BaseSceneManager.Score);
        // The total adds the floored run score to the 4995 seeded above.
        Assert.Equal(4995 + score, BaseSceneManager.TotalScore);
        Assert.Equal("2", Get<Text>("BaseSceneManager/NewLevel/Level").text);
        Assert.True(Find("BackPanel").activeSelf);
        // On death the body turns Dynamic and the speed drops to 0.
        Assert.Equal(RigidbodyType2D.Dynamic, Runner.Body.bodyType);
        Assert.Equal(0, RunManager.Speed);
    }

    [Fact]
    public void TouchesJumpDoubleJumpSlideAndCrateJumpsScoreACombo()
    {
        StartRun("{\"djump\":1}");
        // A touch at 1000 slides and releasing returns to Run, while a touch at 100 jumps.
        Run("touch 1000", "tick");
        Assert.Equal("Slide", Runner.GetComponent<Animator>().state);
        Run("release", "tick");
        Assert.Equal("Run", Runner.GetComponent<Animator>().state);

        // Hitting a crate before the jump counts combo 1, and the jump gives upward velocity.
        Run("hit StickMan crate", "touch 100", "tick");
        Assert.Equal("Jump", Runner.GetComponent<Animator>().state);
        Assert.Equal(1, RunManager.CurrentCompo);
        Assert.True(Runner.rBody.velocity.y > 0.1f);
        Run("release", "tick", "touch 100", "tick");
        Assert.Equal("Flip", Runner.GetComponent<Animator>().state);
        Run("release", "tick", "touch 100", "tick");
        Assert.Equal("Flip", Runner.GetComponent<Animator>().state);

        // Landing moves the combo of 1 into MaxCompo, resets CurrentCompo and shows 1 in the Combo
        // text.
        Run("release", "hit StickMan ground");
        Assert.Equal(1, RunManager.MaxCompo);
        Assert.Equal(0, RunManager.CurrentCompo);
        Assert.Equal("1", Get<Text>("Combo").text);
    }

    [Fact]
    public void TheFirstRunShowsTheTutorialWhichFreezesTimeUntilNextStep()
    {
        StartRun(firstRun: true);
        Assert.True(Find("TutorialPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        float score = RunManager.Score, x = Runner.transform.position.x;
        // With timeScale at 0, 30 ticks leave the score unchanged until NextStep.
        Run("tick 30");
        Assert.Equal(score, RunManager.Score);
        Run("send TutorialPanel NextStep", "tick 30");
        Assert.False(Find("Canvas/TutorialPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Runner.transform.position.x > x);

        // Loading the Game scene again does not bring the tutorial back, and the run gets speed.
        Run("send RunManager SceneChange Game", "tick 182");
        Assert.False(Find("Canvas/TutorialPanel").activeSelf);
        Assert.True(RunManager.Speed > 0);
    }

    [Fact]
    public void ReviveTakesDoublingDiamondsClearsTheBlocksAndRunsOnFromTheSavedX()
    {
        // With 3 diamonds the revive button is not interactable; the later answer of 200 is taken
        // before the death.
        StartRun(diamonds: 3);
        Assert.False(Get<Button>("ReviveButton").interactable);
        Assert.False(Find("DiamondsContainer").activeSelf);
        Run("answer AccountDetailsRequest {\"currency2\":200}", "tick 60", "hit StickMan spike");
        StickManController dead = Runner;
        Assert.True(Find("Blocks").transform.childCount > 0);
        // The first revive takes 200 down to 195, clears the blocks and destroys the old runner.
        Run("send RunManager Contine");
        Assert.Equal(195, BaseSceneManager.Diamond);
        Assert.True(Wrote("ScenesRevived Scene_Name=Game, ReviveCost=10"));
        Assert.Equal(0, Find("Blocks").transform.childCount);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks the
        // old runner is gone.
        Assert.True(dead == null);
        Assert.Equal(Revive.Pos.x, Runner.transform.localPosition.x);
        Run("tick 200");
        Assert.True(Runner.transform.localPosition.x > Revive.Pos.x);

        Run("send RunManager Contine", "send RunManager Contine", "send RunManager Contine", "send RunManager Contine", "send RunManager ShowConfirm");
        Assert.Equal("Revive for 100", Get<Text>("CostText").text);
        // Five revives in all take 155 diamonds, matching 5 + 10 + 20 + 40 + 80.
        Assert.Equal(200 - 155, BaseSceneManager.Diamond);
    }

    [Fact]
    public void StagesOpenFromTheirLevel()
    {
        // Two screens forward, Run shows the LevelPanel with 20 and closes Stages instead of
        // loading.
        Run("scene Main", "tick", "send ScrollSnap NextScreen", "send ScrollSnap NextScreen", "send Stages Run");
        Assert.True(Find("LevelPanel").activeSelf);
        Assert.Equal("20", Get<Text>("Menu/Stages/Level").text);
        Assert.Equal("Close", Get<Animator>("Stages").state);
        Run("send ScrollSnap PreviousScreen", "send ScrollSnap PreviousScreen", "send Stages Run");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(Find("Loading").activeSelf);
    }

    [Fact]
    public void TheTenthCountedDeathShowsTheRatePromptUntilItIsAnswered()
    {
        // Starting at 9, the first death brings the count to 10 without showing the panel; the
        // next death shows it.
        PlayerPrefs.SetInt("rate", 9);
        StartRun();
        Run("hit StickMan spike", "tick 180");
        Assert.Equal(10, PlayerPrefs.GetInt("rate"));
        Assert.False(Find("RatePanel").activeSelf);
        Run("send RunManager Contine", "tick 182", "hit StickMan spike", "tick 180");
        Assert.True(Find("RatePanel").activeSelf);
        // NoThanks sets rate to -1, and a further death leaves it there.
        Run("send RatePanel NoThanks", "send RunManager Contine", "tick 182", "hit StickMan spike");
        Assert.Equal(-1, PlayerPrefs.GetInt("rate"));
    }
}
