using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Reads one page of the DubaiLoc leaderboard. It uses the same short code string as the
	/// DubaiLoc score events. Every setter returns this, so filters can be chained before sending.
	/// </summary>
	public class LeaderboardDataRequest_DubaiLoc : GameSparks.Core.GSTypedRequest<LeaderboardDataRequest_DubaiLoc, LeaderboardDataResponse_DubaiLoc>
	{
		public LeaderboardDataRequest_DubaiLoc() : base("LeaderboardDataRequest")
		{
			// The constructor fixes the short code, so every instance targets DubaiLoc and it must
			// match the backend leaderboard's short code.
			request.AddString("leaderboardShortCode", "DubaiLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new LeaderboardDataResponse_DubaiLoc(response);
		}
		/// <summary>
		/// Set this value if you want to get details of a challenge leaderboard
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetChallengeInstanceId(string challengeInstanceId)
		{
			this.request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		/// <summary>
		/// The number of results to return ( the default is 50 )
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetEntryCount(long entryCount)
		{
			// Leaving this unset falls back to the server default.
			this.request.AddNumber("entryCount", entryCount );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players with their GameSparks userId within the supplied list. 
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetFriendIds(System.Collections.Generic.List<string> friendIds)
		{
			this.request.AddStringList("friendIds", friendIds );
			return this;
		}
		/// <summary>
		/// In addition to the results requested by offset/entryCount, you can use this boolean to tell the server to include the first entry of the the Leaderboard. Defaults to false.
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetIncludeFirst(long includeFirst)
		{
			this.request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		/// <summary>
		/// In addition to the results requested by offset/entryCount, you can use this boolean to tell the server to include the last entry of the the Leaderboard. Defaults to false.
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetIncludeLast(long includeLast)
		{
			this.request.AddNumber("includeLast", includeLast );
			return this;
		}
		/// <summary>
		/// The rank to start the page (for example pass in 11 to skip the top 10 entries on the leaderboard
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetOffset(long offset)
		{
			// Example: offset 11 with entryCount 10 returns ranks 11 to 20.
			this.request.AddNumber("offset", offset );
			return this;
		}
		/// <summary>
		/// If true then the leaderboard result will be filtered to only return results for the player and their social friends connected to hi-5. Default is false.
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetSocial(bool social)
		{
			this.request.AddBoolean("social", social );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players that are members of one of the teams with IDs in the supplied list. The current player must be a member of these teams.
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetTeamIds(System.Collections.Generic.List<string> teamIds)
		{
			// These lists are sent as given; an empty or unset list adds no team filter.
			this.request.AddStringList("teamIds", teamIds );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players that are members of one of the teams of the types in the supplied list. The current player must be a member of these teams.
		/// </summary>
		public LeaderboardDataRequest_DubaiLoc SetTeamTypes(System.Collections.Generic.List<string> teamTypes)
		{
			this.request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	}
}
