/*
 * Helpers that locate types by name and read, write and compare values whose types are known only
 * at run time. FindType works through a chain of assembly-qualified guesses and caches every type
 * it finds. The member helpers wrap FieldInfo and PropertyInfo access and log failures instead of
 * throwing. The TryCompareTo and TryGet methods coerce a boxed value by checking its exact runtime
 * type. The scalar ones then fall back to parsing its ToString text, and the struct ones return
 * false for any other type. All of them call GetType on the value, so a null value throws instead
 * of returning false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;

namespace cyveTra {

	//Shortens the reflection stuff with some helper methods

	public static class plyReflectionUtil
	{
		/// <summary>
		/// Only successful lookups are stored, so a name that is not found is searched again on
		/// every call.
		/// </summary>
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		/// <summary>
		/// Full names of the assemblies loaded when the first deep search runs. The list is built
		/// once and never refreshed, so the last two passes miss assemblies loaded later.
		/// </summary>
		static List<string> asms;
		/// <summary>
		/// Tries the names in this order: the bare name; the name qualified with the Unity script
		/// assembly; the name qualified with the engine assembly, with and without a UnityEngine
		/// namespace; a series of fixed assembly and namespace pairs; then every loaded assembly.
		/// The first non-null result wins and is cached. Any exception, such as a null name
		/// reaching the dictionary, is swallowed and gives null.
		/// </summary>
		public static Type FindType(string name) {
			try {
				Type t = null;

				// check cache
				typeCache.TryGetValue(name, out t);
				if (t != null) {
					return t;
				}

				// simple search
				t = Type.GetType(name);
				// Type.GetType with an unqualified name searches only the calling assembly and
				// mscorlib, hence the qualified retries below.
				if (t == null) {
					//try in Assembly-Csharp
					t = Type.GetType(name + ",Assembly-CSharp");

					//try in unity
					if (t == null) {
						t = Type.GetType(name + ",UnityEngine");
						if (t == null) {
							t = Type.GetType("UnityEngine." + name + ",UnityEngine");
						}
					}

					if (t == null) {
						t = Type.GetType(name + ",plyBlox");
					}
					if (t == null) {
						t = Type.GetType("brimeNix." + name + ",plyBlox");

						// ply plugins
						if (t == null) {
							t = Type.GetType(name + ",plyGame");
							if (t == null) {
								t = Type.GetType("plyGame." + name + ",plyGame");
								if (t == null) {
									t = Type.GetType("plyGame." + name + ",plyRPG");
								}
							}
						}

						//try in any other asm
						if (t == null) {
							if (asms == null) {
								asms = new List<string>();
								var asmss = AppDomain.CurrentDomain.GetAssemblies();
								for (int i = 0; i < asmss.Length; i++) {
									asms.Add(asmss[i].FullName);
								}
							}

							foreach (var asm in asms) {
								// The first pass appends the assembly full name, so name "Foo"
								// with assembly "Lib, Version=..." becomes "Foo,Lib, Version=...".
								t = Type.GetType(name + "," + asm);
								if (t != null) {
									break;
								}
							}

							if (t == null) {
								//try specific asms without class name appended
								foreach (var asm in asms) {
									// The simple assembly name, the text before the first comma,
									// is used as a namespace prefix, so "Foo" in assembly "Lib,
									// ..." is tried as "Lib.Foo".
									string cname = asm.Substring(0, asm.IndexOf(","));
									t = Type.GetType(cname + "." + name + "," + asm);
									if (t != null) {
										break;
									}
								}
							}

							if (t == null) {
								return null;
							}
						}
					}
				}

				// add to cache
				typeCache.Add(name, t);
				// Reached only with a non-null type, for a name that was not already cached.
				return t;
			}catch {
				return null;
			}
		}

		public static void ExecuteStatic(Type t, string methodName, string arg) {
			// Matches only a public static method with a single string parameter; instance methods
			// and other signatures fall into the error branch.
			var mi = t.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public, null, new [] { typeof(string) }, null);
			if (mi != null) {
				// The target is null because the method is static; exceptions thrown by the method
				// itself are not caught here.
				mi.Invoke(null, new object[] { arg });
			}else {
				Debug.LogError("Could not find public static method [" + methodName+"] (which takes one string argument) in [" + t.Name + "]");
			}
		}

		public static FieldInfo[] GetPublicFields(Type type) {
			// Instance members only; public static fields are excluded.
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public);
		}

		public static PropertyInfo[] GetPublicProperties(Type type) {
			return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
		}

		public static List<MemberInfo> GetPublicFieldsAndProperties(Type type) {
			// Fields come first in the list, then properties, both limited to public instance
			// members.
			var ret = new List<MemberInfo>();
			ret.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public));
			ret.AddRange(type.GetProperties(BindingFlags.Instance | BindingFlags.Public));
			return ret;
		}

		public static bool CanSetValue(MemberInfo mi) {
			// Any field counts as settable, readonly ones included, because only the member kind
			// is checked; other kinds, such as methods, give false.
			MemberTypes mt = mi.MemberType;
			return mt == MemberTypes.Field ||
			(mt == MemberTypes.Property && ((PropertyInfo)mi).CanWrite);
		}
		public static bool CanGetValue(MemberInfo mi) {
			MemberTypes mt = mi.MemberType;
			// A property needs a getter; write-only properties are rejected.
			return mt == MemberTypes.Field ||
			(mt == MemberTypes.Property && ((PropertyInfo)mi).CanRead);
		}

		// Used for EventInfo, FieldInfo, or PropertyInfo
		public static Type GetMemberType(MemberInfo mi) {
			// Anything other than an event, field or property, such as a method, yields null.
			switch ( mi.MemberType ) {
				case MemberTypes.Event:
					return ((EventInfo)mi).EventHandlerType;

				case MemberTypes.Field:
					return ((FieldInfo)mi).FieldType;

				case MemberTypes.Property:
					return ((PropertyInfo)mi).PropertyType;

				default:
					return null;
			}
		}

		public static object GetMemberValue(System.Reflection.MemberInfo member, object obj) {
			// A null member or target returns null without logging. A null result can therefore
			// mean missing input, a real null value or a logged failure.
			if (member == null) {
				return null;
			}
			if (obj == null) {
				return null;
			}

			try {
				// Methods and other member kinds fall through to the final return null.
				switch ( member.MemberType ) {
					case MemberTypes.Field:
						return ((FieldInfo)member).GetValue(obj);

					case MemberTypes.Property:
						return ((PropertyInfo)member).GetValue(obj, null);
				}
			}catch(Exception ex) {
				// Exceptions from a getter or from a type mismatch are logged and turned into
				// null.
				Debug.LogException(ex);
			}

			return null;
		}

		public static void SetMemberValue(System.Reflection.MemberInfo member, object obj, object value) {
			// Does nothing for a null member or target. A value of the wrong type makes SetValue
			// throw, and that is logged rather than raised.
			if (member == null) {
				return;
			}
			if (obj == null) {
				return;
			}

			try {
				switch ( member.MemberType ) {
					case MemberTypes.Field:
						((FieldInfo)member).SetValue(obj, value);
						break;

					case MemberTypes.Property:
						((PropertyInfo)member).SetValue(obj, value, null);
						break;
				}
			}catch(Exception ex) {
				Debug.LogException(ex);
			}
		}

		// gets a field using reflection
		public static object GetFieldValue(object obj, string fieldName) {
			if (obj != null) {
				// Type.GetField(string) finds only public fields, static or instance, so a missing
				// or non-public field gives null.
				FieldInfo fi = obj.GetType().GetField(fieldName);
				if (fi != null) {
					return fi.GetValue(obj);
				}
			}
			return null;
		}

		/// <summary>
		/// Returns whether a comparison could be made and puts the equality result in ret. An int
		/// or float counts as true when nonzero, so true matches 5 and 0.5f. Any other type is
		/// parsed from its text, such as "True". o must not be null.
		/// </summary>
		public static bool TryCompareTo(bool v, System.Object o, out bool ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Boolean)) {
				ret = v == (bool)o;
			}else if (oType == typeof(System.Int32)) {
				ret = v == ((int)o == 0 ? false : true);
			}else if (oType == typeof(System.Single)) {
				ret = v == ((float)o == 0 ? false : true);
			}else {
				System.Boolean o2 = false;
				if (Boolean.TryParse(o.ToString(), out o2)) {
					ret = v == o2;
				}else {
					ret = false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A float is truncated toward zero first, so v = 3 equals 3.9f but not 4.0f; a bool counts
		/// as 1 or 0.
		/// </summary>
		public static bool TryCompareTo(int v, System.Object o, out bool ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Int32)) {
				ret = v == (int)o;
			}else if (oType == typeof(System.Single)) {
				ret = v == (int)((float)o);
			}else if (oType == typeof(System.Boolean)) {
				ret = v == ((bool)o ? 1 : 0);
			}else {
				int o2 = 0;
				if (Int32.TryParse(o.ToString(), out o2)) {
					ret = v == o2;
				}else {
					ret = false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Uses the same coercion as the bool-result overload, but ret holds the sign from
		/// int.CompareTo: negative, zero or positive. On parse failure ret is 0, which also means
		/// equal, so the return value must be checked.
		/// </summary>
		public static bool TryCompareTo(int v, System.Object o, out int ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Int32)) {
				ret = v.CompareTo((int)o);
			}else if (oType == typeof(System.Single)) {
				ret = v.CompareTo((int)((float)o));
			}else if (oType == typeof(System.Boolean)) {
				ret = v.CompareTo((bool)o ? 1 : 0);
			}else {
				int o2 = 0;
				if (Int32.TryParse(o.ToString(), out o2)) {
					ret = v.CompareTo(o2);
				}else {
					ret = 0;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The int is widened to float, so 2.0f matches 2. Equality is exact, with no tolerance.
		/// </summary>
		public static bool TryCompareTo(float v, System.Object o, out bool ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Single)) {
				ret = v == (float)o;
			}else if (oType == typeof(System.Int32)) {
				ret = v == (int)o;
			}else if (oType == typeof(System.Boolean)) {
				ret = v == ((bool)o ? 1 : 0);
			}else {
				float o2 = 0;
				if (Single.TryParse(o.ToString(), out o2)) {
					ret = v == o2;
				}else {
					ret = false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Works like the float equality overload, with ret from float.CompareTo, or 0 on parse
		/// failure.
		/// </summary>
		public static bool TryCompareTo(float v, System.Object o, out int ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Single)) {
				ret = v.CompareTo((float)o);
			}else if (oType == typeof(System.Int32)) {
				ret = v.CompareTo((int)o);
			}else if (oType == typeof(System.Boolean)) {
				ret = v.CompareTo((bool)o ? 1 : 0);
			}else {
				float o2 = 0;
				if (Single.TryParse(o.ToString(), out o2)) {
					ret = v.CompareTo(o2);
				}else {
					ret = 0;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Numbers are treated as character codes through ushort, so 65 matches 'A'. A bool has no
		/// case of its own and goes to parsing, which fails for "True" because Char.TryParse
		/// accepts only one-character strings.
		/// </summary>
		public static bool TryCompareTo(char v, System.Object o, out bool ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Char)) {
				ret = v == (char)o;
			}else if (oType == typeof(System.Int32)) {
				ret = v == (ushort)((int)o);
			}else if (oType == typeof(System.Single)) {
				ret = v == (ushort)((float)o);
			}else {
				char o2 = '\0';
				if (Char.TryParse(o.ToString(), out o2)) {
					ret = v == o2;
				}else {
					ret = false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Compares char codes; a float such as 65.7f truncates to 65 before the cast.
		/// </summary>
		public static bool TryCompareTo(char v, System.Object o, out int ret) {

			Type oType = o.GetType();

			if (oType == typeof(System.Char)) {
				ret = v.CompareTo((char)o);
			}else if (oType == typeof(System.Int32)) {
				ret = v.CompareTo((char)((int)o));
			}else if (oType == typeof(System.Single)) {
				ret = v.CompareTo((char)(ushort)((float)o));
			}else {
				char o2 = '\0';
				if (Char.TryParse(o.ToString(), out o2)) {
					ret = v.CompareTo(o2);
				}else {
					ret = 0;
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// a must be non-null. Nonzero ints, floats and bytes are true. Strings go through
		/// Boolean.TryParse, which accepts "true" or "false" in any case, so "1" fails and b stays
		/// false.
		/// </summary>
		public static bool TryGetBool(System.Object a, out bool b) {

			b = false;

			if (a.GetType() == typeof(System.Boolean)) {
				b = (System.Boolean)a;
			}else if (a.GetType() == typeof(System.Int32)) {
				b = (int)a == 0 ? false : true;
			}else if (a.GetType() == typeof(System.Single)) {
				b = (float)a == 0 ? false : true;
			}else if (a.GetType() == typeof(System.Byte)) {
				b = (byte)a == 0 ? false : true;
			}else {
				if (!Boolean.TryParse(a.ToString(), out b)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A float truncates toward zero, so 2.7f gives 2 and -2.7f gives -2. Text must be a whole
		/// number, so "2.5" fails and b stays 0.
		/// </summary>
		public static bool TryGetInt(object a, out int b) {

			b = 0;

			if (a.GetType() == typeof(System.Int32)) {
				b = (int)a;
			}else if (a.GetType() == typeof(System.Single)) {
				b = (int)((float)a);
			}else if (a.GetType() == typeof(System.Boolean)) {
				b = (bool)a ? 1 : 0;
			}else if (a.GetType() == typeof(System.Byte)) {
				b = (byte)a;
			}else {
				if (!Int32.TryParse(a.ToString(), out b)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Text is parsed by Single.TryParse under the current culture's number format; b stays 0
		/// on failure.
		/// </summary>
		public static bool TryGetFloat(object a, out float b) {

			b = 0;

			if (a.GetType() == typeof(System.Single)) {
				b = (float)a;
			}else if (a.GetType() == typeof(System.Int32)) {
				b = (int)a;
			}else if (a.GetType() == typeof(System.Boolean)) {
				b = (bool)a ? 1 : 0;
			}else if (a.GetType() == typeof(System.Byte)) {
				b = (byte)a;
			}else {
				if (!Single.TryParse(a.ToString(), out b)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Extra components are dropped: a Vector3 keeps x and y, a Rect its position and a Color
		/// its r and g. Any other type, including a boxed number or a string, returns false with b
		/// left at zero.
		/// </summary>
		public static bool TryGetVector2(object a, out Vector2 b) {

			b = Vector2.zero;

			if (a.GetType() == typeof(Vector2)) {
				b = (Vector2)a;
			}else if (a.GetType() == typeof(Vector3)) {
				Vector3 o = (Vector3)a;
				b = new Vector2(o.x, o.y);
			}else if (a.GetType() == typeof(Vector4)) {
				Vector4 o = (Vector4)a;
				b = new Vector2(o.x, o.y);
			}else if (a.GetType() == typeof(Rect)) {
				Rect o = (Rect)a;
				b = new Vector2(o.x, o.y);
			}else if (a.GetType() == typeof(Color)) {
				Color o = (Color)a;
				b = new Vector2(o.r, o.g);
			}else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Missing components become 0, so Vector2 (1,2) gives (1,2,0), and a Rect supplies its
		/// width as z.
		/// </summary>
		public static bool TryGetVector3(object a, out Vector3 b) {

			b = Vector3.zero;

			if (a.GetType() == typeof(Vector3)) {
				b = (Vector3)a;
			}else if (a.GetType() == typeof(Vector2)) {
				Vector2 o = (Vector2)a;
				b = new Vector3(o.x, o.y);
			}else if (a.GetType() == typeof(Vector4)) {
				Vector4 o = (Vector4)a;
				b = new Vector3(o.x, o.y, o.z);
			}else if (a.GetType() == typeof(Rect)) {
				Rect o = (Rect)a;
				b = new Vector3(o.x, o.y, o.width);
			}else if (a.GetType() == typeof(Color)) {
				Color o = (Color)a;
				b = new Vector3(o.r, o.g, o.b);
			}else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fields map by position: a Rect gives x, y, width, height and a Color gives r, g, b, a.
		/// Shorter vectors are padded with 0.
		/// </summary>
		public static bool TryGetVector4(object a, out Vector4 b) {

			b = Vector4.zero;

			if (a.GetType() == typeof(Vector4)) {
				b = (Vector4)a;
			}else if (a.GetType() == typeof(Vector2)) {
				Vector2 o = (Vector2)a;
				b = new Vector4(o.x, o.y);
			}else if (a.GetType() == typeof(Vector3)) {
				Vector3 o = (Vector3)a;
				b = new Vector4(o.x, o.y, o.z);
			}else if (a.GetType() == typeof(Rect)) {
				Rect o = (Rect)a;
				b = new Vector4(o.x, o.y, o.width, o.height);
			}else if (a.GetType() == typeof(Color)) {
				Color o = (Color)a;
				b = new Vector4(o.r, o.g, o.b, o.a);
			}else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Vector components fill x, y, width and height in order, so Vector2 (3,4) gives a
		/// zero-size rect at (3,4).
		/// </summary>
		public static bool TryGetRect(object a, out Rect b) {

			b = new Rect();

			if (a.GetType() == typeof(Rect)) {
				b = (Rect)a;
			}else if (a.GetType() == typeof(Vector2)) {
				Vector2 o = (Vector2)a;
				b = new Rect(o.x, o.y, 0, 0);
			}else if (a.GetType() == typeof(Vector3)) {
				Vector3 o = (Vector3)a;
				b = new Rect(o.x, o.y, o.z, 0);
			}else if (a.GetType() == typeof(Vector4)) {
				Vector4 o = (Vector4)a;
				b = new Rect(o.x, o.y, o.z, o.w);
			}else if (a.GetType() == typeof(Color)) {
				Color o = (Color)a;
				b = new Rect(o.r, o.g, o.b, o.a);
			}else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Missing channels, alpha included, become 0, so Vector3 (1,1,1) gives white with alpha 0.
		/// On failure b is left black.
		/// </summary>
		public static bool TryGetColor(object a, out Color b) {

			b = Color.black;

			if (a.GetType() == typeof(Color)) {
				b = (Color)a;
			}else if (a.GetType() == typeof(Vector2)) {
				Vector2 o = (Vector2)a;
				b = new Color(o.x, o.y, 0, 0);
			}else if (a.GetType() == typeof(Vector3)) {
				Vector3 o = (Vector3)a;
				b = new Color(o.x, o.y, o.z, 0);
			}else if (a.GetType() == typeof(Vector4)) {
				Vector4 o = (Vector4)a;
				b = new Color(o.x, o.y, o.z, o.w);
			}else if (a.GetType() == typeof(Rect)) {
				Rect o = (Rect)a;
				b = new Color(o.x, o.y, o.width, o.height);
			}else {
				return false;
			}
			return true;
		}
	}
}
