/*
 * Evaluates a Bool input and assigns it to GUI.changed. Created clears stopAllOnError and marks
 * the block valid only when the input slot is filled.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Set Changed", BlockType.Action, Order=100, Description="Returns true if any "
    + "controls changed the value of the input data. Can only be used in the OnGUI Event.")]
    public class OnGUI_SetChanged_plyBlock : plyBlock
	{
        // ---- Custom Variable Fields Declaration Below ----
        [plyBlockField("GUI Changed =", ShowName = true, DefaultObject=typeof(Bool_Value), SubName = "Value - Boolean", Description = "The value to apply.")]
        public Bool_Value val;

		// ---- Init ----
		public override void Created ()
		{
			// -- Setup stuff
			stopAllOnError = false;
            
			blockIsValid = val != null;
			
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Writing false clears the flag, so a later Get Changed reports only changes made by
            // controls drawn after this point.
            GUI.changed = val.RunAndGetBool();

            return BlockReturn.OK;
        }
    }
}
