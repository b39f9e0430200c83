// Stand-in for the brainCloud client library's client (not rebuilt): holds the services, the
// initialized/authenticated flags and the replies of the in-process BrainCloudServer. Replies are
// delivered as the real client does, on its next Update, which BrainCloudWrapper's object calls each frame.
using System;
using System.Collections.Generic;
using LitJson;

namespace BrainCloud {
	/// <summary>
	/// No request goes over the network here: each service answers from the in-process
	/// BrainCloudServer, where the library's client sends requests to the brainCloud servers.
	/// </summary>
	public class BrainCloudClient {
		bool initialized;
		bool authenticated;
		readonly Queue<Action> replies = new Queue<Action>();

		public BrainCloudAuthentication AuthenticationService { get; private set; }
		public BrainCloudSocialLeaderboard SocialLeaderboardService { get; private set; }
		public BrainCloudPlayerStatistics PlayerStatisticsService { get; private set; }
		public BrainCloudGamification GamificationService { get; private set; }
		public BrainCloudPlayerState PlayerStateService { get; private set; }

		public BrainCloudClient() {
			AuthenticationService = new BrainCloudAuthentication(this);
			SocialLeaderboardService = new BrainCloudSocialLeaderboard(this);
			PlayerStatisticsService = new BrainCloudPlayerStatistics(this);
			GamificationService = new BrainCloudGamification(this);
			PlayerStateService = new BrainCloudPlayerState(this);
		}

		public bool IsInitialized() {
			return initialized;
		}

		public bool IsAuthenticated() {
			return authenticated;
		}

		// delivers the replies queued before this call
		public void Update() {
			for (int n = replies.Count; n > 0; n--) replies.Dequeue()();
		}

		/// <summary>
		/// Takes no server address, app id or secret key, unlike the library's Initialize; it only
		/// sets the flag.
		/// </summary>
		internal void Initialize() {
			initialized = true;
		}

		internal void Reset() {
			initialized = false;
			authenticated = false;
			replies.Clear();
		}

		internal void Reply(JsonData data, SuccessCallback success, object cbObject, bool? authenticatedAfter = null) {
			JsonData reply = new JsonData();
			reply["status"] = 200;
			reply["data"] = data;
			string json = reply.ToJson();
			replies.Enqueue(() => {
				if (authenticatedAfter.HasValue) authenticated = authenticatedAfter.Value;
				if (success != null) success(json, cbObject);
			});
		}

		internal void Fail(int status, int reasonCode, string message, FailureCallback failure, object cbObject) {
			JsonData error = new JsonData();
			error["status"] = status;
			error["reason_code"] = reasonCode;
			error["status_message"] = message;
			error["severity"] = "ERROR";
			string json = error.ToJson();
			replies.Enqueue(() => {
				if (failure != null) failure(status, reasonCode, json, cbObject);
			});
		}

		internal BrainCloudServer.Account Session(FailureCallback failure, object cbObject) {
			if (BrainCloudServer.session == null)
				Fail(403, BrainCloudServer.NO_SESSION, "No session", failure, cbObject);
			return BrainCloudServer.session;
		}
	}
}
