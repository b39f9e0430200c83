/*
 * Returns GUI.changed, the flag Unity's immediate-mode GUI raises when a control alters its input
 * value, as a Bool value; with no inputs, Created marks it valid unconditionally.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Get Changed", BlockType.Variable, ShowName="GUI Changed", ReturnValueString="Return - Boolean", ReturnValueType=typeof(Bool_Value), Order=100, Description="Returns true if any "
    + "controls changed the value of the input data. Can only be used in the OnGUI Event.")]
    public class OnGUI_GetChanged_plyBlock : Bool_Value
	{
		// ---- Init ----
		public override void Created()
		{
            blockIsValid = true;
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Reflects the flag as it stands when Run executes.
            value = GUI.changed;

            return BlockReturn.OK;
        }
    }
}
