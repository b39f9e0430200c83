////////////////////////////////////////////////////////////
// AsColor_plyBlock.cs
////////////////////////////////////////////////////////////

using System;
using UnityEngine;
using cyveTra;

namespace brimeNix
{ 
	[plyBlock ("Common", "Conversion", "as Color", BlockType.Variable, Order = 6, ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Convert the value to a Color. Return Color.black and print an error if conversion failed.")]
    public class AsColor_plyBlock : Color_Value
	{   
        [plyBlockField("Target", ShowValue = true, ShowAfterField = "as Color", SubName = "Value - Any Type", Description = "")]
        public plyValue_Block val;

        public override void Created () 
		{
            // Only the source field is required; a block left empty is flagged invalid once here,
            // at creation.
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
                Color c;
                // The source block runs on every call, so the current value is converted each
                // time; a false result means the value could not be read as a Color.
                if (plyReflectionUtil.TryGetColor(val.RunAndGetValue(), out c))
                {
                    value = c;
                    return BlockReturn.OK;
                }

                Log(LogType.Error, "Conversion failed.");
            } 
            catch (Exception e) 
            {
                Log(LogType.Error, "Conversion failed: " + e.Message);
            }

            // Both the false-return path and the exception path end here: the result is reset to
            // black so no stale colour survives, and the block is marked invalid.
            value = Color.black;
            blockIsValid = false;
            return BlockReturn.Error;
		}
    }
}
