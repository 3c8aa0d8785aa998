using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Reads DubaiLoc leaderboard entries around the current player instead of a fixed page. There
	/// is no offset setter because the player's own rank sets the position.
	/// </summary>
	public class AroundMeLeaderboardRequest_DubaiLoc : GameSparks.Core.GSTypedRequest<AroundMeLeaderboardRequest_DubaiLoc, AroundMeLeaderboardResponse_DubaiLoc>
	{
		public AroundMeLeaderboardRequest_DubaiLoc() : base("AroundMeLeaderboardRequest")
		{
			// The constructor fixes the short code, so every instance targets DubaiLoc and it must
			// match the backend leaderboard's short code.
			request.AddString("leaderboardShortCode", "DubaiLoc");
		}
		protected override GameSparks.Core.GSTypedResponse BuildResponse(GameSparks.Core.GSObject response)
		{
			return new AroundMeLeaderboardResponse_DubaiLoc(response);
		}
		/// <summary>
		/// The number of results to return either side of the player ( the default is 10 )
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetEntryCount(long entryCount)
		{
			// Example: entryCount 10 asks for up to 10 entries above and 10 below the player, up
			// to 21 rows counting the player.
			this.request.AddNumber("entryCount", entryCount );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players with their GameSparks userId within the supplied list. 
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetFriendIds(System.Collections.Generic.List<string> friendIds)
		{
			this.request.AddStringList("friendIds", friendIds );
			return this;
		}
		/// <summary>
		/// In addition to the results requested by offset/entryCount, you can use this boolean to tell the server to include the first entry of the the Leaderboard. Defaults to false.
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetIncludeFirst(long includeFirst)
		{
			// Adds the top entry on top of the rows around the player, so it can appear even when
			// the player ranks far below it.
			this.request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		/// <summary>
		/// In addition to the results requested by offset/entryCount, you can use this boolean to tell the server to include the last entry of the the Leaderboard. Defaults to false.
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetIncludeLast(long includeLast)
		{
			this.request.AddNumber("includeLast", includeLast );
			return this;
		}
		/// <summary>
		/// If true then the leaderboard result will be filtered to only return results for the player and their social friends connected to hi-5. Default is false.
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetSocial(bool social)
		{
			this.request.AddBoolean("social", social );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players that are members of one of the teams with IDs in the supplied list. The current player must be a member of these teams.
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetTeamIds(System.Collections.Generic.List<string> teamIds)
		{
			// The current player must belong to the listed teams, or the filter cannot match them.
			this.request.AddStringList("teamIds", teamIds );
			return this;
		}
		/// <summary>
		/// If this list is populated then the leaderboard result will be filtered to only return results for players that are members of one of the teams of the types in the supplied list. The current player must be a member of these teams.
		/// </summary>
		public AroundMeLeaderboardRequest_DubaiLoc SetTeamTypes(System.Collections.Generic.List<string> teamTypes)
		{
			this.request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	}
}
