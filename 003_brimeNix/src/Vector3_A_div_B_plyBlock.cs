/*
 * Divides a Vector3 input by a float input component-wise and stores the result in value. Created
 * checks both inputs once. Run evaluates the vector, then the number, and divides.
 */
using brimeNix;
using UnityEngine;
namespace brimeNix
{
	[plyBlock("Math", "Vector3", "Vector3: V / f", BlockType.Variable, Order = 20, 
		ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Divide a Vector by a Number.")]
	public class Vector3_A_div_B_plyBlock : Vector3_Value
	{
		[plyBlockField("A", ShowValue = true, DefaultObject = typeof(Vector3_Value), SubName = "Value - Vector3", Description = "")]
		public Vector3_Value a;

		[plyBlockField("/", ShowName = true, ShowValue = true, DefaultObject = typeof(Float_Value), SubName = "Number - Float", Description = "")]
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
			Vector3 a = this.a.RunAndGetVector3();
			float b =  this.b.RunAndGetFloat();

			// (2, 4, 6) / 2 gives (1, 2, 3). Dividing by 0 gives infinite or NaN components rather
			// than an exception.
			value = a / b;

			return BlockReturn.OK;
		}
	}
}
