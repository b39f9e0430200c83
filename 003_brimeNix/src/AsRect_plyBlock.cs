////////////////////////////////////////////////////////////
// AsRect_plyBlock.cs
////////////////////////////////////////////////////////////

using System;
using UnityEngine;
using cyveTra;

namespace brimeNix
{ 
	[plyBlock ("Common", "Conversion", "as Rect", BlockType.Variable, Order = 6, ReturnValueString = "Return - Rect", ReturnValueType = typeof(Rect_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Convert the value to a Rect. Return Rect.zero and print an error if conversion failed.")]
    public class AsRect_plyBlock : Rect_Value
	{   
        [plyBlockField("Target", ShowValue = true, ShowAfterField = "as Rect", SubName = "Value - Any Type", Description = "")]
        public plyValue_Block val;

        public override void Created () 
		{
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
                Rect v;
                // Runs the source block fresh on each call and hands its value to TryGetRect; only
                // a true result replaces the stored Rect.
                if (plyReflectionUtil.TryGetRect(val.RunAndGetValue(), out v))
                {
                    value = v;
                    return BlockReturn.OK;
                }

                Log(LogType.Error, "Conversion failed.");
            } 
            catch (Exception e) 
            {
                // Exceptions from the source block or the conversion are logged with their message
                // instead of escaping Run.
                Log(LogType.Error, "Conversion failed: " + e.Message);
            }

            // Reached after either failure; new Rect() has x, y, width and height all 0, so the
            // result matches Rect.zero, and the block is marked invalid.
            value = new Rect();
            blockIsValid = false;
            return BlockReturn.Error;
		}
    }
}
