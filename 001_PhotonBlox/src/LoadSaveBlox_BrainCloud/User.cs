/*
 * The signed-in brainCloud player as the blocks last saw it: name, experience and statistics.
 * LoadSave.OnAuthenticated sets current, and the blocks update it from later replies.
 */
using System.Collections.Generic;

namespace LoadSaveBlox_BrainCloud
{
	public class User
	{
		public static User current;

		public string playerName;
		public int experiencePoints;
		public int experienceLevel;
		public Dictionary<string, object> statistics = new Dictionary<string, object>();
	}
}
