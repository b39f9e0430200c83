// Stand-in for DOTween's UI module (outside library, small working replacement): tweens on UI controls.
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenModuleUI
	{
		public static Tweener DOValue(this Slider target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.value;
				return p => target.value = from + (endValue - from) * p;
			});
		}
	}
}
