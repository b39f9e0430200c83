/*
 * Interpolates from A to B along an ease-in, ease-out curve at fraction T and stores the result in
 * the inherited value. Unlike the arithmetic blocks, Run has no try block, so an exception from an
 * input propagates out of it.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "MathF", "SmoothStep", BlockType.Variable, Order=10, CustomStyle="plyBlox_VarYellowDark",
	ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Description="Interpolates between value 1 (A) and value 2 (B) with smoothing at "
	+"the limits. This block interpolates between A and B in a similar way to Lerp. However, the interpolation will gradually speed up from the start and slow down toward the end. "
	+"This is useful for creating natural-looking animation, fading and other transitions.")]
	public class Mathf_SmoothStep_plyBlock : Float_Value
	{
        [plyBlockField("SmoothStep", SubName = "A - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "The current value.")]
        public Float_Value a;

        [plyBlockField("towards", SubName = "B - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "The value to reach.")]
        public Float_Value b;

        /// <summary>
        /// T is a fraction of the whole transition, not a time in seconds.
        /// </summary>
        [plyBlockField("with", SubName = "T - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "The fraction of the total duration that has passed.")]
        public Float_Value c;
		
		// -- Called when first created to initialise variables and properties below
		public override void Created()
		{			
			// -- Always do this at the end!
			blockIsValid = a != null && b != null && c != null;
				
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}
		
		// -- This is where all the magic happens --
		public override BlockReturn Run (BlockReturn param)
		{
            float f_a = a.RunAndGetFloat();
            float f_b = b.RunAndGetFloat();
			float f_c = c.RunAndGetFloat();

			// Unity clamps T to 0..1 and shapes it as 3T² - 2T³ before a linear blend: with A 0
			// and B 10, T 0.25 gives 1.5625 and T 0.5 gives 5.
			value = Mathf.SmoothStep(f_a, f_b, f_c);

			return BlockReturn.OK;
		}
	}
}
