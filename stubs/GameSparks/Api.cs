// Stand-in for the GameSparks SDK (GameSparks.Api): the requests, responses and messages the game
// uses, sent to and answered by the in-process backend in Core.cs.
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Core
{
    public abstract class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse>
    {
        protected readonly GSData attributes = new GSData();
        protected string key;
        bool durable;

        protected GSTypedRequest() { key = GetType().Name; }

        public TRequest SetDurable(bool durable)
        {
            this.durable = durable;
            return (TRequest)this;
        }

        protected TRequest Set(string name, object value)
        {
            attributes.BaseData[name] = value;
            return (TRequest)this;
        }

        public void Send(Action<TResponse> callback)
        {
            // This stub hands the request to the in-process GS.Send, which answers from
            // GS.Answers. The real SDK sends the request over the network to the GameSparks
            // backend, and the callback waits for the server's reply.
            GS.Send(GetType().Name, key, attributes, durable, data =>
            {
                if (callback != null) callback((TResponse)Activator.CreateInstance(typeof(TResponse), data));
            });
        }
    }

    public class GSTypedResponse
    {
        protected readonly GSData response;
        public GSTypedResponse(GSData data) { response = data; }
        public bool HasErrors { get { return response.ContainsKey("error"); } }
        public GSData Errors { get { return response.GetGSData("error"); } }
        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
    }
}

namespace GameSparks.Api.Requests
{
    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest SetEventKey(string eventKey)
        {
            key = eventKey;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, string value) { return Set(name, value); }
        public LogEventRequest SetEventAttribute(string name, long value) { return Set(name, value); }
    }

    public class ListAchievementsRequest : GSTypedRequest<ListAchievementsRequest, ListAchievementsResponse> { }
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse> { }
    public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse> { }

    public class ChangeUserDetailsRequest : GSTypedRequest<ChangeUserDetailsRequest, ChangeUserDetailsResponse>
    {
        public ChangeUserDetailsRequest SetDisplayName(string displayName) { return Set("displayName", displayName); }
    }

    public class MatchmakingRequest : GSTypedRequest<MatchmakingRequest, MatchmakingResponse>
    {
        public MatchmakingRequest SetMatchShortCode(string matchShortCode) { return Set("matchShortCode", matchShortCode); }
        public MatchmakingRequest SetSkill(long skill) { return Set("skill", skill); }
    }

    public class GooglePlayBuyGoodsRequest : GSTypedRequest<GooglePlayBuyGoodsRequest, BuyVirtualGoodResponse>
    {
        public GooglePlayBuyGoodsRequest SetSignedData(string signedData) { return Set("signedData", signedData); }
        public GooglePlayBuyGoodsRequest SetSignature(string signature) { return Set("signature", signature); }
    }
}

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse { public LogEventResponse(GSData data) : base(data) { } }
    public class ChangeUserDetailsResponse : GSTypedResponse { public ChangeUserDetailsResponse(GSData data) : base(data) { } }
    public class MatchmakingResponse : GSTypedResponse { public MatchmakingResponse(GSData data) : base(data) { } }
    public class BuyVirtualGoodResponse : GSTypedResponse { public BuyVirtualGoodResponse(GSData data) : base(data) { } }

    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data) { }
        public string UserId { get { return response.GetString("userId"); } }
    }

    public class AccountDetailsResponse : GSTypedResponse
    {
        public AccountDetailsResponse(GSData data) : base(data) { }
        public long? Currency1 { get { return response.GetLong("currency1"); } }
        public long? Currency2 { get { return response.GetLong("currency2"); } }
        public string DisplayName { get { return response.GetString("displayName"); } }
        public GSData VirtualGoods { get { return response.GetGSData("virtualGoods"); } }
    }

    public class ListAchievementsResponse : GSTypedResponse
    {
        public ListAchievementsResponse(GSData data) : base(data) { }

        public IEnumerable<_Achievement> Achievements
        {
            get { return (response.GetGSDataList("achievements") ?? new List<GSData>()).ConvertAll(d => new _Achievement(d)); }
        }

        public class _Achievement : GSTypedResponse
        {
            public _Achievement(GSData data) : base(data) { }
            public string ShortCode { get { return response.GetString("shortCode"); } }
            public bool? Earned { get { return response.GetBoolean("earned"); } }
        }
    }
}

namespace GameSparks.Api.Messages
{
    public class AchievementEarnedMessage : GSTypedResponse
    {
        public static Action<AchievementEarnedMessage> Listener;
        public AchievementEarnedMessage(GSData data) : base(data) { }
        public string AchievementName { get { return response.GetString("achievementName"); } }
        public string AchievementShortCode { get { return response.GetString("achievementShortCode"); } }
        public string Currency1Earned { get { return response.GetString("currency1Earned"); } }
    }

    public class MatchFoundMessage : GSTypedResponse
    {
        public static Action<MatchFoundMessage> Listener;
        public MatchFoundMessage(GSData data) : base(data) { }
        public string Host { get { return response.GetString("host"); } }
        public long? Port { get { return response.GetLong("port"); } }
        public string AccessToken { get { return response.GetString("accessToken"); } }
        public string MatchId { get { return response.GetString("matchId"); } }

        public IEnumerable<_Participant> Participants
        {
            get { return (response.GetGSDataList("participants") ?? new List<GSData>()).ConvertAll(d => new _Participant(d)); }
        }

        public class _Participant : GSTypedResponse
        {
            public _Participant(GSData data) : base(data) { }
            public string Id { get { return response.GetString("id"); } }
            public string DisplayName { get { return response.GetString("displayName"); } }
            public int? PeerId { get { return response.GetInt("peerId"); } }
            public GSData ParticipantData { get { return response.GetGSData("participantData"); } }
        }
    }
}
