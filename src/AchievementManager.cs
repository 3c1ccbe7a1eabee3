/*
 * Keeps the player's achievement states in a static dictionary shared with AchievementItem, filled
 * from a GameSparks list request. It also reacts to GameSparks achievement-earned messages by
 * logging a Firebase event, adding the earned currency to coins, marking the achievement true and
 * spawning a notification prefab. UnlockAchievement only sends an award event and does not change
 * local state.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using Firebase.Analytics;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Maps achievement short code to earned flag; being static, it outlives scene loads and is
    /// read without an instance.
    /// </summary>
    public static Dictionary<string, bool> AchievementList = new Dictionary<string, bool>();
    public Sprite UnlockedAchievement;
    public Sprite LockedAchievement;

    public GameObject AchPrefab;
    public Transform AllSceneCanvas;

    public static AchievementManager Instance = null;
    // Start is called before the first frame update
    void Start()
    {
        // Instance and the message subscription exist only after Start, so earlier messages are
        // not handled.
        Instance = this;
        AchievementEarnedMessage.Listener += AchievementMessageHandler;
    }
    void OnDestroy()
    {
        // Unsubscribing stops the static listener from calling into a destroyed object.
        AchievementEarnedMessage.Listener -= AchievementMessageHandler;
    }
    private void AchievementMessageHandler(AchievementEarnedMessage _message)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventUnlockAchievement, FirebaseAnalytics.ParameterAchievementId, _message.AchievementShortCode);
        // Currency1Earned must be an integer string; int.Parse throws otherwise.
        BaseSceneManager.Coins += int.Parse(_message.Currency1Earned);
        AchievementList[_message.AchievementShortCode] = true;

        GameObject A = Instantiate(AchPrefab);
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the canvas.
        A.transform.SetParent(AllSceneCanvas, false);
        A.GetComponent<AchievementUnlcokedNotification>().Amount.text = "+ " + _message.Currency1Earned;
        A.GetComponent<AchievementUnlcokedNotification>().Name.text = _message.AchievementName;
    }
    public static void ListAchievements()
    {
        new ListAchievementsRequest().Send((response) =>
        {
            // Clearing first makes each response replace the whole list rather than merge into it.
            AchievementList.Clear();
            int Achievements = 0;
            
            foreach(ListAchievementsResponse._Achievement _ach in response.Achievements)
            {
                AchievementList.Add(_ach.ShortCode, _ach.Earned.Value);
                if(_ach.Earned.Value)
                {
                    Achievements++;
                }
            }
            // Example: 20 or more earned entries send the ach_achiever award; because the count is
            // rebuilt per response, it is sent again on every later listing.
            if(Achievements >= 20)
            {
                UnlockAchievement("ach_achiever");
            }
        });
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public static void UnlockAchievement(string ID)
    {
        new GameSparks.Api.Requests.LogEventRequest().SetEventAttribute("ach_id", ID).SetDurable(true).SetEventKey("AwardAchievement").Send((response) =>
        {
            if (!response.HasErrors)
            {
            }
        });
    }
}
