using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Common", "Time", "Delta Time", BlockType.Variable, ShowName="Delta Time", ReturnValueString="Return - Float", ReturnValueType=typeof(Float_Value), Order=10, Description="Return the time "
	+ "in seconds it took to complete the last frame.")]
	public class DeltaTime_plyBlock : Float_Value
	{
		// -- Called when first created to initialise variables and properties below
		public override void Created()
		{			
            blockIsValid = true;
		}
		
		// -- This is where all the magic happens --
		public override BlockReturn Run (BlockReturn param)
		{
			value = Time.deltaTime;

			return BlockReturn.OK;
		}
	}
}
