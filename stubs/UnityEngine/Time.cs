// Stand-in for the Unity engine's Time (host program, not rebuilt): frame clock advanced by StandIn.RunFrame; setters are stand-in only, for tests.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; set; }
		public static float time { get; set; }
		public static float fixedTime { get; set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}
}
