///////////////////////////////////////////////////////////////////
// List_Get 
// Return a reference to a list or null if a list with the provided
// name does not exist.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Get List", BlockType.Variable, Order = 19, ReturnValueString = "Return - SystemObject", ReturnValueType = typeof(SystemObject_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Return reference to a named List. Return null and error message in console if List does not exist.")]
    public class List_Get_plyBlock : SystemObject_Value
	{
        [plyBlockField("Get List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        [plyBlockField("from", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object from which to get the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Only the name is required; leaving the target empty reads from the owning blox.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // The target blox is resolved on every run rather than cached.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();
            if (b == null)
            {
                Log(LogType.Error, "The Target Blox is invalid.");
                // When the blox cannot be found, value is left as it was from the previous run,
                // unlike the missing-list case, which leaves it null.
                return BlockReturn.Error;
            }
            
            // The list reference is stored directly as the result; a null return from GetList is
            // treated as a missing list and reported as Error, leaving value null.
            value = b.GetList(name.RunAndGetString());
            if (value == null)
            {
                Log(LogType.Error, "The List could not be found.");
                return BlockReturn.Error;
            }

            return BlockReturn.OK;
        }
    }
}
