// Stand-in for the brainCloud client library's gamification service (not rebuilt): the achievements
// and XP levels that the in-process BrainCloudServer holds.
using LitJson;

namespace BrainCloud {
	public class BrainCloudGamification {
		readonly BrainCloudClient client;

		internal BrainCloudGamification(BrainCloudClient client) {
			this.client = client;
		}

		/// <summary>
		/// includeMetaData is ignored in this stub, which builds the same list either way, unlike
		/// brainCloud, where the flag asks for each achievement's metadata.
		/// </summary>
		public void ReadAchievements(bool includeMetaData, SuccessCallback success, FailureCallback failure, object cbObject) {
			BrainCloudServer.Account player = client.Session(failure, cbObject);
			if (player == null) return;
			JsonData list = BrainCloudServer.EmptyArray();
			foreach (BrainCloudServer.AchievementDef a in BrainCloudServer.achievements) {
				JsonData e = new JsonData();
				e["id"] = a.id;
				e["title"] = a.title;
				e["description"] = a.description;
				e["imageUrl"] = a.imageUrl;
				e["status"] = player.awarded.Contains(a.id) ? "AWARDED" : "NOT_AWARDED";
				list.Add(e);
			}
			JsonData d = new JsonData();
			d["achievements"] = list;
			client.Reply(d, success, cbObject);
		}

		public void ReadXpLevelsMetaData(SuccessCallback success, FailureCallback failure, object cbObject) {
			if (client.Session(failure, cbObject) == null) return;
			JsonData list = BrainCloudServer.EmptyArray();
			foreach (BrainCloudServer.XpLevel l in BrainCloudServer.xpLevels) {
				JsonData e = new JsonData();
				e["level"] = l.level;
				e["experience"] = l.experience;
				e["statusTitle"] = l.statusTitle;
				list.Add(e);
			}
			JsonData d = new JsonData();
			d["xp_levels"] = list;
			client.Reply(d, success, cbObject);
		}
	}
}
