/*
 * RunAndGetRect calls RunForValue first, then returns the value field as a Rect.
 */
using UnityEngine;

namespace brimeNix
{
	public class Rect_Value : plyValue_Block
	{
		public Rect value;

		public Rect RunAndGetRect()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetRect();
		}
	}
}
