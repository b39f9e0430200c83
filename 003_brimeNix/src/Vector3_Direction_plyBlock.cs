/*
 * Computes the vector from one Vector3 input to another, optionally normalised to unit length. Run
 * evaluates both points and stores b minus a in value. It then normalises value in place when the
 * option is on.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector3", "Direction", BlockType.Variable, Order = 20,
		ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Returns the direction from Vector A to Vector B.")]
	public class Vector3_Direction_plyBlock : Vector3_Value
	{
		[plyBlockField("Direction from", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;

		[plyBlockField("to", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;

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
			Vector3 a = this.a.RunAndGetVector3();
			Vector3 b = this.b.RunAndGetVector3();

			// Going from (0, 0, 0) to (0, 3, 4) gives (0, 3, 4).
			value = b - a;

			if (normalise)
			{
				// That example normalises to (0, 0.6, 0.8). Unity turns a vector too small to
				// normalise into zero, so identical points give (0, 0, 0).
				value.Normalize();
			}

			return BlockReturn.OK;
		}

	}
}
