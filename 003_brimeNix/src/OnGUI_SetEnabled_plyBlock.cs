/*
 * Evaluates a Bool input and assigns it to GUI.enabled. Created clears stopAllOnError and marks
 * the block valid only when the input slot is filled.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Set Enabled", BlockType.Action, Order=100, Description="Is the GUI enabled? "
    + "Set this value to false to disable all GUI interaction from this point. All controls will be draw semi-transparently, and will not respond to user input. Can only be used in the OnGUI Event.")]
    public class OnGUI_SetEnabled_plyBlock : plyBlock
	{
        // ---- Custom Variable Fields Declaration Below ----
        [plyBlockField("GUI Enabled =", ShowName = true, DefaultObject=typeof(Bool_Value), SubName = "Value - Boolean", Description = "The value to apply.")]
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
            // Setting false greys out and disables controls drawn after this point; set it back to
            // true to re-enable later controls.
            GUI.enabled = val.RunAndGetBool();

            return BlockReturn.OK;
        }
    }
}
