// Stand-in for DOTween's Tween (outside library, small working replacement): a timed change that runs after its delay and then fires onComplete.
namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal float delay;
		internal TweenCallback onComplete;
		internal Sequence parent;
		internal bool active = true;
		internal bool started;
		internal bool completed;
		internal float position;

		internal abstract float Duration { get; }

		internal float Length
		{
			get { return delay + Duration; }
		}

		internal virtual void OnStart()
		{
		}

		internal abstract void Apply(float progress, float elapsed);

		// Moves the tween to the given time since its start (delay included).
		internal void Goto(float time)
		{
			if (!active || completed)
			{
				return;
			}
			position = time;
			if (time < delay)
			{
				return;
			}
			if (!started)
			{
				started = true;
				OnStart();
			}
			float elapsed = time - delay;
			Apply(Duration <= 0f ? 1f : System.Math.Min(elapsed / Duration, 1f), elapsed);
			if (active && elapsed >= Duration)
			{
				completed = true;
				active = false;
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}
	}
}
