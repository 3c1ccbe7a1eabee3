/*
 * Signs the device in when the SDK reports it available, then refreshes player data, lists
 * achievements and checks the daily reward. RefreshPlayerData copies currencies and owned goods
 * into BaseSceneManager and keeps the display name. ChangeName refreshes after any response.
 * FindMatch sends the request with an empty callback; the race arrives through the
 * MatchFoundMessage listener, which builds Session and loads "Multiplayer". Both handlers are
 * subscribed in Start and rely on BaseSceneManager.instance existing.
 */
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// The game's side of the backend, kept across scenes with the menu's root: signs the device in
/// once the SDK is available, keeps the player's data, changes the name and finds races.
/// </summary>
public class GameSparksLogic : MonoBehaviour
{
    public static GameSparksLogic Instance;

    public string UserId;
    public string DisplayName;

    /// <summary>The race that the last MatchFoundMessage announced.</summary>
    public RealtimeSessionInfo Session;

    void Awake()
    {
        // The first instance keeps the static slot; later copies don't replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        GS.GameSparksAvailable += Available;
        MatchFoundMessage.Listener += MatchFound;
    }

    void Available(bool available)
    {
        if (!available) return;
        new DeviceAuthenticationRequest().Send((response) =>
        {
            // On error nothing is set and the follow-up calls are skipped.
            if (response.HasErrors) return;
            UserId = response.UserId;
            RefreshPlayerData();
            AchievementManager.ListAchievements();
            DailyRewardManager.instance.CheckReward();
        });
    }

    public void RefreshPlayerData()
    {
        new AccountDetailsRequest().Send((response) =>
        {
            if (response.HasErrors) return;
            // A missing currency becomes 0.
            BaseSceneManager.Coins = (int)response.Currency1.GetValueOrDefault();
            BaseSceneManager.Diamond = (int)response.Currency2.GetValueOrDefault();
            // A copy of the backend's goods, or an empty dictionary when the response has none.
            BaseSceneManager.instance.OpenedItems = response.VirtualGoods == null ? new Dictionary<string, object>() : new Dictionary<string, object>(response.VirtualGoods.BaseData);
            DisplayName = response.DisplayName;
        });
    }

    public void ChangeName(string Name)
    {
        new ChangeUserDetailsRequest().SetDisplayName(Name).Send((response) =>
        {
            // Refreshes whether or not the name change succeeded.
            RefreshPlayerData();
        });
    }

    public void FindMatch()
    {
        new MatchmakingRequest().SetMatchShortCode("race").SetSkill(0).Send((response) => { });
    }

    void MatchFound(MatchFoundMessage message)
    {
        Session = new RealtimeSessionInfo(message.Host, (int)message.Port.Value, message.AccessToken, message.MatchId);
        foreach (MatchFoundMessage._Participant participant in message.Participants)
        {
            GSData data = participant.ParticipantData;
            // Each participant is marked as the local player when their Id equals the signed-in
            // UserId.
            Session.SetPlayer(participant.PeerId.Value, participant.DisplayName, data.GetFloat("score").Value, data.GetString("xp"), data.GetStringList("outfit").ToArray(), participant.Id == UserId);
        }
        BaseSceneManager.instance.ChangeSceneWithLoading("Multiplayer");
    }
}
