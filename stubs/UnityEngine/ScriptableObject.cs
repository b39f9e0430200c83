// Stand-in for the Unity engine's ScriptableObject (host program, not rebuilt): data object outside the scene.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			StandIn.Send(so, "Awake");
			StandIn.Send(so, "OnEnable");
			return so;
		}
	}
}
