/*
 * Divides one input by another as a float in a visual-script block. Run evaluates both inputs,
 * converts each to float and stores the quotient in the inherited value, reporting OK. It logs and
 * reports Error when a value is null, won't convert or throws.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "Common", "Float: A / B", BlockType.Variable, Order=1, CustomStyle="plyBlox_VarYellowDark",
	ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Description="Divide A by B and return a Float value.")]
	public class A_div_B_plyBlock : Float_Value
	{
		[plyBlockField("A", ShowValue = true, SubName = "Value A - Any", Description = "Value")]
		public plyValue_Block a;

		[plyBlockField("/", ShowName = true, ShowValue = true, SubName = "Value B - Any", Description = "Value")]
		public plyValue_Block b;
		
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
			try
			{
				object v1 = a.RunAndGetValue();
				object v2 = b.RunAndGetValue();

				if (v1 != null && v2 != null)
				{
					float f1 = 0f;
					float f2 = 0f;
					// The && short-circuit skips converting B when A fails to convert.
					if (plyReflectionUtil.TryGetFloat(v1, out f1) && plyReflectionUtil.TryGetFloat(v2, out f2))
					{
						// Float division never throws: 1/0 gives positive infinity and 0/0 gives
						// NaN, and either is returned with OK.
						value = f1 / f2;
						return BlockReturn.OK;
					}
				}

				Log(LogType.Error, "Could not process the values.");
			}
			catch (Exception e)
			{
				Log(LogType.Error, e.Message);
			}
			
			return BlockReturn.Error;
		}
	}
}
