// Stand-in for the Unity engine's SceneManager (host program, not rebuilt): records the requested scene in StandIn.loadedScene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			StandIn.loadedScene = sceneName;
		}
	}
}
