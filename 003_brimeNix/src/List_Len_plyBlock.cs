///////////////////////////////////////////////////////////////////
// ListLength
// Return the length of a list or -1 if error.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "List Length", BlockType.Variable, Order = 19, ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Return the length of List. Return -1 and message on console when error occurs.")]
    public class List_Len_plyBlock : Int_Value
	{
        /// <summary>
        /// The name is evaluated on each run, so a name computed by another block can pick a
        /// different list each time.
        /// </summary>
        [plyBlockField("Length of", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object from which to get the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Only the name must be set; an empty target reads from the owning blox.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                // -1 is set before returning so the result marks the error even when the blox
                // itself is missing.
                value = -1;
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }
            
            // Any negative count from ListLength is treated as a missing list: the number stays as
            // the result and Error is returned; an existing empty list gives 0, which passes the
            // check.
            value = b.ListLength(name.RunAndGetString());
            if (value < 0)
            {
                Log(LogType.Error, "The List could not be found.");
                return BlockReturn.Error;
            }

            return BlockReturn.OK;
        }
    }
}
