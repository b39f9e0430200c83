////////////////////////////////////////////////////////////
// AsVector2_plyBlock.cs
////////////////////////////////////////////////////////////

using System;
using UnityEngine;
using cyveTra;

namespace brimeNix
{ 
	[plyBlock ("Common", "Conversion", "as Vector2", BlockType.Variable, Order = 6, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Convert the value to a Vector2. Return Vector.zero and print an error if conversion failed.")]
    public class AsVector2_plyBlock : Vector2_Value
	{   
        [plyBlockField("Target", ShowValue = true, ShowAfterField = "as Vector2", SubName = "Value - Any Type", Description = "")]
        public plyValue_Block val;

        public override void Created () 
		{
            // The source block is the only required field; without it the block is invalid from
            // creation and an error is logged.
            blockIsValid = (val != null);

            if (!blockIsValid) 
			{
                Log(LogType.Error, "All fields must be set.");
			}
		}
		
        public override BlockReturn Run (BlockReturn param)
        {
            try
            {
                Vector2 v;
                // Each Run re-evaluates the source block, so a changing input is converted anew; a
                // false return falls through to the failure path.
                if (plyReflectionUtil.TryGetVector2(val.RunAndGetValue(), out v))
                {
                    value = v;
                    return BlockReturn.OK;
                }

                Log(LogType.Error, "Conversion failed.");
            } 
            catch (Exception e) 
            {
                Log(LogType.Error, "Conversion failed: " + e.Message);
            }

            // Both a failed conversion and a caught exception end here, leaving (0, 0) as the
            // result, the block flagged invalid and Error returned.
            value = Vector2.zero;
            blockIsValid = false;
            return BlockReturn.Error;
		}
    }
}
