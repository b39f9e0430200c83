// Stand-in for the Unity engine's SendMessageOptions and Space enums (host program, not rebuilt), with Unity's values.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
