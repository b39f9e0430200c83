/*
 * Returns the straight-line distance between two Vector2 inputs as a float. Created confirms both
 * inputs are set. Run evaluates them and calls Unity's Vector2.Distance.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "Distance", BlockType.Variable, Order = 21, 
		ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Returns the distance as a float between vectors 1 and 2.")]
	public class Vector2_Distance_plyBlock : Float_Value
	{
		[plyBlockField("Distance between", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;

		[plyBlockField("and", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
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

			// The distance equals the magnitude of a - b, so (1, 1) and (4, 5) are 5 apart
			// regardless of order.
			value = Vector2.Distance(a, b);

			return BlockReturn.OK;
		}
	}

}
