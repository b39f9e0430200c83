// Stand-in for the brainCloud client library's social leaderboard service (not rebuilt): global
// leaderboards of the in-process BrainCloudServer; a leaderboard exists once a score is posted to it
// and keeps each player's best (highest) score.
using LitJson;

namespace BrainCloud {
	public class BrainCloudSocialLeaderboard {
		public enum SortOrder { HIGH_TO_LOW = 0, LOW_TO_HIGH = 1 }

		readonly BrainCloudClient client;

		internal BrainCloudSocialLeaderboard(BrainCloudClient client) {
			this.client = client;
		}

		public void PostScoreToLeaderboard(string leaderboardId, long score, string jsonOtherData, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			JsonData data = string.IsNullOrEmpty(jsonOtherData) ? BrainCloudServer.EmptyObject() : BrainCloudServer.ParseObject(jsonOtherData);
			if (data == null) {
				client.Fail(400, BrainCloudServer.BAD_REQUEST, "Score data is not a JSON object", failure, cbObject);
				return;
			}
			// Unlike brainCloud, where a leaderboard must already be configured on the service
			// before scores are posted, this stub creates it on first use.
			if (!BrainCloudServer.leaderboards.ContainsKey(leaderboardId))
				BrainCloudServer.leaderboards.Add(leaderboardId, new System.Collections.Generic.List<BrainCloudServer.Score>());
			var scores = BrainCloudServer.leaderboards[leaderboardId];
			BrainCloudServer.Score mine = scores.Find(s => s.account == a);
			// brainCloud chooses which score to keep by the leaderboard's configured type, such as
			// last value or cumulative, rather than always the higher one.
			if (mine == null)
				scores.Add(new BrainCloudServer.Score { account = a, score = score, data = data });
			else if (score > mine.score) {
				mine.score = score;
				mine.data = data;
			}
			client.Reply(null, success, cbObject);
		}

		public void GetGlobalLeaderboardPage(string leaderboardId, SortOrder sort, int startIndex, int endIndex, bool includeLeaderboardSize, SuccessCallback success, FailureCallback failure, object cbObject) {
			if (client.Session(failure, cbObject) == null || !Known(leaderboardId, failure, cbObject)) return;
			var ranked = BrainCloudServer.Ranked(leaderboardId, sort);
			JsonData list = BrainCloudServer.EmptyArray();
			for (int i = System.Math.Max(startIndex, 0); i <= endIndex && i < ranked.Count; i++) {
				JsonData e = new JsonData();
				e["playerId"] = ranked[i].account.profileId;
				e["playerName"] = ranked[i].account.playerName;
				e["score"] = ranked[i].score;
				e["data"] = ranked[i].data;
				e["index"] = i;
				e["rank"] = i + 1;
				list.Add(e);
			}
			JsonData d = new JsonData();
			d["leaderboardId"] = leaderboardId;
			d["moreBefore"] = startIndex > 0 && ranked.Count > 0;
			d["moreAfter"] = endIndex < ranked.Count - 1;
			if (includeLeaderboardSize) d["leaderboardSize"] = ranked.Count;
			d["leaderboard"] = list;
			d["server_time"] = BrainCloudServer.ServerTime();
			client.Reply(d, success, cbObject);
		}

		public void ResetLeaderboardScore(string leaderboardId, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null || !Known(leaderboardId, failure, cbObject)) return;
			BrainCloudServer.leaderboards[leaderboardId].RemoveAll(s => s.account == a);
			client.Reply(null, success, cbObject);
		}

		bool Known(string leaderboardId, FailureCallback failure, object cbObject) {
			if (leaderboardId != null && BrainCloudServer.leaderboards.ContainsKey(leaderboardId)) return true;
			client.Fail(400, BrainCloudServer.UNKNOWN_LEADERBOARD, "Unknown leaderboard " + leaderboardId, failure, cbObject);
			return false;
		}
	}
}
