// Stand-in for the brainCloud client library's player state service (not rebuilt): name, attributes,
// state and logout of the signed-in player in the in-process BrainCloudServer.
using System.Collections.Generic;
using LitJson;

namespace BrainCloud {
	/// <summary>
	/// Each call changes the in-process server's signed-in account at once and only queues the
	/// reply, where the library sends a request and the server makes the change.
	/// </summary>
	public class BrainCloudPlayerState {
		readonly BrainCloudClient client;

		internal BrainCloudPlayerState(BrainCloudClient client) {
			this.client = client;
		}

		public void UpdatePlayerName(string playerName, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			a.playerName = playerName;
			JsonData d = new JsonData();
			d["playerName"] = playerName;
			client.Reply(d, success, cbObject);
		}

		public void UpdateAttributes(string jsonAttributes, bool wipeExisting, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			JsonData given = BrainCloudServer.ParseObject(jsonAttributes);
			if (given == null) {
				client.Fail(400, BrainCloudServer.BAD_REQUEST, "Attributes are not a JSON object", failure, cbObject);
				return;
			}
			JsonData attributes = BrainCloudServer.EmptyObject();
			if (!wipeExisting)
				foreach (KeyValuePair<string, JsonData> p in a.attributes) attributes[p.Key] = p.Value;
			foreach (KeyValuePair<string, JsonData> p in given) attributes[p.Key] = p.Value;
			a.attributes = attributes;
			JsonData d = new JsonData();
			d["attributes"] = attributes;
			client.Reply(d, success, cbObject);
		}

		public void ReadPlayerState(SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account a = client.Session(failure, cbObject);
			if (a == null) return;
			JsonData d = BrainCloudServer.Progress(a);
			d["id"] = a.profileId;
			d["playerName"] = a.playerName;
			d["emailAddress"] = a.isEmail ? a.externalId : null;
			d["attributes"] = a.attributes;
			d["server_time"] = BrainCloudServer.ServerTime();
			client.Reply(d, success, cbObject);
		}

		public void Logout(SuccessCallback success, FailureCallback failure, object cbObject) {
			if (client.Session(failure, cbObject) == null) return;
			BrainCloudServer.session = null;
			client.Reply(null, success, cbObject, false);
		}
	}
}
