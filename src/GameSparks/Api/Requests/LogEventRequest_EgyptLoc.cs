/*
 * Builds a LogEventRequest whose constructor fixes the eventKey to "EgyptLoc" and which holds one
 * numeric score. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_EgyptLoc : GameSparks.Core.GSTypedRequest<LogEventRequest_EgyptLoc, LogEventResponse>
	{
		public LogEventRequest_EgyptLoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "EgyptLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		/// <summary>
		/// Returns this so the score setter can be chained.
		/// </summary>
		public LogEventRequest_EgyptLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
