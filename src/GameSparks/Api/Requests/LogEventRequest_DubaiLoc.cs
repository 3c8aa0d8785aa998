/*
 * Builds a LogEventRequest with eventKey fixed to "DubaiLoc" that carries a single numeric score.
 * The server reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DubaiLoc : GameSparks.Core.GSTypedRequest<LogEventRequest_DubaiLoc, LogEventResponse>
	{
		public LogEventRequest_DubaiLoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DubaiLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		/// <summary>
		/// Returns this so the score can be set inline before sending.
		/// </summary>
		public LogEventRequest_DubaiLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
