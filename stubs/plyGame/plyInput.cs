// Stand-in for plyGame's plyInput (outside library, small working replacement): whether the UI already took this frame's pointer input; each frame starts with it false.
using UnityEngine;

namespace plyGame
{
	public static class plyInput
	{
		static int handledFrame = -1;

		public static bool MouseInputHandled
		{
			get { return handledFrame == Time.frameCount; }
			set { handledFrame = value ? Time.frameCount : -1; }
		}
	}
}
