// Stand-in for the Unity engine's SceneManager (host program, not rebuilt): a scene of StandIn.buildScenes loads at the end of the frame (StandIn.loadedScene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			if (System.Array.IndexOf(StandIn.buildScenes, sceneName) < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			else StandIn.pendingScene = sceneName;
		}
	}
}
