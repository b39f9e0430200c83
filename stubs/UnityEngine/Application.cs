// Stand-in for the Unity engine's Application (host program, not rebuilt): play/editor state set through StandIn; Quit is recorded.
namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying
		{
			get { return StandIn.isPlaying; }
		}

		public static bool isEditor
		{
			get { return StandIn.isEditor; }
		}

		public static void Quit()
		{
			StandIn.quitRequested = true;
		}
	}
}
