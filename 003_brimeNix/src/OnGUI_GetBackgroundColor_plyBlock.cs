/*
 * Returns GUI.backgroundColor, the tint Unity's immediate-mode GUI applies to control backgrounds,
 * as a Color value; it has no inputs, so Created marks it valid unconditionally.
 */
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Get Background Color", BlockType.Variable, ShowName="GUI Background Color", ReturnValueString="Return - Color", ReturnValueType=typeof(Color_Value), Order=100, Description="Global tinting color for "
    + "all background elements rendered by the GUI. Can only be used in the OnGUI Event.")]
    public class OnGUI_GetBackgroundColor_plyBlock : Color_Value
	{
		// ---- Init ----
		public override void Created()
		{
            blockIsValid = true;
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Reads whatever tint is current at the moment Run executes.
            value = GUI.backgroundColor;

            return BlockReturn.OK;
        }
    }
}
