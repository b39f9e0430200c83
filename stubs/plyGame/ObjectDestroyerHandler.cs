// Stand-in for plyGame's ObjectDestroyerHandler (outside library, small working replacement): the settings of how an object is removed.
using System;

namespace plyGame
{
	[Serializable]
	public class ObjectDestroyerHandler
	{
		public enum DestroyMethod
		{
			None,
			Instant,
			Sink
		}

		public DestroyMethod method = DestroyMethod.None;
		public float opt_a;
		public float opt_b;
		public float opt_c;
	}
}
