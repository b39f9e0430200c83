// Stand-in for DOTween's TweenSettingsExtensions (outside library, small working replacement): sequence building and tween settings.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static Sequence Append(this Sequence s, Tween t)
		{
			s.lastStart = s.Duration;
			s.Insert(s.lastStart, t, null);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Insert(s.lastStart, t, null);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.Insert(s.Duration, null, callback);
			return s;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			// The ease is ignored here, while DOTween shapes progress by the chosen curve.
			return t;
		}
	}
}
