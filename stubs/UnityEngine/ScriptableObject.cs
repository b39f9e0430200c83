// Stand-in for the Unity engine's ScriptableObject (host program, not rebuilt): data object outside the scene.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T so = (T)Activator.CreateInstance(typeof(T), true);
			StandIn.Send(so, "Awake");
			StandIn.Send(so, "OnEnable");
			return so;
		}
	}
}
