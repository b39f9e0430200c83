/*
 * Produces a random float between two float inputs each time Run executes. Created only confirms
 * that both range inputs are set. Run evaluates them and passes them to Unity's float
 * Random.Range.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "Common", "Random Float", BlockType.Variable, Order = 1,
		ShowName = "Random in range", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Returns a random float number between min [inclusive] and max [inclusive].")]
	public class RandomFloat_plyBlock : Float_Value
	{
		[plyBlockField("from", ShowValue = true, SubName = "Min - Float", DefaultObject = typeof(Float_Value), Description = "")]
		public Float_Value a;

		[plyBlockField("to", ShowName = true, ShowValue = true, SubName = "Max - Float", DefaultObject = typeof(Float_Value), Description = "")]
		public Float_Value b;

		public override void Created()
		{
			// Run reads both bounds without null checks, so both must be set.
			blockIsValid = a != null && b != null;

			if (!blockIsValid)
			{
				Log(LogType.Error, "All fields should be set.");
			}
		}

		public override BlockReturn Run(BlockReturn param)
		{
			float min = a.RunAndGetFloat();
			float max = b.RunAndGetFloat();

			// The float overload of Random.Range includes both ends, so a range from 0 to 1 can
			// return exactly 1.
			value = Random.Range(min, max);
			return BlockReturn.OK;
		}
	}
}
