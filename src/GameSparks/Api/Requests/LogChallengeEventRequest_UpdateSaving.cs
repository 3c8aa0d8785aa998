/*
 * Builds a LogChallengeEventRequest with its eventKey fixed to "UpdateSaving" that carries a save
 * snapshot for one challenge instance. Scalar counters such as lastSync, coins, distance,
 * coinsCount and missionID go as numbers. Balloons, locations, records, upgrades, currentUpgrades
 * and missionProgress go as nested GSData objects, and currentBalloon goes as a string. Each
 * setter writes one attribute into the inherited request data and returns this, so the calls chain
 * in any order before sending. This class adds no attribute whose setter is never called.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_UpdateSaving : GameSparks.Core.GSTypedRequest<LogChallengeEventRequest_UpdateSaving, LogChallengeEventResponse>
	{
		/// <summary>
		/// Setting eventKey here ties every instance to this one event, and none of the setters
		/// writes that key.
		/// </summary>
		public LogChallengeEventRequest_UpdateSaving() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UpdateSaving");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogChallengeEventResponse((GameSparks.Core.GSData)response);
		}
		public LogChallengeEventRequest_UpdateSaving SetChallengeInstanceId(string challengeInstanceId)
		{
			this.request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_lastSync( long value )
		{
			this.request.AddNumber("lastSync", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_coins( long value )
		{
			this.request.AddNumber("coins", value);
			return this;
		}
		/// <summary>
		/// Adds a nested GSData object under "balloons", and its inner structure is whatever the
		/// caller built.
		/// </summary>
		public LogChallengeEventRequest_UpdateSaving Set_balloons( GameSparks.Core.GSData value )
		{
			this.request.AddObject("balloons", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_locations( GameSparks.Core.GSData value )
		{
			this.request.AddObject("locations", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_records( GameSparks.Core.GSData value )
		{
			this.request.AddObject("records", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_upgrades( GameSparks.Core.GSData value )
		{
			this.request.AddObject("upgrades", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_currentUpgrades( GameSparks.Core.GSData value )
		{
			this.request.AddObject("currentUpgrades", value);
			return this;
		}
		/// <summary>
		/// Apart from the challenge instance id, this is the only save field sent as a string. The
		/// other scalars go as numbers.
		/// </summary>
		public LogChallengeEventRequest_UpdateSaving Set_currentBalloon( string value )
		{
			this.request.AddString("currentBalloon", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_distance( long value )
		{
			this.request.AddNumber("distance", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_coinsCount( long value )
		{
			this.request.AddNumber("coinsCount", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_missionID( long value )
		{
			this.request.AddNumber("missionID", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_missionProgress( GameSparks.Core.GSData value )
		{
			this.request.AddObject("missionProgress", value);
			return this;
		}
		public LogChallengeEventRequest_UpdateSaving Set_avoidCrash( long value )
		{
			this.request.AddNumber("avoidCrash", value);
			return this;
		}
		/// <summary>
		/// Takes a long like the other counters, so the server receives a number and the caller
		/// chooses how the value is encoded.
		/// </summary>
		public LogChallengeEventRequest_UpdateSaving Set_adsFree( long value )
		{
			this.request.AddNumber("adsFree", value);
			return this;
		}
	}
}
