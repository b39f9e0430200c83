using System.Collections.Generic;
using UnityEngine;

namespace brimeNix
{
	// The global variables, one object shared by every plyBlox (plyBlox.BloxGlobal). It lives on its
	// own GameObject, made when first needed.
	public class plyBloxGlobal : MonoBehaviour
	{
		static plyBloxGlobal instance;

		Dictionary<string, plyVar> vars = new Dictionary<string, plyVar>();

		public static plyBloxGlobal Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("plyBloxGlobal");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<plyBloxGlobal>();
				}
				return instance;
			}
		}

		public plyVar GetVariable(string varName)
		{
			return plyVar.Find(vars, varName);
		}

		public object GetVarValue(string varName)
		{
			plyVar v = plyVar.Find(vars, varName);
			return v == null ? null : v.GetValue();
		}

		public bool VariableDefined(string varName)
		{
			return plyVar.Find(vars, varName) != null;
		}

		public plyVar SetVarValue(string varName, object value, bool persist = false)
		{
			return plyVar.Set(vars, varName, value, persist);
		}
	}
}
