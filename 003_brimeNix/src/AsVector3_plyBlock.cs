////////////////////////////////////////////////////////////
// AsVector3_plyBlock.cs
////////////////////////////////////////////////////////////

using System;
using UnityEngine;
using cyveTra;

namespace brimeNix
{ 
	[plyBlock ("Common", "Conversion", "as Vector3", BlockType.Variable, Order = 6, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Convert the value to a Vector3. Return Vector.zero and print an error if conversion failed.")]
    public class AsVector3_plyBlock : Vector3_Value
	{   
        [plyBlockField("Target", ShowValue = true, ShowAfterField = "as Vector3", SubName = "Value - Any Type", Description = "")]
        public plyValue_Block val;

        public override void Created () 
		{
            // Only the source field must be set.
            blockIsValid = (val != null);

            if (!blockIsValid) 
			{
                Log(LogType.Error, "All fields must be set.");
			}
		}
		
        /// <summary>
        /// Converts the current value of the source block on every call; the stored result changes
        /// only when the conversion succeeds.
        /// </summary>
        public override BlockReturn Run (BlockReturn param)
        {
            try
            {
                Vector3 v;
                if (plyReflectionUtil.TryGetVector3(val.RunAndGetValue(), out v))
                {
                    value = v;
                    return BlockReturn.OK;
                }

                Log(LogType.Error, "Conversion failed.");
            } 
            catch (Exception e) 
            {
                // Any exception from evaluating the source or converting it is caught, its message
                // logged, and control falls to the reset below.
                Log(LogType.Error, "Conversion failed: " + e.Message);
            }

            // Failure leaves (0, 0, 0) in the result rather than the last good vector, marks the
            // block invalid and reports Error.
            value = Vector3.zero;
            blockIsValid = false;
            return BlockReturn.Error;
		}
    }
}
