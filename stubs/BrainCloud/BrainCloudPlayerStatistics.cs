// Stand-in for the brainCloud client library's player statistics service (not rebuilt): statistics
// and experience points of the signed-in player in the in-process BrainCloudServer.
using System;
using System.Collections.Generic;
using LitJson;

namespace BrainCloud {
	/// <summary>
	/// Statistics and experience points change at once in the in-process store and only the reply
	/// waits, where the library sends a request to the brainCloud server.
	/// </summary>
	public class BrainCloudPlayerStatistics {
		readonly BrainCloudClient client;

		internal BrainCloudPlayerStatistics(BrainCloudClient client) {
			this.client = client;
		}

		public void ReadAllPlayerStats(SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			JsonData d = new JsonData();
			d["statistics"] = BrainCloudServer.Statistics(a);
			client.Reply(d, success, cbObject);
		}

		public void IncrementPlayerStats(Dictionary<string, object> stats, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			Dictionary<string, object> result = new Dictionary<string, object>(a.statistics);
			if (stats != null) {
				foreach (var p in stats) {
					object old;
					result.TryGetValue(p.Key, out old);
					object v = p.Value;
					if (v is int || v is long || v is short || v is byte) {
						if (old is double) result[p.Key] = (double)old + Convert.ToDouble(v);
						else result[p.Key] = (old == null ? 0L : (long)old) + Convert.ToInt64(v);
					} else if (v is float || v is double || v is decimal) {
						result[p.Key] = (old == null ? 0.0 : Convert.ToDouble(old)) + Convert.ToDouble(v);
					} else {
						client.Fail(400, BrainCloudServer.BAD_REQUEST, "Statistic " + p.Key + " is not incremented by a number", failure, cbObject);
						return;
					}
				}
			}
			a.statistics = result;
			client.Reply(BrainCloudServer.Progress(a), success, cbObject);
		}

		public void ResetAllPlayerStats(SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			foreach (string k in new List<string>(a.statistics.Keys)) a.statistics[k] = 0L;
			a.experiencePoints = 0;
			client.Reply(BrainCloudServer.Progress(a), success, cbObject);
		}

		public void IncrementExperiencePoints(int xpValue, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			a.experiencePoints += xpValue;
			client.Reply(BrainCloudServer.Progress(a), success, cbObject);
		}
	}
}
