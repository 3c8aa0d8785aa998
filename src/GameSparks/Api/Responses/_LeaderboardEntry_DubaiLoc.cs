/*
 * Exposes a leaderboard entry's "score" as a nullable number read from the wrapped entry data.
 */
namespace GameSparks.Api.Responses{
	public class _LeaderboardEntry_DubaiLoc : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_DubaiLoc (GameSparks.Core.GSData data) : base(data){}
		public long? score{
			get { return response.GetNumber("score"); }
		}
	}
}
