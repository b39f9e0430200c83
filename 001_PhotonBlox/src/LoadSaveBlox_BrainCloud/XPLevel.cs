/*
 * One experience level as brainCloud sends it in xp_levels; LitJson fills it by member name.
 */
namespace LoadSaveBlox_BrainCloud
{
	public class XPLevel
	{
		public string statusTitle;
	}
}
