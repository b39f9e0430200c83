/*
 * Subtracts the second Vector3 input from the first and stores the difference in value. Created
 * requires both inputs, since Run evaluates them unchecked.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector3", "Vector3: A - B", BlockType.Variable, Order = 20, 
		ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Subtract two Vectors.")]
	public class Vector3_A_sub_B_plyBlock : Vector3_Value
	{
		[plyBlockField("A", ShowValue = true, DefaultObject = typeof(Vector3_Value), SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;

		[plyBlockField("-", ShowName = true, ShowValue = true, DefaultObject = typeof(Vector3_Value), SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;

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

			// Order matters: (5, 5, 5) - (1, 2, 3) gives (4, 3, 2), pointing from b to a. Swapping
			// the inputs negates it.
			value = a - b;

			return BlockReturn.OK;
		}
	}
}
