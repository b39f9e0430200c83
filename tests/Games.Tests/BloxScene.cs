using System;
using brimeNix;
using UnityEngine;

namespace Games.Tests
{
	// The scene the editor would save: a plyBlox on a GameObject, its events holding blocks.
	static class BloxScene
	{
		// A blox whose events are wired by Awake when the object is activated.
		public static plyBlox Make(GameObject go, params plyEvent[] events)
		{
			bool active = go.activeSelf;
			go.SetActive(false);
			plyBlox blox = go.AddComponent<plyBlox>();
			blox.events.AddRange(events);
			go.SetActive(active);
			return blox;
		}

		public static plyBlox Make(params plyEvent[] events)
		{
			return Make(new GameObject("Blox"), events);
		}

		public static plyEvent Event(string ident, params plyBlock[] blocks)
		{
			plyEvent ev = new plyEvent { name = ident, uniqueIdent = ident };
			ev.blocks.AddRange(blocks);
			return ev;
		}

		public static T Block<T>(Action<T> set = null) where T : plyBlock
		{
			T b = ScriptableObject.CreateInstance<T>();
			if (set != null) set(b);
			return b;
		}

		// Runs a value block inside the custom event "Eval" as the Set Temp Value block's value; returns what it gave.
		public static object Eval(plyValue_Block value, GameObject go = null)
		{
			SetTempVar_plyBlock set = Block<SetTempVar_plyBlock>(b => { b.varName = "result"; b.toValue = value; });
			plyBlox blox = Make(go ?? new GameObject("Blox"), Event("Eval", set));
			blox.RunEvent("Eval");
			return blox.GetEvent("Eval").GetTempVarValue("result");
		}

		public static Int_Value Int(int v) { return Block<Int_Value>(b => b.value = v); }
		public static Float_Value Float(float v) { return Block<Float_Value>(b => b.value = v); }
		public static Bool_Value Bool(bool v) { return Block<Bool_Value>(b => b.value = v); }
		public static String_Value String(string v) { return Block<String_Value>(b => b.value = v); }
		public static Vector2_Value V2(float x, float y) { return Block<Vector2_Value>(b => b.value = new Vector2(x, y)); }
		public static Vector3_Value V3(float x, float y, float z) { return Block<Vector3_Value>(b => b.value = new Vector3(x, y, z)); }
		public static Color_Value Color(Color c) { return Block<Color_Value>(b => b.value = c); }
		public static GameObject_Value Object(GameObject go) { return Block<GameObject_Value>(b => b.value = go); }
		public static SystemObject_Value Any(object o) { return Block<SystemObject_Value>(b => b.value = o); }
	}
}
