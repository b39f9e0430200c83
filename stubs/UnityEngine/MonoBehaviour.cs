// Stand-in for the Unity engine's MonoBehaviour (host program, not rebuilt): script base with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StandIn.StartRoutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
