/*
 * Builds a LogEventRequest with eventKey fixed to "UpdateSaving" that carries the same save
 * snapshot as the challenge variant but has no challenge instance id. Counters such as lastSync,
 * coins, distance, coinsCount, missionID, avoidCrash and adsFree are sent as numbers. Balloons,
 * locations, records, upgrades, currentUpgrades and missionProgress are sent as nested GSData
 * objects, and currentBalloon is sent as a string. Each setter adds one attribute and returns
 * this, so the snapshot is assembled by chaining before sending, and this class adds no attribute
 * whose setter is never called.
 */
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UpdateSaving : GameSparks.Core.GSTypedRequest<LogEventRequest_UpdateSaving, LogEventResponse>
	{
		public LogEventRequest_UpdateSaving() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UpdateSaving");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LogEventResponse((GameSparks.Core.GSData)response);
		}
		public LogEventRequest_UpdateSaving Set_lastSync( long value )
		{
			this.request.AddNumber("lastSync", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_coins( long value )
		{
			this.request.AddNumber("coins", value);
			return this;
		}
		/// <summary>
		/// The nested GSData travels under "balloons" with whatever inner keys the caller put into
		/// it.
		/// </summary>
		public LogEventRequest_UpdateSaving Set_balloons( GameSparks.Core.GSData value )
		{
			this.request.AddObject("balloons", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_locations( GameSparks.Core.GSData value )
		{
			this.request.AddObject("locations", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_records( GameSparks.Core.GSData value )
		{
			this.request.AddObject("records", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_upgrades( GameSparks.Core.GSData value )
		{
			this.request.AddObject("upgrades", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_currentUpgrades( GameSparks.Core.GSData value )
		{
			this.request.AddObject("currentUpgrades", value);
			return this;
		}
		/// <summary>
		/// This is the only string-valued field in the snapshot, and every other scalar goes as a
		/// number.
		/// </summary>
		public LogEventRequest_UpdateSaving Set_currentBalloon( string value )
		{
			this.request.AddString("currentBalloon", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_distance( long value )
		{
			this.request.AddNumber("distance", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_coinsCount( long value )
		{
			this.request.AddNumber("coinsCount", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_missionID( long value )
		{
			this.request.AddNumber("missionID", value);
			return this;
		}
		/// <summary>
		/// Progress is sent as a nested object, whereas missionID is sent as a plain number.
		/// </summary>
		public LogEventRequest_UpdateSaving Set_missionProgress( GameSparks.Core.GSData value )
		{
			this.request.AddObject("missionProgress", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_avoidCrash( long value )
		{
			this.request.AddNumber("avoidCrash", value);
			return this;
		}
		public LogEventRequest_UpdateSaving Set_adsFree( long value )
		{
			this.request.AddNumber("adsFree", value);
			return this;
		}
	}
}
