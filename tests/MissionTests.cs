/*
 * Checks the mission rules applied through MissionsController.AddProgress during rounds. Only the
 * first mission of a type counts, and its notice shows only when progress reaches the goal
 * exactly. Round missions start over each round unless reached. A finished set pays its 100-coin
 * reward and moves on to the next set and rank. Once the last set is done, further progress is
 * ignored.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MissionType = MissionsController.MissionType;

// Missions and MissionsController.AddProgress's rules.
public class MissionTests : World
{
    static MissionsController Missions { get { return MissionsController.instance; } }

    [Fact]
    public void OnlyTheFirstMissionOfATypeCountsAndTheNoticeShowsExactlyAtTheGoal()
    {
        Launch();
        // Set 0 is replaced by two coin missions and a distance one, so a coin can be seen
        // counting for the first only.
        Missions.missionSets[0].mission = new[]
        {
            new Mission { missionType = MissionType.PickCoins, goal = 2, description = "Two coins" },
            new Mission { missionType = MissionType.PickCoins, goal = 5, description = "Five coins" },
            new Mission { missionType = MissionType.Distance, goal = 50, description = "Far" },
        };
        StartRound();
        Run("key UpArrow down");
        Run("spawn Coin 0 0");
        Frames(2);
        Assert.Equal(new[] { 1, 0 }, Data.missionProgress.Take(2));
        Assert.False(Active("MissionNotice"));
        Run("spawn Coin 0 0");
        Frames(2);
        Assert.Equal(new[] { 2, 0 }, Data.missionProgress.Take(2));
        Assert.Equal("Two coins", TextOf("NoticeText"));
        // A third coin passes the goal of 2 without queuing a second notice, and 130 frames later
        // the notice is hidden.
        Run("spawn Coin 0 0");
        Frames(2);
        Assert.Empty(Missions.missionCompleated.queue);
        Frames(130);
        Assert.False(Active("MissionNotice"));
    }

    [Fact]
    public void RoundMissionsRestartAtEachRoundUnlessReached()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Frames(130);
        FallToTheGround();
        // Distance, in slot 0, has grown, and slot 2 is between 0 and its goal of 15.
        Assert.True(Data.missionProgress[0] > 0 && Data.missionProgress[2] > 0 && Data.missionProgress[2] < 15);
        int distance = Data.missionProgress[0];
        FramesUntil(() => Active("PlayAgainButton"));
        Click("PlayAgainButton");
        // Play Again keeps the distance but resets the unreached slot 2 to 0.
        Assert.Equal(distance, Data.missionProgress[0]);
        Assert.Equal(0, Data.missionProgress[2]);
    }

    [Fact]
    public void FinishedSetPaysItsRewardAndTheNextSetAndRankShow()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        for (int i = 0; i < 3; i++) Run("spawn Coin " + i + " 0");
        // Reaching 15 in slot 2 finishes set 0, so missionID becomes 1 and all progress resets to
        // zeros.
        FramesUntil(() => Data.missionProgress[2] >= 15);
        FallToTheGround();
        Assert.Equal(1, Data.missionID);
        Assert.Equal(new[] { 0, 0, 0 }, Data.missionProgress);
        int coins = GameController.instance.coins;
        FramesUntil(() => Missions.missionID == 1);
        // Coins are the starting 50, plus the round's pickups, plus the set's 100 reward.
        Assert.Equal(50 + coins + 100, Data.coins);
        Assert.Equal("100", TextOf("RewardCoins"));
        FramesUntil(() => Active("MenuButton"));
        Assert.Equal("Pick up a jerrican", TextOf("Mission1/Description"));
        Assert.Equal("2", TextOf("MissionNumber"));
        Assert.Equal("Pilot", TextOf("RankName"));
    }

    [Fact]
    public void TheLastSetEndsTheMissions()
    {
        Launch();
        // Set 2 is the last, so all sets count as done, and a distance of 5 leaves progress at
        // zeros.
        Data.missionID = 2;
        Missions.UpdateMissionID();
        Assert.True(Missions.CheckCompleatedAllSets());
        Missions.AddProgress(MissionType.Distance, 5);
        Assert.Equal(new[] { 0, 0, 0 }, Data.missionProgress);
    }
}
