/*
 * What the brainCloud blocks keep between requests: the signed-in User, the game's achievements and
 * its experience levels. OnAuthenticated builds User.current from the sign-in reply, and Logout
 * forgets all of it.
 */
using System.Collections.Generic;
using LitJson;

namespace LoadSaveBlox_BrainCloud
{
	public static class LoadSave
	{
		// Same values as brainCloud's sort order, which it is cast to.
		public enum LeaderboardOrder
		{
			HIGH_TO_LOW = 0,
			LOW_TO_HIGH = 1
		}

		public static List<Achievement> achievements = new List<Achievement>();
		public static XPLevel[] xpLevels;

		public static void OnAuthenticated(string user, string response, object cbObject)
		{
			JsonData data = JsonMapper.ToObject(response)["data"];
			User.current = new User();
			User.current.playerName = data["playerName"].ToString();
			User.current.experiencePoints = (int)data["experiencePoints"];
			User.current.experienceLevel = (int)data["experienceLevel"];
			User.current.statistics = JsonMapper.ToObject<Dictionary<string, object>>(data["statistics"].ToJson());
		}

		public static void Logout()
		{
			User.current = null;
			achievements = new List<Achievement>();
			xpLevels = null;
		}
	}
}
