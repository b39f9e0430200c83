// Stand-in for the Unity engine's LogType (host program, not rebuilt), with Unity's values.
namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3
	}
}
