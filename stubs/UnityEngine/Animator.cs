// Stand-in for the Unity engine's Animator (host program, not rebuilt): a parameter store keyed by StringToHash(name); no animation runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();

		public float speed { get; set; } = 1f;

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
			{
				h = (h ^ c) * 16777619;
			}
			return h == 0 ? 1 : (int)h;
		}

		public bool GetBool(int id)
		{
			bool v;
			return bools.TryGetValue(id, out v) && v;
		}

		public bool GetBool(string name) { return GetBool(StringToHash(name)); }

		public float GetFloat(int id)
		{
			float v;
			return floats.TryGetValue(id, out v) ? v : 0f;
		}

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

		public int GetInteger(int id)
		{
			int v;
			return ints.TryGetValue(id, out v) ? v : 0;
		}

		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

		public void SetBool(int id, bool value) { bools[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

		/// <summary>
		/// Stores the value at once, ignoring dampTime and deltaTime; Unity eases the parameter
		/// toward it.
		/// </summary>
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }

		public void SetInteger(int id, int value) { ints[id] = value; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }

		/// <summary>
		/// Stays set, as no transition consumes it; in Unity a transition resets it.
		/// </summary>
		public void SetTrigger(int id) { bools[id] = true; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
	}
}
