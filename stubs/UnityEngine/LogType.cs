// Stand-in for the Unity engine's LogType (host program, not rebuilt), with Unity's values.
namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
