/*
 * Computes the vector from one Vector2 input to another and can reduce it to unit length. Run
 * evaluates both points and stores b minus a in value. It then normalises value in place when the
 * option is set.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "Direction", BlockType.Variable, Order = 21,
		ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Returns the direction from Vector A to Vector B.")]
	public class Vector2_Direction_plyBlock : Vector2_Value
	{
		[plyBlockField("Direction from", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;

		[plyBlockField("to", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;

		[plyBlockField("Normalise", Description = "Enable this option for the normalised result to be returned.")]
		public bool normalise = true;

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
			Vector2 b = this.b.RunAndGetVector2();

			// b - a points from a toward b, so going from (1, 1) to (4, 5) gives (3, 4).
			value = b - a;

			if (normalise)
			{
				// Normalising (3, 4) gives (0.6, 0.8). Unity sets a vector too small to normalise
				// to zero, so equal points yield (0, 0).
				value.Normalize();
			}

			return BlockReturn.OK;
		}
	}
}
