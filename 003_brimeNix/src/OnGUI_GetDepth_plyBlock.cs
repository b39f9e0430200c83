/*
 * Returns GUI.depth as an integer; with no inputs, Created marks it valid unconditionally.
 */
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Get Depth", BlockType.Variable, ShowName="GUI Depth", ReturnValueString="Return - Integer", ReturnValueType=typeof(Int_Value), Order=100, Description="The sorting "
    + "depth of the currently executing OnGUI Event. Set this to determine ordering when you have different events running simultaneously. GUI elements drawn with lower depth "
    + "values will appear on top of elements with higher values (ie, you can think of the depth as 'distance' from the camera). Can only be used in the OnGUI Event.")]
    public class OnGUI_GetDepth_plyBlock : Int_Value
	{
		// ---- Init ----
		public override void Created()
		{
            blockIsValid = true;
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Lower depth draws on top, so a script at depth -1 appears above one at depth 0.
            value = GUI.depth;

            // Always OK; reading the property has no failure path here.
            return BlockReturn.OK;
        }
    }
}
