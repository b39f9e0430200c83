/*
 * Evaluates a Color input and assigns it to GUI.backgroundColor, tinting the backgrounds of
 * controls drawn afterwards. Created clears stopAllOnError and marks the block valid only when the
 * input slot is filled.
 */
using System;
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Set Background Color", BlockType.Action, Order=100, Description="Global tinting color for "
    + "all background elements rendered by the GUI. Can only be used in the OnGUI Event.")]
    public class OnGUI_SetBackgroundColor_plyBlock : plyBlock
	{
        // ---- Custom Variable Fields Declaration Below ----
        [plyBlockField("GUI Background Color =", ShowName = true, DefaultObject=typeof(Color_Value), SubName = "Value - Color", Description = "The value to apply.")]
        public Color_Value val;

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
            // Affects only controls drawn after this point in the pass; those already drawn keep
            // their tint.
            GUI.backgroundColor = val.RunAndGetColor();

            return BlockReturn.OK;
        }
    }
}
