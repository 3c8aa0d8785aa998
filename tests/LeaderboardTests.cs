/*
 * Exercises friends' leaderboards built from records that several players post from their own
 * devices, with the Facebook user chosen through the FB_USER variable. The first groups check the
 * panel rows in best-first order, the highlight on the player's own row, photos saved once and
 * reused, and a redraw after a new record. Further checks cover friends' markers passing during a
 * round and the signed-out message. The rest sends the typed DubaiLoc requests directly, checking
 * pages, first and last rows, around-me windows, challenge boards, and refusal without sign-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Location = SaveLoadData.Location;

// Friends' leaderboards in the game, and the typed location requests.
public class LeaderboardTests : World
{
    /// <summary>
    /// Each player gets a device named after the user and signs in with a Fields record. FB_USER
    /// stays set on return, so the last player is still the current one at the next Launch.
    /// </summary>
    void PlayerWithRecord(string user, int record)
    {
        Environment.SetEnvironmentVariable("FB_USER", user);
        UseDevice(user);
        Launch();
        Data.records[Location.FieldsLoc] = record;
        Data.playTime = 10;
        Click("FacebookLoginButton");
        Frames(10);
    }

    [Fact]
    public void FriendsLeaderboardListsPlayersBestFirstWithOwnRowHighlighted()
    {
        PlayerWithRecord("Anna", 40);
        PlayerWithRecord("Ben", 25);
        // Relaunching as Ben, the last player, the board lists Anna's 40 above Ben's 25.
        Launch();
        List<LeaderboardEntry> board = LeaderboardData.instance.leaderboards[Location.FieldsLoc];
        Assert.Equal(new[] { "Anna", "Ben" }, board.Select(e => e.name));

        Click("LeaderboardButton");
        Frames(2);
        Assert.Equal("Anna", TextOf("LeaderboardPanel/Rows/Record1/Name"));
        Assert.Equal("40", TextOf("LeaderboardPanel/Rows/Record1/Score"));
        Assert.Equal("25", TextOf("LeaderboardPanel/Rows/Record2/Score"));
        // Only two players posted, so no third row is active.
        Assert.False(Active("LeaderboardPanel/Rows/Record3"));
        // Ben is the signed-in player, so the second row takes myRecordColor and Anna's first row
        // the ordinary recordColor.
        Color mine = LeaderboardData.instance.myRecordColor, theirs = LeaderboardData.instance.recordColor;
        Assert.Equal(theirs, Find("LeaderboardPanel/Rows/Record1").GetComponent<Image>().color);
        Assert.Equal(mine, Find("LeaderboardPanel/Rows/Record2").GetComponent<Image>().color);
        Assert.DoesNotContain("CreateProfilePhoto: error", log.ToString());
        // One photo file per friend is written under FacebookPhotos, named by facebookID.
        foreach (LeaderboardEntry entry in board)
            Assert.True(File.Exists(Path.Combine(dataPath, "FacebookPhotos", entry.facebookID + ".png")));

        // With the log cleared, a relaunch must not log CreateProfilePhoto yet still show a
        // non-default 50-wide photo, which shows the saved files are read back.
        log.GetStringBuilder().Clear();
        Launch();
        Click("LeaderboardButton");
        Frames(2);
        Assert.DoesNotContain("CreateProfilePhoto", log.ToString());
        Texture photo = Find("LeaderboardPanel/Rows/Record1/Photo").GetComponent<RawImage>().texture;
        Assert.NotSame(LeaderboardData.instance.defaultPhoto, photo);
        Assert.Equal(50, photo.width);

        // With Anna's entry removed, Ben's new record of 60 redraws the panel as one row showing
        // 60.
        LeaderboardData.instance.leaderboards[Location.FieldsLoc].RemoveAt(0);
        LeaderboardData.instance.NewPlayerRecord(Location.FieldsLoc, 60);
        Assert.Equal("60", TextOf("LeaderboardPanel/Rows/Record1/Score"));
        Assert.False(Active("LeaderboardPanel/Rows/Record2"));
    }

    [Fact]
    public void FriendsRecordsPassByAsMarkersDuringARound()
    {
        PlayerWithRecord("Anna", 30);
        PlayerWithRecord("Ben", 12);
        Launch();
        StartRound();
        Run("key UpArrow down");
        // Ben's own 12 is passed before Anna's 30, so his marker appears first; Anna's needs up to
        // 600 frames.
        FramesUntil(() => Active("FriendLines/MyLineRecord(Clone)"), 60);
        Assert.Equal("12", TextOf("FriendLines/MyLineRecord(Clone)/Holder/Score"));
        FramesUntil(() => Active("FriendLines/LineRecord(Clone)"), 600);
        Assert.Equal("30", TextOf("FriendLines/LineRecord(Clone)/Holder/Score"));
        // Anna's marker must be the first child of FriendLines.
        Assert.Equal(0, GameObject.Find("FriendLines").transform.Find("LineRecord(Clone)").GetSiblingIndex());
    }

    [Fact]
    public void SignedOutLeaderboardAsksForFacebook()
    {
        Launch();
        Click("LeaderboardButton");
        Frames(2);
        // With no sign-in the panel shows NoConnection and no rows.
        Assert.True(Active("NoConnection"));
        Assert.False(Active("LeaderboardPanel/Rows/Record1"));
    }

    /// <summary>
    /// Signs in without the game's button; the Facebook connect request's null callback means its
    /// answer is not read, and the three frames let it finish.
    /// </summary>
    static void SignInAs(string user)
    {
        Environment.SetEnvironmentVariable("FB_USER", user);
        FB.LogInWithReadPermissions(new[] { "public_profile" }, r => new FacebookConnectRequest().SetAccessToken(AccessToken.CurrentAccessToken.TokenString).Send(null));
        Frames(3);
    }

    [Fact]
    public void TypedLocationRequestsPostScoresAndReadPagesAndWindows()
    {
        Launch();
        // Each user posts a DubaiLoc score and a tenth of it to challenge "cup": Anna 30/3, Ben
        // 50/5, Cleo 10/1, Dan 40/4.
        var scores = new Dictionary<string, long> { { "Anna", 30 }, { "Ben", 50 }, { "Cleo", 10 }, { "Dan", 40 } };
        foreach (var pair in scores)
        {
            SignInAs(pair.Key);
            new LogEventRequest_DubaiLoc().Set_score(pair.Value).Send(null);
            new LogChallengeEventRequest_DubaiLoc().SetChallengeInstanceId("cup").Set_score(pair.Value / 10).Send(null);
            Frames(2);
        }
        // Dan, still signed in, posts 5 below his 40; the page below keeps 40, so the lower post
        // does not replace his score.
        new LogEventRequest_DubaiLoc().Set_score(5).Send(null);
        Frames(2);

        LeaderboardDataResponse_DubaiLoc page = null;
        // Sorted, the board is Ben 50, Dan 40, Anna 30, Cleo 10; offset 1 with two entries gives
        // Dan and Anna at ranks 2 and 3, with Ben as first and Cleo as last.
        new LeaderboardDataRequest_DubaiLoc().SetOffset(1).SetEntryCount(2).SetIncludeFirst(1).SetIncludeLast(1).Send(r => page = r);
        AroundMeLeaderboardResponse_DubaiLoc around = null;
        // One entry either side of Dan gives Ben, Dan, Anna.
        new AroundMeLeaderboardRequest_DubaiLoc().SetEntryCount(1).Send(r => around = r);
        LeaderboardDataResponse_DubaiLoc cup = null;
        new LeaderboardDataRequest_DubaiLoc().SetChallengeInstanceId("cup").SetEntryCount(10).Send(r => cup = r);
        Frames(2);

        Assert.Equal(new long?[] { 40, 30 }, page.Data_DubaiLoc.Select(e => e.score));
        Assert.Equal(new long?[] { 2, 3 }, page.Data_DubaiLoc.Select(e => e.Rank));
        Assert.Equal("Ben", page.First_DubaiLoc.Single().UserName);
        Assert.Equal("Cleo", page.Last_DubaiLoc.Single().UserName);
        Assert.Equal(new[] { "Ben", "Dan", "Anna" }, around.Data_DubaiLoc.Select(e => e.UserName));
        // The cup board holds only the challenge posts, 5, 4, 3, 1, and not the plain post of 5.
        Assert.Equal(new long?[] { 5, 4, 3, 1 }, cup.Data_DubaiLoc.Select(e => e.score));
    }

    [Fact]
    public void RequestsFailWithoutSignIn()
    {
        // Without sign-in the request answers with errors, and NOTAUTHORIZED sits under the
        // "authentication" key.
        Launch();
        LogEventResponse answer = null;
        new LogEventRequest_DubaiLoc().Set_score(5).Send(r => answer = r);
        Frames(2);
        Assert.True(answer.HasErrors);
        Assert.Equal("NOTAUTHORIZED", answer.Errors.GetString("authentication"));
    }
}
