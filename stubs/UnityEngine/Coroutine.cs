// Stand-in for the Unity engine's Coroutine (host program, not rebuilt): a running iterator stepped by StandIn.RunFrame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitFor;
		internal int waitFrame;
		internal float waitUntil;
	}
}
