// Stand-in for Firebase Analytics (Firebase.Analytics): writes each event and user property.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) { text = name + "=" + value; }
        public Parameter(string name, double value) { text = name + "=" + value; }
        public override string ToString() { return text; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventPostScore = "post_score";
        public const string EventSelectContent = "select_content";
        public const string EventUnlockAchievement = "unlock_achievement";
        public const string ParameterAchievementId = "achievement_id";
        public const string ParameterItemId = "item_id";
        public const string ParameterLevel = "level";
        public const string ParameterScore = "score";

        /// <summary>
        /// This stub only writes the event to the Unity log, unlike the real FirebaseAnalytics,
        /// which sends events and user properties to Firebase Analytics.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase event " + name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
        }

        public static void LogEvent(string name, string parameterName, string value) { LogEvent(name, new Parameter(parameterName, value)); }
        public static void LogEvent(string name, string parameterName, long value) { LogEvent(name, new Parameter(parameterName, value)); }
        public static void LogEvent(string name, string parameterName, double value) { LogEvent(name, new Parameter(parameterName, value)); }
        public static void SetUserProperty(string name, string property) { Debug.Log("Firebase user property " + name + "=" + property); }
    }
}
