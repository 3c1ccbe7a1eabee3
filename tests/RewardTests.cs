/*
 * Drives the game through scripted server answers, scene loads, frame ticks and sent messages,
 * then checks UI objects and static state for the daily reward and the achievements. The first
 * test follows one reward from the check, through the claim, to the timer running out and a fresh
 * check. The second preloads an achievement list and an account, then feeds earned-achievement
 * messages, one of them with a bad amount. Each answer is given before the step that makes its
 * request, in the same Run call or an earlier one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void TheDailyRewardShowsTheDayIsClaimedAndIsCheckedAgainWhenTheTimerEnds()
    {
        // With days 3 and hasRewarded false, the marker and the enabled animator show an unclaimed
        // reward once the scene has ticked.
        Run("answer dRewardCheck {\"scriptData\":{\"days\":3,\"hasRewarded\":false}}", "scene Main", "tick 2");
        Assert.True(Find("Marker").activeSelf);
        Assert.True(Get<Animator>("DailyReward").enabled);
        // An OpenPanel argument of 200 is expected to leave the list at anchored x 400.
        Run("send DailyReward OpenPanel 200");
        Assert.Equal(400, Get<RectTransform>("DailyRewardList").anchoredPosition.x);
        // Full paths are needed because every day holds children with the same names, Check and
        // TakeButton, so a short name could match any day.
        string Day(int day, string part) { return "BaseSceneManager/DailyReward/DailyRewardPanel/DailyRewardList/Day" + day + "/" + part; }
        // For days 3, days before it show Check, day 3 shows TakeButton, and later days show
        // neither.
        Assert.True(Find(Day(2, "Check")).activeSelf && !Find(Day(2, "TakeButton")).activeSelf);
        Assert.True(Find(Day(3, "TakeButton")).activeSelf && !Find(Day(3, "Check")).activeSelf);
        Assert.False(Find(Day(4, "TakeButton")).activeSelf || Find(Day(4, "Check")).activeSelf);

        // The claim answer carries remTime 2, which is the Timer value expected on the
        // RewardTimer.
        Run("answer dRewardGet {\"scriptData\":{\"days\":3,\"hasRewarded\":true,\"success\":true,\"remTime\":2}}", "send DailyReward GetReward");
        Assert.Equal("Close", Get<Animator>("DailyRewardPanel").state);
        Assert.False(Find("Marker").activeSelf);
        Assert.True(Find("Successfully").activeSelf && Find("BaseSceneManager/DailyReward/Successfully/Field1").activeSelf);
        Assert.Equal(2, Get<RewardTimer>("RewardTimer").Timer);
        Assert.True(Find("RewardTimer").activeSelf);

        // Ticking 122 frames runs past the remaining time, so the queued check with days 4 is
        // taken, the timer hides and the marker returns.
        Run("answer dRewardCheck {\"scriptData\":{\"days\":4,\"hasRewarded\":false}}", "tick 122");
        Assert.Equal(4, DailyRewardManager.DaysInRow);
        Assert.False(Find("RewardTimer").activeSelf);
        Assert.True(Find("Marker").activeSelf);
    }

    [Fact]
    public void AchievementsMarkTheBadgesAndAnEarnedOnePaysAndPopsUp()
    {
        // Builds 19 earned entries, a0 to a18; with ach_quiet that makes 20 earned, and the test
        // expects ach_achiever to be awarded.
        string earned = string.Join(",", Enumerable.Range(0, 19).Select(i => "{\"shortCode\":\"a" + i + "\",\"earned\":true}"));
        Run("answer ListAchievementsRequest {\"achievements\":[" + earned + ",{\"shortCode\":\"ach_quiet\",\"earned\":true},{\"shortCode\":\"ach_loser\",\"earned\":false}]}",
            "answer AccountDetailsRequest {\"currency1\":100}", "scene Main", "tick 2", "send AchievementsPanel SetActive true");
        Assert.True(Wrote("AwardAchievement {\"ach_id\":\"ach_achiever\"}"));
        Assert.Equal("Unlocked", Get<Image>("Menu/AchievementsPanel/ach_quiet/Star").sprite.name);
        Assert.False(Find("Menu/AchievementsPanel/ach_quiet/Reward").activeSelf);
        Assert.Equal("Locked", Get<Image>("Menu/AchievementsPanel/ach_loser/Star").sprite.name);
        // ach_stylish is absent from the list, so it keeps the Locked sprite.
        Assert.Equal("Locked", Get<Image>("Menu/AchievementsPanel/ach_stylish/Star").sprite.name);

        // An amount of "50" added to the 100 coins from the account gives 150.
        Run("message AchievementEarnedMessage {\"achievementShortCode\":\"ach_loser\",\"achievementName\":\"Loser\",\"currency1Earned\":\"50\"}");
        Assert.Equal(150, BaseSceneManager.Coins);
        Assert.True(AchievementManager.AchievementList["ach_loser"]);
        Assert.Equal("+ 50", Get<Text>("BaseSceneManager/AllSceneCanvas/AchievementPopup/Amount").text);
        Assert.Equal("Loser", Get<Text>("BaseSceneManager/AllSceneCanvas/AchievementPopup/Name").text);

        // A non-numeric amount leaves coins at 150, records nothing for ach_judge and adds no
        // second popup.
        Run("message AchievementEarnedMessage {\"achievementShortCode\":\"ach_judge\",\"achievementName\":\"Judge\",\"currency1Earned\":\"lots\"}");
        Assert.Equal(150, BaseSceneManager.Coins);
        Assert.False(AchievementManager.AchievementList.ContainsKey("ach_judge"));
        Assert.Equal(1, Find("AllSceneCanvas").transform.childCount);

        // After Hide and 181 ticks, the popup still exists in its HideAchievement state, until
        // DestroyNotification removes it.
        Run("tick", "send AchievementPopup Hide", "tick 181");
        Assert.Equal("HideAchievement", Get<Animator>("AchievementPopup").state);
        Run("send AchievementPopup DestroyNotification");
        Assert.Equal(0, Find("AllSceneCanvas").transform.childCount);
    }
}
