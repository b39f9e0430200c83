/*
 * RunAndGetComponent calls RunForValue, then returns the value field; RunAndGetValue returns the
 * same Component as an object.
 */
using UnityEngine;

namespace brimeNix
{
	public class Component_Value : plyValue_Block
	{
		public Component value;

		public Component RunAndGetComponent()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetComponent();
		}
	}
}
