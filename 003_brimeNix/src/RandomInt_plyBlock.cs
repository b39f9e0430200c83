/*
 * Produces a random integer from an integer range, with an option that makes the upper bound
 * reachable. Run evaluates both bounds, optionally widens the top by one, and calls Unity's
 * integer Random.Range.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "Common", "Random Int", BlockType.Variable, Order = 1, 
		ShowName = "Random in range", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Returns a random integer number between min [inclusive] and max [exclusive]. " +
					  "If max equals min, min will be returned. The returned value will never be max unless min equals max")]
	public class RandomInt_plyBlock : Int_Value
	{
		[plyBlockField("from", ShowValue = true, SubName = "Min - Integer", DefaultObject = typeof(Int_Value), Description = "")]
		public Int_Value a;

		[plyBlockField("to", ShowName = true, ShowValue = true, SubName = "Max - Integer", DefaultObject = typeof(Int_Value), Description = "")]
		public Int_Value b;

		[plyBlockField("max inclusive", Description = "Should this Blocks rather be: min [inclusive] and max [inclusive]?")]
		public bool inclusive = false;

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
			int min = a.RunAndGetInt();
			// Adding one turns the exclusive top into an inclusive one: a range from 1 to 6 with
			// the option on calls Range(1, 7) and can yield 6.
			int max = b.RunAndGetInt() + (inclusive ? 1 : 0);

			// When min equals max, Random.Range returns min.
			value = Random.Range(min, max);

			return BlockReturn.OK;
		}
	}
}
