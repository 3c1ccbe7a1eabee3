/*
 * Static helpers that send Firebase Analytics events for gameplay, rewards, content and shop
 * actions. Several tag the event with the active scene's name at call time, and StagePlayed also
 * sets a user property.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;

public class SceneAnalytics : MonoBehaviour {

    public bool Multiplayer;

    /// <summary>
    /// The scene name is read when called, so a call after a scene change reports the new scene.
    /// </summary>
    public static void Replay(int count)
    {
        FirebaseAnalytics.LogEvent
            (
                "ScenesReplayed",
                new Parameter("Scene_Name", SceneManager.GetActiveScene().name),
                new Parameter("CumulativeReplay", count)
            );
    }
    /// <summary>
    /// The count argument is sent under the ReviveCost parameter name.
    /// </summary>
    public static void Revive(int count)
    {
        FirebaseAnalytics.LogEvent
            (
                "ScenesRevived",
                new Parameter("Scene_Name", SceneManager.GetActiveScene().name),
                new Parameter("ReviveCost", count)
            );
    }
    public static void LevelUp(int level)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, FirebaseAnalytics.ParameterLevel, level);
    }

    /// <summary>
    /// The HasPlayedMultiplayer property is only ever set to 1 here, never cleared, so it marks any
    /// player who has played multiplayer once.
    /// </summary>
    public static void StagePlayed(bool Multiplayer)
    {
        FirebaseAnalytics.LogEvent("MostPlayed", "Scene_Name", SceneManager.GetActiveScene().name);
        if (Multiplayer)
        {
            FirebaseAnalytics.SetUserProperty("HasPlayedMultiplayer", "1");
        }
    }

    public static void SelectContent(string id)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterItemId, id);
    }

    /// <summary>
    /// Day is sent as text, e.g. 3 becomes "3", unlike the numeric values in the other events.
    /// </summary>
    public static void DailyReward(int Day)
    {
        FirebaseAnalytics.LogEvent("DailyReward", "DailyRewardInRow", Day.ToString());
    }

    public static void Challenge()
    {
        FirebaseAnalytics.LogEvent("Challenges", "value", "Accepted");
    }

    /// <summary>
    /// The score goes through the float overload, so it is sent as a floating-point value.
    /// </summary>
    public static void PostHighScore(float score)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, score);
    }

    /// <summary>
    /// The time value is sent as a float under the parameter name Time.
    /// </summary>
    public static void ShopOpened(float time)
    {
        FirebaseAnalytics.LogEvent("ShopEvent", "Time", time);
    }
}
