/*
 * Returns GUI.contentColor, the tint applied to text the GUI draws, as a Color value; with no
 * inputs, Created marks it valid unconditionally.
 */
using UnityEngine;
using cyveTra;
using brimeNix;

namespace brimeNix
{
    [plyBlock("GUI", "OnGUI", "Get Content Color", BlockType.Variable, ShowName="GUI Content Color", ReturnValueString="Return - Color", ReturnValueType=typeof(Color_Value), Order=100, Description="Tinting color for all text rendered by the GUI. "
    + "Can only be used in the OnGUI Event.")]
    public class OnGUI_GetContentColor_plyBlock : Color_Value
	{
		// ---- Init ----
		public override void Created()
		{
            blockIsValid = true;
		}

        // ---- This is where all the magic happens ----
        public override BlockReturn Run (BlockReturn param)
        {
            // Reflects any earlier assignment, such as one made by the matching Set Content Color
            // block.
            value = GUI.contentColor;

            return BlockReturn.OK;
        }
    }
}
