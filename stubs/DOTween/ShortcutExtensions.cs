// Stand-in for DOTween's ShortcutExtensions (outside library, small working replacement): the tweens started on engine objects, and DOKill.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.alpha;
				return p => target.alpha = from + (endValue - from) * p;
			});
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.color.a;
				return p =>
				{
					Color c = target.color;
					c.a = from + (endValue - from) * p;
					target.color = c;
				};
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return p => target.localScale = from + (endValue - from) * p;
			});
		}

		// Cancels the tweens started on target without firing their callbacks.
		public static int DOKill(this Component target, bool complete = false)
		{
			Tween[] found = TweenRunner.Tweens.FindAll(t => t.active && ReferenceEquals(t.target, target)).ToArray();
			foreach (Tween t in found)
			{
				t.Kill();
			}
			return found.Length;
		}
	}
}
