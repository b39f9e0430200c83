// Stand-in for DOTween's Tweener (outside library, small working replacement): moves one value from where it starts to its end value.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> setter;

		// begin reads the start value when the tween starts and returns what sets the value for a progress 0..1.
		internal Tweener(object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			TweenRunner.Add(this);
		}

		internal override float Duration
		{
			get { return duration; }
		}

		internal override void OnStart()
		{
			setter = begin();
		}

		internal override void Apply(float progress, float elapsed)
		{
			setter(progress);
		}
	}
}
