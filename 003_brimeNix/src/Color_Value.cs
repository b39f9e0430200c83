/*
 * RunAndGetColor calls RunForValue first, then hands back the value field as a Color.
 */
using UnityEngine;

namespace brimeNix
{
	public class Color_Value : plyValue_Block
	{
		public Color value;

		public Color RunAndGetColor()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetColor();
		}
	}
}
