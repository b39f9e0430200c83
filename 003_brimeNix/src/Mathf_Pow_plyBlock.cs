using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "MathF", "Pow", BlockType.Variable, Order=10, CustomStyle="plyBlox_VarYellowDark",
	ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Description="Returns value-1 raised to the power (value-2).")]
	public class Mathf_Pow_plyBlock : Float_Value
	{
		[plyBlockField("A", DefaultObject=typeof(Float_Value), ShowValue = true, SubName = "Value A - Float", Description = "")]
		public Float_Value a;

		[plyBlockField("to power", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value B - Float", Description = "")]
		public Float_Value b;
		
		// -- Called when first created to initialise variables and properties below
		public override void Created()
		{			
			// -- Always do this at the end!
			blockIsValid = a != null && b != null;
				
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}
		
		// -- This is where all the magic happens --
		public override BlockReturn Run (BlockReturn param)
		{
			float f_a = a.RunAndGetFloat();
			float f_b = b.RunAndGetFloat();

			value = Mathf.Pow(f_a, f_b);

			return BlockReturn.OK;
		}
	}
}
