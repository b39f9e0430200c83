// Stand-in for DOTween's TweenExtensions (outside library, small working replacement): Kill.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		// Stops the tween for good; with complete it first jumps to the end (firing its callbacks).
		public static void Kill(this Tween t, bool complete = false)
		{
			if (complete)
			{
				t.Goto(float.MaxValue);
			}
			t.active = false;
		}
	}
}
