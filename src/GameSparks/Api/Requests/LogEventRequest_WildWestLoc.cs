/*
 * Builds a LogEventRequest whose constructor fixes the eventKey to "WildWestLoc" and which holds a
 * single numeric score. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_WildWestLoc : GameSparks.Core.GSTypedRequest<LogEventRequest_WildWestLoc, LogEventResponse>
	{
		public LogEventRequest_WildWestLoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "WildWestLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		/// <summary>
		/// Stores the score under "score" and returns this instance for chained calls.
		/// </summary>
		public LogEventRequest_WildWestLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
