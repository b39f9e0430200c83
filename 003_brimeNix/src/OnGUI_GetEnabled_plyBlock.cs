/*
 * Returns GUI.enabled as a Bool value; with no inputs, Created marks it valid unconditionally.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Get Enabled", BlockType.Variable, ShowName="GUI Enabled", ReturnValueString="Return - Boolean", ReturnValueType=typeof(Bool_Value), Order=100, Description="Is the GUI enabled? "
    + "Set this value to false to disable all GUI interaction from this point. All controls will be draw semi-transparently, and will not respond to user input. Can only be used in the OnGUI Event.")]
    public class OnGUI_GetEnabled_plyBlock : Bool_Value
	{
		// ---- Init ----
		public override void Created()
		{
            blockIsValid = true;
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // False means controls drawn from here on are shown semi-transparent and ignore user
            // input.
            value = GUI.enabled;

            return BlockReturn.OK;
        }
    }
}
