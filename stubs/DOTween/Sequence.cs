// Stand-in for DOTween's Sequence (outside library, small working replacement): tweens and callbacks placed on one timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
	/// <summary>
	/// Callbacks fire at most once and nothing loops or rewinds, unlike DOTween's sequences, which
	/// can loop and play backward.
	/// </summary>
	public sealed class Sequence : Tween
	{
		internal class Entry
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		internal readonly List<Entry> entries = new List<Entry>();
		internal float lastStart;

		internal Sequence()
		{
			TweenRunner.Add(this);
		}

		internal override float Duration
		{
			get
			{
				float end = 0f;
				foreach (Entry e in entries)
				{
					end = System.Math.Max(end, e.at + (e.tween == null ? 0f : e.tween.Length));
				}
				return end;
			}
		}

		internal void Insert(float at, Tween tween, TweenCallback callback)
		{
			if (tween != null)
			{
				tween.parent = this;
			}
			entries.Add(new Entry { at = at, tween = tween, callback = callback });
		}

		internal override void Apply(float progress, float elapsed)
		{
			for (int i = 0; i < entries.Count && active; i++)
			{
				Entry e = entries[i];
				if (elapsed < e.at)
				{
					continue;
				}
				if (e.tween != null)
				{
					e.tween.Goto(elapsed - e.at);
				}
				else if (!e.fired)
				{
					e.fired = true;
					e.callback();
				}
			}
		}
	}
}
