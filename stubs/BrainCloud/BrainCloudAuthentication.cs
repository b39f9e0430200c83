// Stand-in for the brainCloud client library's authentication service (not rebuilt): e-mail and
// universal sign-in and password reset against the in-process BrainCloudServer.
using System;
using LitJson;

namespace BrainCloud {
	public class BrainCloudAuthentication {
		readonly BrainCloudClient client;

		internal BrainCloudAuthentication(BrainCloudClient client) {
			this.client = client;
		}

		public void AuthenticateEmailPassword(string email, string password, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject) {
			Authenticate(true, email, password, forceCreate, success, failure, cbObject);
		}

		public void AuthenticateUniversal(string userId, string password, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject) {
			Authenticate(false, userId, password, forceCreate, success, failure, cbObject);
		}

		/// <summary>
		/// This stub only checks that the account exists and replies with an empty object, and it
		/// sends no mail; the brainCloud server e-mails a password reset link to the address.
		/// </summary>
		public void ResetEmailPassword(string externalId, SuccessCallback success, FailureCallback failure, object cbObject) {
			if (BrainCloudServer.accounts.ContainsKey("Email:" + externalId))
				client.Reply(BrainCloudServer.EmptyObject(), success, cbObject);
			else
				client.Fail(400, BrainCloudServer.UNKNOWN_EMAIL, "No account for this e-mail address", failure, cbObject);
		}

		void Authenticate(bool isEmail, string externalId, string password, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject) {
			string key = (isEmail ? "Email:" : "Universal:") + externalId;
			BrainCloudServer.Account a;
			bool newUser = !BrainCloudServer.accounts.TryGetValue(key, out a);
			if (newUser && !forceCreate) {
				client.Fail(403, BrainCloudServer.UNKNOWN_ACCOUNT, "No account for this id and forceCreate is false", failure, cbObject);
				return;
			}
			if (!newUser && a.password != password) {
				client.Fail(403, BrainCloudServer.WRONG_PASSWORD, "Wrong password", failure, cbObject);
				return;
			}
			if (newUser) {
				a = new BrainCloudServer.Account { profileId = Guid.NewGuid().ToString(), externalId = externalId, password = password, isEmail = isEmail };
				BrainCloudServer.accounts.Add(key, a);
			}
			BrainCloudServer.session = a;
			JsonData d = BrainCloudServer.Progress(a);
			d["profileId"] = a.profileId;
			d["playerName"] = a.playerName;
			d["emailAddress"] = isEmail ? externalId : null;
			d["newUser"] = newUser ? "true" : "false";
			d["server_time"] = BrainCloudServer.ServerTime();
			client.Reply(d, success, cbObject, true);
		}
	}
}
