/*
 * Divides one loosely typed value by another and returns the truncated integer quotient. Both
 * inputs are evaluated as plain objects and converted to float by the reflection helper. Only a
 * successful conversion with a non-zero divisor writes value; every other outcome logs an error
 * and returns BlockReturn.Error.
 */
using brimeNix;

namespace brimeNix
{
	[plyBlock("Math", "Common", "Int: A / B", BlockType.Variable, Order = 1,
		ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), CustomStyle = "plyBlox_VarYellowDark",
		Description = "Divide A by B and return an Integer value.")]
	public class Int_A_div_B_plyBlock : Int_Value
	{
		[plyBlockField("A", ShowValue = true, SubName = "Value A - Any", Description = "Value")]
		public plyValue_Block a;

		[plyBlockField("/", ShowName = true, ShowValue = true, SubName = "Value B - Any", Description = "Value")]
		public plyValue_Block b;

		public override void Created()
		{
			// Run dereferences both operands without null checks, so both must be set.
			blockIsValid = a != null && b != null;

			if (!blockIsValid)
			{
				Log(UnityEngine.LogType.Error, "All fields should be set.");
			}
		}

		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				object objA = a.RunAndGetValue();
				object objB = b.RunAndGetValue();

				if (objA != null && objB != null)
				{
					float valA = 0;
					float valB = 0;

					// The valB != 0 test sends a zero divisor to the error log instead of
					// producing an infinite float.
					if (cyveTra.plyReflectionUtil.TryGetFloat(objA, out valA) && 
						cyveTra.plyReflectionUtil.TryGetFloat(objB, out valB) && valB != 0)
					{
						// The division runs in float and the cast truncates toward zero, so 7 / 2
						// gives 3.5 then 3, and -7 / 2 gives -3.
						value = (int)(valA / valB);
						return BlockReturn.OK;
					}
				}

				Log(UnityEngine.LogType.Error, "Could not process the values.");
			}
			catch(System.Exception ex)
			{
				// Exceptions raised while evaluating or converting the inputs end up here and are
				// reported by their message only.
				Log(UnityEngine.LogType.Error, ex.Message);
			}

			return BlockReturn.Error;
		}
	}
}
