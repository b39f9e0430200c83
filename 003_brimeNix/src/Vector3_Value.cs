/*
 * Value block that yields a Vector3: it runs itself through RunForValue, then returns its value
 * field.
 */
using UnityEngine;

namespace brimeNix
{
	public class Vector3_Value : plyValue_Block
	{
		public Vector3 value;

		public Vector3 RunAndGetVector3()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetVector3();
		}
	}
}
