//////////////////////////////////////////////////
// StringTrim_plyBlock.cs
//////////////////////////////////////////////////

using System;
using UnityEngine;

namespace brimeNix
{
	[plyBlock ("Common", "String", "Trim", BlockType.Variable, Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Returns string where all white-space characters where trimmed from starts and/ or end.")]
    public class StringTrim_plyBlock : String_Value
	{   
        [plyBlockField("Trim", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "String", Description = "Target string.")]
        public String_Value target;

        /// <summary>
        /// Defaults to true, as does Trim End, so a fresh block trims both ends.
        /// </summary>
        [plyBlockField("Trim Start", Description = "Trim start of string?")]
        public bool st = true;

        [plyBlockField("Trim End", Description = "Trim end of string?")]
        public bool en = true;

        public override void Created () 
		{
            blockIsValid = (target != null);

            if (!blockIsValid) 
			{
                Log(LogType.Error, "All fields should be set.");
			}
		}
		
        public override BlockReturn Run (BlockReturn param)
        {
            try
            {
                string t = target.RunAndGetString();

                // A null input is passed through as a null result and still counts as success.
                if (t != null)
                {
                    // The flags choose the call: both give Trim, one gives TrimStart or TrimEnd,
                    // and neither leaves the input unchanged; for "  ab " with only Trim Start
                    // set, the result is "ab ".
                    if (st && en)
                        value = t.Trim();
                    else if (st)
                        value = t.TrimStart();
                    else if (en)
                        value = t.TrimEnd();
                    else
                        value = t;
                }
                else
                    value = null;

                return BlockReturn.OK;
            } 
            catch (Exception e) 
            {
                // Any exception raised while evaluating the target block or trimming is logged by
                // its message.
                Log(LogType.Error, e.Message);
            }

            // The failure path leaves a null result, not an empty string, and marks the block
            // invalid.
            value = null;
            blockIsValid = false;
            return BlockReturn.Error;
		}
    }
}
