/*
 * One achievement of the game as brainCloud sends it; LitJson fills it by member name.
 */
namespace LoadSaveBlox_BrainCloud
{
	public class Achievement
	{
		public string id;
		public string title;
		public string description;
		public string imageUrl;
		public string status;
	}
}
