/*
 * Builds a LogEventRequest tied to the "FieldsLoc" eventKey that holds a single numeric score.
 * BuildResponse wraps the reply as a LogEventResponse.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_FieldsLoc : GameSparks.Core.GSTypedRequest<LogEventRequest_FieldsLoc, LogEventResponse>
	{
		public LogEventRequest_FieldsLoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "FieldsLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		/// <summary>
		/// Writes the score under "score" and returns this instance for chaining.
		/// </summary>
		public LogEventRequest_FieldsLoc Set_score( long value )
		{
			this.request.AddNumber("score", value);
			return this;
		}
	}
}
