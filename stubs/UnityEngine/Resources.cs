// Stand-in for the Unity engine's Resources (host program, not rebuilt): finds the assets registered with StandIn.RegisterResource.
namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return StandIn.resources.TryGetValue(path, out Object o) ? o as T : null;
		}
	}
}
