/*
 * Divides a Vector2 input by a float input component-wise and stores the result in value. Created
 * checks both inputs. Run evaluates the vector first, then the number.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "Vector2: V / f", BlockType.Variable, Order = 21,
		ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Divide a Vector by a Number.")]
	public class Vector2_A_div_B_plyBlock : Vector2_Value
	{
		[plyBlockField("A", ShowValue = true, DefaultObject = typeof(Vector2_Value), SubName = "Value - Vector2", Description = "")]
		public Vector2_Value a;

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
			Vector2 a = this.a.RunAndGetVector2();
			float b =  this.b.RunAndGetFloat();

			// Each component is divided by b, so (4, 6) / 2 gives (2, 3). A b of 0 gives infinite
			// or NaN components, since float division does not throw.
			value = a / b;

			return BlockReturn.OK;
		}
	}
}
