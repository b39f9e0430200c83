/*
 * Value block that yields a Vector2: it runs itself through RunForValue, then returns its value
 * field.
 */
using UnityEngine;

namespace brimeNix
{
	public class Vector2_Value : plyValue_Block
	{
		public Vector2 value;

		public Vector2 RunAndGetVector2()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetVector2();
		}
	}
}
