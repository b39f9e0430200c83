/*
 * Evaluates an integer input and assigns it to GUI.depth, which orders this script's GUI against
 * other scripts drawing at the same time. Created clears stopAllOnError and marks the block valid
 * only when the input slot is filled.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Set Depth", BlockType.Action, Order=100, Description="The sorting "
    + "depth of the currently executing OnGUI Event. Set this to determine ordering when you have different events running simultaneously. GUI elements drawn with lower depth "
    + "values will appear on top of elements with higher values (ie, you can think of the depth as 'distance' from the camera). Can only be used in the OnGUI Event.")]
    public class OnGUI_SetDepth_plyBlock : plyBlock
	{
        // ---- Custom Variable Fields Declaration Below ----
        [plyBlockField("GUI Depth =", ShowName = true, DefaultObject=typeof(Int_Value), SubName = "Value - Color", Description = "The value to apply.")]
        public Int_Value val;

		// ---- Init ----
		public override void Created ()
		{
			// -- Setup stuff
			stopAllOnError = false;
            
			// Only checks that the slot is filled; any integer, including negatives, is accepted.
			blockIsValid = val != null;
			
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Lower values draw on top: a script set to -1 appears above one left at 0.
            GUI.depth = val.RunAndGetInt();

            return BlockReturn.OK;
        }
    }
}
