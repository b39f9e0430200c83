/*
 * Exposes a plyBlox variable block that blends two colour inputs by a float amount and stores the
 * blend in the inherited value. Created checks the three inputs once. Run then evaluates them in
 * the order a, b, c and hands them to Unity's Color.Lerp.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Color", "Lerp", BlockType.Variable, Order = 30, 
		ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Interpolates between Colors 1 and 2 by value-3. Value-3 is clamped between 0 and 1. When Value-3 is 0, Color-1 is returned. When Value-3 is 1, Color-2 is returned.")]
	public class Color_Lerp_plyBlock : Color_Value
	{
		[plyBlockField("Lerp from", DefaultObject = typeof(Color_Value), ShowName = true, ShowValue = true, SubName = "Color 1 - Color", Description = "Color 1.")]
		public Color_Value a;

		[plyBlockField("to", DefaultObject = typeof(Color_Value), ShowName = true, ShowValue = true, SubName = "Color 2 - Color", Description = "Color 2.")]
		public Color_Value b;

		[plyBlockField("by", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value 3 - Float", Description = "Amount to interpolate by.")]
		public Float_Value c;


		public override void Created()
		{
			// All three inputs are required because Run calls each of them without a null check.
			blockIsValid = a != null && b != null && c != null;

			if (!blockIsValid)
			{
				Log(LogType.Error, "All fields should be set.");
			}
		}

		public override BlockReturn Run(BlockReturn param)
		{
			Color a = this.a.RunAndGetColor();
			Color b = this.b.RunAndGetColor();
			float c = this.c.RunAndGetFloat();

			// Color.Lerp clamps c to 0..1 first. With black and white (both alpha 1), c = 0.5
			// gives grey (0.5, 0.5, 0.5, 1), and c = 2 returns Color 2 unchanged.
			value = Color.Lerp(a, b, c);

			return BlockReturn.OK;
		}
	}
}
