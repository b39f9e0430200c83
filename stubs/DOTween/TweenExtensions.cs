// Stand-in for DOTween's TweenExtensions (outside library, small working replacement): Kill.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		// Stops the tween for good, without firing its callbacks.
		public static void Kill(this Tween t)
		{
			t.active = false;
		}
	}
}
