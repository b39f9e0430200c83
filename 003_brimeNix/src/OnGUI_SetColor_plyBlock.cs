/*
 * Evaluates a Color input and assigns it to GUI.color, the global GUI tint. Created clears
 * stopAllOnError and marks the block valid only when the input slot is filled.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Set Color", BlockType.Action, Order=100, Description="Global tinting color for the GUI. "
    + "Can only be used in the OnGUI Event.")]
    public class OnGUI_SetColor_plyBlock : plyBlock
	{
        // ---- Custom Variable Fields Declaration Below ----
        [plyBlockField("GUI Color =", ShowName = true, DefaultObject=typeof(Color_Value), SubName = "Value - Color", Description = "The value to apply.")]
        public Color_Value val;

		// ---- Init ----
		public override void Created ()
		{
			// -- Setup stuff
			stopAllOnError = false;
            
			// An empty slot leaves the block invalid and logs an error.
			blockIsValid = val != null;
			
			if (!blockIsValid) { Log(LogType.Error, "All fields should be set."); }
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Tints only what is drawn after this assignment.
            GUI.color = val.RunAndGetColor();

            return BlockReturn.OK;
        }
    }
}
