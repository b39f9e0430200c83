using System;
using brimeNix;
using UnityEngine;
using Xunit;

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

		// An event run by the named plyEventHandler.
		public static plyEvent Handled(string handler, string ident, params plyBlock[] blocks)
		{
			plyEvent ev = Event(ident, blocks);
			ev.handler = handler;
			return ev;
		}

		public static T Block<T>(Action<T> set = null) where T : plyBlock
		{
			T b = ScriptableObject.CreateInstance<T>();
			if (set != null) set(b);
			return b;
		}

		// A block whose value fields are named a, b, c... in order.
		public static T Mk<T>(params plyValue_Block[] v) where T : plyBlock
		{
			return Block<T>(b =>
			{
				for (int i = 0; i < v.Length; i++) typeof(T).GetField(((char)('a' + i)).ToString()).SetValue(b, v[i]);
			});
		}

		public static T With<T>(T container, params plyBlock[] children) where T : plyBlock
		{
			container.children.AddRange(children);
			return container;
		}

		// Runs the blocks in the event "Run" of a blox on go (or on a new object).
		public static plyBlox Run(GameObject go, params plyBlock[] blocks)
		{
			plyBlox x = Make(go, Event("Run", blocks));
			x.RunEvent("Run");
			return x;
		}

		public static plyBlox Run(params plyBlock[] blocks)
		{
			return Run(new GameObject("Blox"), blocks);
		}

		public static object Got(plyBlox x, string name)
		{
			return x.GetEvent("Run").GetTempVarValue(name);
		}

		// Runs a value block inside the custom event "Eval" as the Set Temp Value block's value; returns what it gave.
		public static object Eval(plyValue_Block value, GameObject go = null)
		{
			plyBlox blox = Make(go ?? new GameObject("Blox"), Event("Eval", SetTemp("result", value)));
			blox.RunEvent("Eval");
			return blox.GetEvent("Eval").GetTempVarValue("result");
		}

		// Runs the value blocks in one event of a blox on go and returns their values.
		public static object[] Values(GameObject go, params plyValue_Block[] values)
		{
			plyBlock[] sets = new plyBlock[values.Length];
			string[] names = new string[values.Length];
			for (int i = 0; i < values.Length; i++) sets[i] = SetTemp(names[i] = "v" + i, values[i]);
			return Temps(Run(go, sets).GetEvent("Run"), names);
		}

		public static object[] Temps(plyEvent ev, params string[] names)
		{
			return Array.ConvertAll(names, n => ev.GetTempVarValue(n));
		}

		public static Int_Value Int(int v) { return Block<Int_Value>(b => b.value = v); }
		public static Float_Value Float(float v) { return Block<Float_Value>(b => b.value = v); }
		public static Bool_Value Bool(bool v) { return Block<Bool_Value>(b => b.value = v); }
		public static String_Value String(string v) { return Block<String_Value>(b => b.value = v); }
		public static Vector2_Value V2(float x, float y) { return Block<Vector2_Value>(b => b.value = new Vector2(x, y)); }
		public static Vector3_Value V3(float x, float y, float z) { return Block<Vector3_Value>(b => b.value = new Vector3(x, y, z)); }
		public static Rect_Value R(float x, float y, float w, float h) { return Block<Rect_Value>(b => b.value = new Rect(x, y, w, h)); }
		public static Color_Value Color(Color c) { return Block<Color_Value>(b => b.value = c); }
		public static GameObject_Value Object(GameObject go) { return Block<GameObject_Value>(b => b.value = go); }
		public static SystemObject_Value Any(object o) { return Block<SystemObject_Value>(b => b.value = o); }

		public static SetTempVar_plyBlock SetTemp(string name, plyValue_Block value) { return Block<SetTempVar_plyBlock>(b => { b.varName = name; b.toValue = value; }); }
		public static SetLocalVar_plyBlock SetLocal(string name, plyValue_Block value) { return Block<SetLocalVar_plyBlock>(b => { b.varName = name; b.toValue = value; }); }
		public static TempVar_plyBlock Temp(string name) { return Block<TempVar_plyBlock>(b => b.varName = name); }
		public static LocalVar_plyBlock Local(string name) { return Block<LocalVar_plyBlock>(b => b.varName = name); }

		// Sets the temp variable "ran": shows that the event's chain ran.
		public static SetTempVar_plyBlock Mark() { return SetTemp("ran", Bool(true)); }

		public static void Near(Vector3 expected, object actual)
		{
			Vector3 v = actual is Vector2 ? (Vector3)(Vector2)actual : (Vector3)actual;
			Assert.True(Vector3.Distance(expected, v) < 1e-3f, expected + " != " + v);
		}

		public static void Near(Color expected, object actual)
		{
			Assert.True(expected == (Color)actual, expected + " != " + actual);
		}
	}
}
