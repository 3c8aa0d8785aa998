// Stand-in for the GameSparks backend: an in-process server that keeps players (id, display name,
// Facebook id, Currency1, virtual goods, script data) and leaderboards (best score per player),
// in memory or, when GAMESPARKS_SERVER_DIR names a folder, as JSON there. Every answer is built
// from what was sent before.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameSparks.Core
{
    internal static class Server
    {
        static GSData memory;

        static string StateFile
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAMESPARKS_SERVER_DIR");
                return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "server.json");
            }
        }

        static GSData Load()
        {
            string file = StateFile;
            if (file != null && File.Exists(file))
                return (GSData)GSData.FromJson(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
            if (file == null && memory != null) return memory;
            var state = new GSData();
            state["players"] = new List<object>();
            state["tokens"] = new GSData();
            state["boards"] = new GSData();
            return state;
        }

        static void Save(GSData state)
        {
            string file = StateFile;
            if (file == null) { memory = state; return; }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, state.ToString());
        }

        internal static void Reset() { memory = null; }

        internal static bool Knows(string token)
        {
            return !string.IsNullOrEmpty(token) && Load().GetGSData("tokens").GetString(token) != null;
        }

        static List<object> Players(GSData state) { return (List<object>)state.GetObjectList("players"); }

        static GSObject Error(string key, string message)
        {
            var error = new GSData();
            error[key] = message;
            var answer = new GSObject();
            answer["error"] = error;
            return answer;
        }

        internal static GSObject Handle(string type, GSData request, string token)
        {
            GSData state = Load();
            GSData player = null;
            string id = string.IsNullOrEmpty(token) ? null : state.GetGSData("tokens").GetString(token);
            if (id != null) player = Players(state).Cast<GSData>().First(p => p.GetString("userId") == id);
            if (type == "FacebookConnectRequest") return Connect(state, request);
            if (player == null) return Error("authentication", "NOTAUTHORIZED");
            GSObject answer = new GSObject();
            string eventKey = request.GetString("eventKey");
            string challenge = request.GetString("challengeInstanceId");
            switch (type)
            {
                case "AccountDetailsRequest":
                    answer["userId"] = player.GetString("userId");
                    answer["displayName"] = player.GetString("displayName");
                    var ids = new GSData();
                    ids["FB"] = player.GetString("FB");
                    answer["externalIds"] = ids;
                    answer["currency1"] = player.GetNumber("currency1");
                    answer["virtualGoods"] = player.GetGSData("virtualGoods");
                    if (player.GetGSData("scriptData") != null) answer["scriptData"] = player.GetGSData("scriptData");
                    return answer;
                case "LogEventRequest":
                case "LogChallengeEventRequest":
                    if (type == "LogChallengeEventRequest" && challenge == null) return Error("challengeInstanceId", "REQUIRED");
                    // In GameSparks, what a logged event does is set by the game's own Cloud Code
                    // and leaderboard setup; here UpdateSaving and score events are handled by
                    // this fixed code.
                    if (eventKey == "UpdateSaving") UpdateSaving(state, player, request, challenge);
                    else if (request.GetNumber("score") is long score) Post(state, Board(eventKey, challenge), player, score);
                    else return Error("eventKey", "INVALID");
                    break;
                case "GetLeaderboardEntriesRequest":
                    foreach (string code in request.GetObjectList("leaderboards").Cast<string>())
                    {
                        GSData entry = Rows(state, code, null).FirstOrDefault(r => r.GetString("userId") == id);
                        if (entry != null) answer[code] = entry;
                    }
                    break;
                case "SocialLeaderboardDataRequest":
                case "LeaderboardDataRequest":
                case "AroundMeLeaderboardRequest":
                    var friends = request.GetObjectList("friendIds")?.Cast<string>().ToList();
                    List<GSData> rows = Rows(state, Board(request.GetString("leaderboardShortCode"), challenge), friends);
                    int count = (int)(request.GetNumber("entryCount") ?? 10);
                    int from = (int)(request.GetNumber("offset") ?? 0);
                    if (type == "AroundMeLeaderboardRequest")
                    {
                        int me = rows.FindIndex(r => r.GetString("userId") == id);
                        from = me < 0 ? rows.Count : Math.Max(0, me - count);
                        count = me < 0 ? 0 : me - from + count + 1;
                    }
                    answer["data"] = rows.Skip(from).Take(count).Cast<object>().ToList();
                    answer["first"] = rows.Take((int)(request.GetNumber("includeFirst") ?? 0)).Cast<object>().ToList();
                    int last = (int)(request.GetNumber("includeLast") ?? 0);
                    answer["last"] = rows.Skip(Math.Max(0, rows.Count - last)).Cast<object>().ToList();
                    answer["leaderboardShortCode"] = request.GetString("leaderboardShortCode");
                    break;
                default:
                    return Error("@class", "UNKNOWN " + type);
            }
            Save(state);
            return answer;
        }

        static GSObject Connect(GSData state, GSData request)
        {
            string user = Facebook.Unity.AccessToken.UserOf(request.GetString("accessToken"));
            if (user == null) return Error("accessToken", "NOTAUTHORIZED");
            string fbId = Facebook.Unity.AccessToken.IdOf(user);
            List<object> players = Players(state);
            GSData player = players.Cast<GSData>().FirstOrDefault(p => p.GetString("FB") == fbId);
            bool created = player == null;
            if (created)
            {
                player = new GSData();
                // Ids are numbered from the player count (player1, player2 and so on), whereas
                // GameSparks gives each player an opaque generated id.
                player["userId"] = "player" + (players.Count + 1);
                player["displayName"] = user;
                player["FB"] = fbId;
                player["currency1"] = 0L;
                player["virtualGoods"] = new GSData();
                players.Add(player);
            }
            GSData tokens = state.GetGSData("tokens");
            string token = "token-" + player.GetString("userId") + "-" + (tokens.BaseData.Count + 1);
            tokens[token] = player.GetString("userId");
            Save(state);
            var answer = new GSObject();
            answer["authToken"] = token;
            answer["userId"] = player.GetString("userId");
            answer["displayName"] = player.GetString("displayName");
            answer["newPlayer"] = created;
            return answer;
        }

        /// <summary>Keeps the device save in the shape the game reads back.</summary>
        static void UpdateSaving(GSData state, GSData player, GSData request, string challenge)
        {
            player["currency1"] = request.GetNumber("coins") ?? 0;
            var goods = new GSData();
            foreach (var item in request.GetGSData("balloons")?.BaseData ?? new Dictionary<string, object>())
                if (Convert.ToInt64(item.Value) != 0) goods[item.Key] = 1L;
            foreach (var item in request.GetGSData("locations")?.BaseData ?? new Dictionary<string, object>())
                if (Convert.ToInt64(item.Value) != 0) goods[item.Key] = 1L;
            foreach (var item in request.GetGSData("upgrades")?.BaseData ?? new Dictionary<string, object>())
                goods[item.Key] = Convert.ToInt64(item.Value);
            goods["AdsFree"] = request.GetNumber("adsFree") ?? 0;
            player["virtualGoods"] = goods;
            var sync = new GSData();
            sync["LastSync"] = request.GetNumber("lastSync") ?? 0;
            sync["CurrentBalloon"] = request.GetString("currentBalloon");
            sync["Distance"] = request.GetNumber("distance") ?? 0;
            sync["CurrentUpgrades"] = request.GetGSData("currentUpgrades") ?? new GSData();
            sync["MissionID"] = request.GetNumber("missionID") ?? 0;
            var progress = new GSData();
            GSData sent = request.GetGSData("missionProgress") ?? new GSData();
            foreach (string key in new[] { "First", "Second", "Third" }) progress[key] = sent.GetNumber(key) ?? 0;
            sync["MissionProgress"] = progress;
            var script = new GSData();
            script["SyncData"] = sync;
            player["scriptData"] = script;
            foreach (var item in request.GetGSData("records")?.BaseData ?? new Dictionary<string, object>())
                Post(state, Board(item.Key, challenge), player, Convert.ToInt64(item.Value));
        }

        static string Board(string code, string challenge) { return challenge == null ? code : code + "." + challenge; }

        static void Post(GSData state, string board, GSData player, long score)
        {
            GSData boards = state.GetGSData("boards");
            GSData scores = boards.GetGSData(board) ?? new GSData();
            boards[board] = scores;
            string id = player.GetString("userId");
            // Only a higher score replaces the player's entry, whereas in GameSparks how an entry
            // is kept depends on the leaderboard's configuration.
            if (scores.GetNumber(id) is long best && best >= score) return;
            scores[id] = score;
        }

        /// <summary>The board's entries, best first, ranked from 1.</summary>
        static List<GSData> Rows(GSData state, string board, List<string> friendIds)
        {
            GSData scores = state.GetGSData("boards").GetGSData(board) ?? new GSData();
            var players = Players(state).Cast<GSData>().ToDictionary(p => p.GetString("userId"));
            var rows = new List<GSData>();
            foreach (var item in scores.BaseData.OrderByDescending(p => Convert.ToInt64(p.Value)))
            {
                if (friendIds != null && !friendIds.Contains(item.Key)) continue;
                GSData p = players[item.Key];
                var row = new GSData();
                row["userId"] = item.Key;
                row["userName"] = p.GetString("displayName");
                var ids = new GSData();
                ids["FB"] = p.GetString("FB");
                row["externalIds"] = ids;
                row["rank"] = (long)rows.Count + 1;
                row["score"] = Convert.ToInt64(item.Value);
                rows.Add(row);
            }
            return rows;
        }
    }
}
