// Stand-in for the Unity engine's UnityEvent family (host program, not rebuilt): runtime listeners that Invoke really calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>
		/// Only listeners added through AddListener are kept and called by Invoke in this stub;
		/// unlike Unity, there are no persistent listeners set in the Inspector for Invoke to call
		/// as well.
		/// </summary>
		internal readonly List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		internal void Add(Delegate call) { calls.Add(call); }
		internal void Remove(Delegate call) { calls.RemoveAll(c => c.Equals(call)); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke()
		{
			foreach (Delegate d in calls.ToArray()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0);
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (Delegate d in calls.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1);
		}
	}
}
