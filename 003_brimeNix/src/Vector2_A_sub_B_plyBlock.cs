/*
 * Subtracts the second Vector2 input from the first and stores the difference in value. Created
 * requires both inputs because Run evaluates them without null checks.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "Vector2: A - B", BlockType.Variable, Order = 21, 
		ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Subtract two Vectors.")]
	public class Vector2_A_sub_B_plyBlock : Vector2_Value
	{
		[plyBlockField("A", ShowValue = true, DefaultObject = typeof(Vector2_Value), SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;

		[plyBlockField("-", ShowName = true, ShowValue = true, DefaultObject = typeof(Vector2_Value), SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;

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

			// Order matters: with a = (5, 5) and b = (2, 1), a - b gives (3, 4), the vector
			// pointing from b to a.
			value = a - b;

			return BlockReturn.OK;
		}
	}
}
