/*
 * Eases a float toward a target over time without overshooting. The velocity lives in a plyVar
 * supplied through c. Initialise zeroes it, and each Run reads it, lets Mathf.SmoothDamp update it
 * by reference and writes it back, so successive runs continue one motion. Any exception,
 * including a stored velocity that isn't a boxed float, is logged and reported as Error.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "MathF", "SmoothDamp", BlockType.Variable, Order=10, CustomStyle="plyBlox_VarYellowDark",
	ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Description="Gradually changes a value towards a desired goal over time. "
	+"The value is smoothed by some spring-damper like function, which will never overshoot.")]
	public class Mathf_SmoothDamp_plyBlock : Float_Value
	{
        [plyBlockField("SmoothDamp", SubName = "A - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "The current value.")]
        public Float_Value a;

        [plyBlockField("towards", SubName = "B - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "The value to reach.")]
        public Float_Value b;

        [plyBlockField("with velocity", SubName = "currentVelocity - Float", DefaultObject=typeof(TempVar_plyBlock), ShowName = true, ShowValue = true, 
		Description = "The current velocity, this value is modified by the block.")]
        public plyVar_Value c;

        [plyBlockField(", time", SubName = "smoothTime - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "Approximately the time "
        + "it will take to reach the target. A smaller value will reach the target faster.")]
        public Float_Value d;

        [plyBlockField(", maxSpeed", SubName = "maxSpeed - Float", DefaultObject=typeof(Float_Value), ShowName = true, ShowValue = true, Description = "Clamp the maximum speed.")]
        public Float_Value e;
		
		// -- Called when first created to initialise variables and properties below
		public override void Created()
		{			
			// -- Always do this at the end!
			blockIsValid = a != null && b != null && c != null && d != null && e != null;
				
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}
		
		public override void Initialise ()
		{
			// Resets the velocity so a fresh run starts at rest; storing 0f keeps the float cast
			// in Run valid.
			c.RunAndGetVariable().SetValue(0f);
		}
		
		// -- This is where all the magic happens --
		public override BlockReturn Run (BlockReturn param)
		{
			try
			{
				float f_a = a.RunAndGetFloat();
				float f_b = b.RunAndGetFloat();

				// d feeds smoothTime and e feeds maxSpeed, into locals named one letter off from
				// their fields.
				float f_c = d.RunAndGetFloat();
				float f_d = e.RunAndGetFloat();

				plyVar var = c.RunAndGetVariable();
				float currentV = (float)var.GetValue();

				// This overload steps by Time.deltaTime, so running the block twice in one frame
				// advances the motion twice.
				value = Mathf.SmoothDamp(f_a, f_b, ref currentV, f_c, f_d);

				var.SetValue(currentV);

				return BlockReturn.OK;
			}
			catch (Exception e)
			{
				// Here e is the exception, hiding the maxSpeed field.
				Log(LogType.Error, e.Message);
			}

			return BlockReturn.Error;
		}
	}
}
