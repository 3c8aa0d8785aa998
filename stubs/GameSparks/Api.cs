// Stand-in for the GameSparks SDK's request and response classes (GameSparks.Api.Requests and
// GameSparks.Api.Responses) that the project sends and reads.
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse { public LogEventResponse(GSData data) : base(data) { } }
    public class LogChallengeEventResponse : GSTypedResponse { public LogChallengeEventResponse(GSData data) : base(data) { } }
    public class GetLeaderboardEntriesResponse : GSTypedResponse { public GetLeaderboardEntriesResponse(GSData data) : base(data) { } }

    /// <summary>
    /// Has no typed fields here. The SDK's AuthenticationResponse also offers properties such as
    /// AuthToken, DisplayName, NewPlayer and UserId, so code built on this class can read them only
    /// through BaseData.
    /// </summary>
    public class AuthenticationResponse : GSTypedResponse { public AuthenticationResponse(GSData data) : base(data) { } }

    public class AccountDetailsResponse : GSTypedResponse
    {
        public AccountDetailsResponse(GSData data) : base(data) { }
        public long? Currency1 { get { return response.GetNumber("currency1"); } }
        public GSData VirtualGoods { get { return response.GetGSData("virtualGoods"); } }
        public string UserId { get { return response.GetString("userId"); } }
        public GSData ExternalIds { get { return response.GetGSData("externalIds"); } }
        public string DisplayName { get { return response.GetString("displayName"); } }
    }

    /// <summary>
    /// Only Data is typed here. The SDK's LeaderboardDataResponse also exposes First, Last and
    /// LeaderboardShortCode, which the server sends but this class reads only through BaseData.
    /// </summary>
    public class LeaderboardDataResponse : GSTypedResponse
    {
        public LeaderboardDataResponse(GSData data) : base(data) { }
        public GSEnumerable<_LeaderboardData> Data
        {
            get { return new GSEnumerable<_LeaderboardData>((List<object>)response.GetObjectList("data"), d => new _LeaderboardData(d)); }
        }

        public class _LeaderboardData : GSTypedResponse
        {
            public _LeaderboardData(GSData data) : base(data) { }
            public string UserName { get { return response.GetString("userName"); } }
            public string UserId { get { return response.GetString("userId"); } }
            public GSData ExternalIds { get { return response.GetGSData("externalIds"); } }
            public long? Rank { get { return response.GetNumber("rank"); } }
            public IDictionary<string, object> JSONData { get { return response.JSONData; } }
        }
    }

    public class AroundMeLeaderboardResponse : LeaderboardDataResponse { public AroundMeLeaderboardResponse(GSData data) : base(data) { } }
}

namespace GameSparks.Api.Requests
{
    using GameSparks.Api.Responses;

    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base("LogEventRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new LogEventResponse(response); }
        public LogEventRequest SetEventKey(string eventKey) { request.AddString("eventKey", eventKey); return this; }
        public LogEventRequest SetEventAttribute(string key, string value) { request.AddString(key, value); return this; }
        public LogEventRequest SetEventAttribute(string key, long value) { request.AddNumber(key, value); return this; }
        public LogEventRequest SetEventAttribute(string key, GSData value) { request.AddObject(key, value); return this; }
    }

    public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
    {
        public AccountDetailsRequest() : base("AccountDetailsRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AccountDetailsResponse(response); }
    }

    public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
    {
        public FacebookConnectRequest() : base("FacebookConnectRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
        public FacebookConnectRequest SetAccessToken(string accessToken) { request.AddString("accessToken", accessToken); return this; }
        public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool value) { request.AddBoolean("doNotLinkToCurrentPlayer", value); return this; }
        public FacebookConnectRequest SetSwitchIfPossible(bool value) { request.AddBoolean("switchIfPossible", value); return this; }
    }

    public class GetLeaderboardEntriesRequest : GSTypedRequest<GetLeaderboardEntriesRequest, GetLeaderboardEntriesResponse>
    {
        public GetLeaderboardEntriesRequest() : base("GetLeaderboardEntriesRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new GetLeaderboardEntriesResponse(response); }
        public GetLeaderboardEntriesRequest SetLeaderboards(List<string> leaderboards) { request.AddStringList("leaderboards", leaderboards); return this; }
    }

    public class SocialLeaderboardDataRequest : GSTypedRequest<SocialLeaderboardDataRequest, LeaderboardDataResponse>
    {
        public SocialLeaderboardDataRequest() : base("SocialLeaderboardDataRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new LeaderboardDataResponse(response); }
        public SocialLeaderboardDataRequest SetLeaderboardShortCode(string code) { request.AddString("leaderboardShortCode", code); return this; }
        public SocialLeaderboardDataRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
        public SocialLeaderboardDataRequest SetDontErrorOnNotSocial(bool value) { request.AddBoolean("dontErrorOnNotSocial", value); return this; }
    }
}
