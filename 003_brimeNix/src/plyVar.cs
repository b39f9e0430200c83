/*
 * Holds one value in the field that its type names. SetValue picks the type from the runtime type
 * of the value, and GetValue reads that field back boxed as an object. The TryGet methods convert
 * the current value: the object ones do so here, the rest through plyReflectionUtil. Encode and
 * Decode give the text form that plyBlox uses to save and load variables. Find and Set are the
 * name lookups shared by the local, global and temp variable dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using cyveTra;

namespace brimeNix
{
	// A variable: one typed value. SetValue retypes it from the value's runtime type.
	[Serializable]
	public class plyVar
	{
		/// <summary>
		/// A new variable is a SystemObject with a null sObjValue, so GetValue gives null.
		/// </summary>
		public VariableType type = VariableType.SystemObject;
		public bool persist;

		/// <summary>
		/// Only the field that matches type is read. SetValue does not clear the others, so old
		/// values stay there unused.
		/// </summary>
		public int intValue;
		public float floatValue;
		public bool boolValue;
		public string stringValue;
		public Vector2 vect2Value;
		public Vector3 vect3Value;
		public Color colorValue;
		public Rect rectValue;
		public GameObject goValue;
		public UnityEngine.Object uObjValue; // also holds Component and plyBlox values
		/// <summary>
		/// Unity does not serialize this field, so a SystemObject value reads null after a load.
		/// </summary>
		[NonSerialized] public object sObjValue;

		public void SetValue(object v)
		{
			// The order of the tests matters: plyBlox is a Component and every Component is a
			// UnityEngine.Object, so the more specific tests must come first. Null matches no test
			// and becomes a null SystemObject. Example: 5 becomes Int, but 5L or 5.0 become
			// SystemObject.
			if (v is int) { type = VariableType.Int; intValue = (int)v; }
			else if (v is float) { type = VariableType.Float; floatValue = (float)v; }
			else if (v is bool) { type = VariableType.Bool; boolValue = (bool)v; }
			else if (v is string) { type = VariableType.String; stringValue = (string)v; }
			else if (v is Vector2) { type = VariableType.Vector2; vect2Value = (Vector2)v; }
			else if (v is Vector3) { type = VariableType.Vector3; vect3Value = (Vector3)v; }
			else if (v is Color) { type = VariableType.Color; colorValue = (Color)v; }
			else if (v is Rect) { type = VariableType.Rect; rectValue = (Rect)v; }
			else if (v is GameObject) { type = VariableType.GameObject; goValue = (GameObject)v; }
			else if (v is plyBlox) { type = VariableType.plyBlox; uObjValue = (plyBlox)v; }
			else if (v is Component) { type = VariableType.Component; uObjValue = (Component)v; }
			else if (v is UnityEngine.Object) { type = VariableType.UnityObject; uObjValue = (UnityEngine.Object)v; }
			else { type = VariableType.SystemObject; sObjValue = v; }
		}

		public object GetValue()
		{
			switch (type)
			{
				case VariableType.Int: return intValue;
				case VariableType.Float: return floatValue;
				case VariableType.Bool: return boolValue;
				case VariableType.String: return stringValue;
				case VariableType.Vector2: return vect2Value;
				case VariableType.Vector3: return vect3Value;
				case VariableType.Color: return colorValue;
				case VariableType.Rect: return rectValue;
				case VariableType.GameObject: return goValue;
				case VariableType.SystemObject: return sObjValue;
				// The default case serves Component, UnityObject and plyBlox, all of which live in
				// uObjValue.
				default: return uObjValue;
			}
		}

		public override string ToString()
		{
			object o = GetValue();
			// A null value gives an empty string rather than null.
			return o == null ? "" : o.ToString();
		}

		public bool TryGetInt(out int v)
		{
			// A null value gives false with the default out value; any other value is handed to
			// plyReflectionUtil, and its result is returned. The TryGet methods below follow the
			// same pattern.
			v = 0;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetInt(o, out v);
		}

		public bool TryGetFloat(out float v)
		{
			v = 0f;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetFloat(o, out v);
		}

		public bool TryGetBool(out bool v)
		{
			v = false;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetBool(o, out v);
		}

		public bool TryGetVector2(out Vector2 v)
		{
			v = Vector2.zero;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetVector2(o, out v);
		}

		public bool TryGetVector3(out Vector3 v)
		{
			v = Vector3.zero;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetVector3(o, out v);
		}

		public bool TryGetColor(out Color v)
		{
			v = Color.black;
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetColor(o, out v);
		}

		public bool TryGetRect(out Rect v)
		{
			v = new Rect();
			object o = GetValue();
			return o != null && plyReflectionUtil.TryGetRect(o, out v);
		}

		// A null value converts to a null object; a component gives its GameObject or plyBlox.
		public bool TryGetGameObject(out GameObject v)
		{
			// Any other non-null value, an int for example, gives false with v null.
			v = null;
			object o = GetValue();
			if (o is GameObject) v = (GameObject)o;
			else if (o is Component) v = ((Component)o).gameObject;
			else return o == null;
			return true;
		}

		/// <summary>
		/// A null value succeeds with null. A GameObject is not a Component, so it gives false.
		/// </summary>
		public bool TryGetComponent(out Component v)
		{
			object o = GetValue();
			v = o as Component;
			return o == null || o is Component;
		}

		/// <summary>
		/// Any Unity object passes, GameObjects and Components included.
		/// </summary>
		public bool TryGetUnityObject(out UnityEngine.Object v)
		{
			object o = GetValue();
			v = o as UnityEngine.Object;
			return o == null || o is UnityEngine.Object;
		}

		/// <summary>
		/// A null value gives true with v null. A GameObject or Component with no plyBlox on its
		/// GameObject gives false.
		/// </summary>
		public bool TryGetBlox(out plyBlox v)
		{
			v = null;
			object o = GetValue();
			if (o is plyBlox) v = (plyBlox)o;
			else if (o is GameObject) v = ((GameObject)o).GetComponent<plyBlox>();
			else if (o is Component) v = ((Component)o).gameObject.GetComponent<plyBlox>();
			else return o == null;
			return v != null;
		}

		// Text form used to encode a variable; object types are not encoded (null).
		internal string Encode()
		{
			// Floats are written with "R" and the invariant culture, so each one reads back
			// exactly and uses '.' as its decimal point, leaving ',' free as the separator.
			// Example: Vector3(1, 0.5, -2) gives "1,0.5,-2". A null string encodes as "", so it
			// decodes as an empty string.
			switch (type)
			{
				case VariableType.Int: return intValue.ToString(CultureInfo.InvariantCulture);
				case VariableType.Float: return Floats(floatValue);
				case VariableType.Bool: return boolValue ? "1" : "0";
				case VariableType.String: return stringValue ?? "";
				case VariableType.Vector2: return Floats(vect2Value.x, vect2Value.y);
				case VariableType.Vector3: return Floats(vect3Value.x, vect3Value.y, vect3Value.z);
				case VariableType.Color: return Floats(colorValue.r, colorValue.g, colorValue.b, colorValue.a);
				case VariableType.Rect: return Floats(rectValue.x, rectValue.y, rectValue.width, rectValue.height);
				default: return null;
			}
		}

		internal void Decode(VariableType t, string s)
		{
			// A String skips float parsing and keeps s whole, commas included. Text that fails to
			// parse as a float becomes 0. A vector needs one part per component: a Vector3 from
			// "1,2" reads f[2] and throws IndexOutOfRangeException.
			string[] p = s.Split(',');
			float[] f = new float[p.Length];
			if (t != VariableType.String)
			{
				for (int i = 0; i < p.Length; i++) float.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f[i]);
			}
			switch (t)
			{
				// Unlike the float types, bad text here makes int.Parse throw.
				case VariableType.Int: SetValue(int.Parse(s, CultureInfo.InvariantCulture)); break;
				case VariableType.Float: SetValue(f[0]); break;
				// Any text other than "1" gives false.
				case VariableType.Bool: SetValue(s == "1"); break;
				case VariableType.String: SetValue(s); break;
				case VariableType.Vector2: SetValue(new Vector2(f[0], f[1])); break;
				case VariableType.Vector3: SetValue(new Vector3(f[0], f[1], f[2])); break;
				case VariableType.Color: SetValue(new Color(f[0], f[1], f[2], f[3])); break;
				// Types with no case here, the object types, leave the variable unchanged.
				case VariableType.Rect: SetValue(new Rect(f[0], f[1], f[2], f[3])); break;
			}
		}

		static string Floats(params float[] f)
		{
			string[] s = new string[f.Length];
			for (int i = 0; i < f.Length; i++) s[i] = f[i].ToString("R", CultureInfo.InvariantCulture);
			return string.Join(",", s);
		}

		// The three scopes (local, global, temp) keep their variables by name with these.
		internal static plyVar Find(Dictionary<string, plyVar> vars, string name)
		{
			plyVar v = null;
			// A null name skips the lookup, since Dictionary throws on a null key.
			if (name != null) vars.TryGetValue(name, out v);
			return v;
		}

		internal static plyVar Set(Dictionary<string, plyVar> vars, string name, object value, bool persist)
		{
			// persist applies only when the variable is created here. A null name finds nothing
			// and then makes vars.Add throw ArgumentNullException.
			plyVar v = Find(vars, name);
			if (v == null)
			{
				v = new plyVar();
				v.persist = persist;
				vars.Add(name, v);
			}
			v.SetValue(value);
			return v;
		}
	}
}
