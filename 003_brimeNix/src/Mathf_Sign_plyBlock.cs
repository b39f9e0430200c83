using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "MathF", "Sign", BlockType.Variable, Order=10, CustomStyle="plyBlox_VarYellowDark",
	ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Description="Returns the sign of the value. Returns 1 when the value is positive or zero, and -1 when the value is negative.")]
	public class Mathf_Sign_plyBlock : Float_Value
	{
		[plyBlockField("Sign of", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value - Float", Description = "")]
		public Float_Value a;
		
		// -- Called when first created to initialise variables and properties below
		public override void Created()
		{			
			// -- Always do this at the end!
			blockIsValid = a != null;
				
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}
		
		// -- This is where all the magic happens --
		public override BlockReturn Run (BlockReturn param)
		{
			value = a.RunAndGetFloat();

			value = Mathf.Sign(value);

			return BlockReturn.OK;
		}
	}
}
