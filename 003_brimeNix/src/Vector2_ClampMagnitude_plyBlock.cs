/*
 * Limits the length of a Vector2 input to a float maximum and returns the possibly shortened
 * vector. Run evaluates the vector and the limit, then calls Unity's Vector2.ClampMagnitude.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "ClampMagnitude", BlockType.Variable, Order = 21, 
		ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Return a copy of a vector with its magnitude clamped to max length (the 2nd value).")]
	public class Vector2_ClampMagnitude_plyBlock : Vector2_Value
	{
		[plyBlockField("Clamp Magnitude of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector2", Description = "")]
		public Vector2_Value a;

		[plyBlockField("to max length", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Max Length - Float", Description = "")]
		public Float_Value b;

		public override void Created()
		{
			blockIsValid = a != null && b != null;

			if (!blockIsValid)
			{
				Log(LogType.Error, "All fields should be set.");
			}
		}

		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 a = this.a.RunAndGetVector2();
			float b = this.b.RunAndGetFloat();

			// Vectors already within the limit pass unchanged. Longer ones keep their direction
			// and are scaled to exactly b, so (3, 4) with limit 2.5 gives (1.5, 2).
			value = Vector2.ClampMagnitude(a, b);

			return BlockReturn.OK;
		}
	}
}
