/*
 * Builds a LogChallengeEventRequest with eventKey fixed to "WildWestLoc" at construction. Callers
 * chain a challenge instance id and a numeric score onto it, and BuildResponse turns the server
 * reply into a LogChallengeEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_WildWestLoc : GameSparks.Core.GSTypedRequest<LogChallengeEventRequest_WildWestLoc, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_WildWestLoc() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "WildWestLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogChallengeEventResponse((GameSparks.Core.GSData)response);
		}
		public LogChallengeEventRequest_WildWestLoc SetChallengeInstanceId(string challengeInstanceId)
		{
			this.request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		/// <summary>
		/// Records the score as a number under "score" and returns this instance so it chains with
		/// the id setter.
		/// </summary>
		public LogChallengeEventRequest_WildWestLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
