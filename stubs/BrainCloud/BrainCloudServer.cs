// Stand-in for the brainCloud server (a remote service, not rebuilt): one in-memory store per process
// with accounts, statistics, XP levels, achievements and leaderboards.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace BrainCloud {
	public static class BrainCloudServer {
		public const int WRONG_PASSWORD = 40307, UNKNOWN_ACCOUNT = 40208, UNKNOWN_EMAIL = 40209;
		public const int NO_SESSION = 40304, UNKNOWN_LEADERBOARD = 40410, BAD_REQUEST = 40001;

		public class Account {
			public string profileId, externalId, password, playerName = "";
			public bool isEmail;
			public int experiencePoints;
			public Dictionary<string, object> statistics = new Dictionary<string, object>();
			public JsonData attributes = EmptyObject();
			public List<string> awarded = new List<string>();
		}

		public class XpLevel {
			public int level, experience;
			public string statusTitle;
		}

		public class AchievementDef {
			public string id, title, description, imageUrl;
		}

		public class Score {
			public Account account;
			public long score;
			public JsonData data;
		}

		public static Dictionary<string, Account> accounts;
		public static Account session;
		public static List<XpLevel> xpLevels;
		public static List<AchievementDef> achievements;
		public static Dictionary<string, List<Score>> leaderboards;

		static BrainCloudServer() {
			Reset();
		}

		// stand-in host entry: empties the store, XP levels and achievements included (whoever configures the service stores them), and resets the client
		public static void Reset() {
			accounts = new Dictionary<string, Account>();
			session = null;
			leaderboards = new Dictionary<string, List<Score>>();
			xpLevels = new List<XpLevel>();
			achievements = new List<AchievementDef>();
			BrainCloudWrapper.GetBC().Reset();
		}

		public static int LevelFor(int experience) {
			int level = 0;
			foreach (XpLevel l in xpLevels)
				if (experience >= l.experience) level = l.level;
			return level;
		}

		internal static JsonData EmptyObject() {
			JsonData o = new JsonData();
			o.SetJsonType(JsonType.Object);
			return o;
		}

		internal static JsonData EmptyArray() {
			JsonData a = new JsonData();
			a.SetJsonType(JsonType.Array);
			return a;
		}

		// a JSON object sent by the client, or null when it is not one
		internal static JsonData ParseObject(string json) {
			try {
				JsonData o = JsonMapper.ToObject(json);
				return o != null && o.IsObject ? o : null;
			} catch (Exception) {
				return null;
			}
		}

		internal static JsonData Statistics(Account a) {
			JsonData s = EmptyObject();
			foreach (var p in a.statistics)
				s[p.Key] = p.Value is double ? new JsonData((double)p.Value) : new JsonData((long)p.Value);
			return s;
		}

		// the player's statistics, experience points and level, the part most replies share
		internal static JsonData Progress(Account a) {
			JsonData d = new JsonData();
			d["statistics"] = Statistics(a);
			d["experiencePoints"] = a.experiencePoints;
			d["experienceLevel"] = LevelFor(a.experiencePoints);
			return d;
		}

		internal static long ServerTime() {
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		internal static List<Score> Ranked(string leaderboardId, BrainCloudSocialLeaderboard.SortOrder order) {
			List<Score> scores = leaderboards[leaderboardId];
			return (order == BrainCloudSocialLeaderboard.SortOrder.HIGH_TO_LOW ? scores.OrderByDescending(s => s.score) : scores.OrderBy(s => s.score)).ToList();
		}
	}
}
