using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using cyveTra;

namespace brimeNix
{
	// A public field or property reached from a target by a dotted path, e.g. "Transform.position".
	// On a GameObject or Component target, a first name that is a component type picks that component
	// of its GameObject; a first name equal to the target's own type name is skipped.
	[Serializable]
	public class ObjectPropertyData
	{
		public string path = "";

		public ObjectPropertyData(bool forGet)
		{
		}

		public bool GetValue(ref object value, object target, bool cacheTarget)
		{
			try
			{
				int first;
				string[] names = path.Split('.');
				object o = Start(target, names, out first);
				for (int i = first; i < names.Length; i++) o = Get(o, names[i]);
				value = o;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool SetValue(object value, object target, bool cacheTarget)
		{
			try
			{
				int first;
				string[] names = path.Split('.');
				Set(Start(target, names, out first), names, first, value);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static object Start(object target, string[] names, out int first)
		{
			first = 0;
			if (names.Length < 2) return target;
			if (names[0] == target.GetType().Name)
			{
				first = 1;
				return target;
			}
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			Type t = go == null ? null : plyReflectionUtil.FindType(names[0]);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) return target;
			first = 1;
			return go.GetComponent(t);
		}

		// Sets the last member; a struct on the way (position.x) is written back to its owner.
		static object Set(object o, string[] names, int i, object value)
		{
			MemberInfo m = Member(o, names[i]);
			if (i < names.Length - 1) value = Set(Get(o, names[i]), names, i + 1, value);
			Type t = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			if (value != null && !t.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			if (i < names.Length - 1 && !t.IsValueType) return o;
			if (m is FieldInfo) ((FieldInfo)m).SetValue(o, value);
			else ((PropertyInfo)m).SetValue(o, value, null);
			return o;
		}

		static object Get(object o, string n)
		{
			MemberInfo m = Member(o, n);
			return m is FieldInfo ? ((FieldInfo)m).GetValue(o) : ((PropertyInfo)m).GetValue(o, null);
		}

		static MemberInfo Member(object o, string n)
		{
			MemberInfo m = o.GetType().GetField(n, BindingFlags.Public | BindingFlags.Instance);
			if (m == null) m = o.GetType().GetProperty(n, BindingFlags.Public | BindingFlags.Instance);
			if (m == null) throw new MissingMemberException(o.GetType().Name, n);
			return m;
		}
	}
}
