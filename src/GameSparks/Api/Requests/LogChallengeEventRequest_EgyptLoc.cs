/*
 * Builds a LogChallengeEventRequest whose eventKey is fixed to "EgyptLoc" when constructed.
 * Chained setters add the challenge instance id and a numeric score, and BuildResponse wraps the
 * reply as a LogChallengeEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_EgyptLoc : GameSparks.Core.GSTypedRequest<LogChallengeEventRequest_EgyptLoc, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_EgyptLoc() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "EgyptLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogChallengeEventResponse((GameSparks.Core.GSData)response);
		}
		public LogChallengeEventRequest_EgyptLoc SetChallengeInstanceId(string challengeInstanceId)
		{
			this.request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		/// <summary>
		/// Stores the score as a number under "score" and returns this instance for further chained
		/// calls.
		/// </summary>
		public LogChallengeEventRequest_EgyptLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
