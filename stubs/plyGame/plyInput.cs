// Stand-in for plyGame's plyInput (outside library, small working replacement): whether the UI already took this frame's pointer input.
namespace plyGame
{
	public static class plyInput
	{
		public static bool MouseInputHandled;
	}
}
