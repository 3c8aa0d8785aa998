/*
 * Builds a LogEventRequest whose eventKey is fixed to "ItalyLoc" and which carries one numeric
 * score. The server reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_ItalyLoc : GameSparks.Core.GSTypedRequest<LogEventRequest_ItalyLoc, LogEventResponse>
	{
		public LogEventRequest_ItalyLoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "ItalyLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		/// <summary>
		/// Returns this so the score can be set within a chained call.
		/// </summary>
		public LogEventRequest_ItalyLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
