///////////////////////////////////////////////////////////////////
// Remove from List 
// Removes a value from a list.
// Errors silently ignoed if value is not present in list.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Remove from List", BlockType.Action, Order = 19, Description = "Removes a value from the List. Errors ignored if the value is not present in the list.")]
    public class List_RemoveVal_plyBlock : plyBlock
	{
        [plyBlockField("Remove", ShowName = true, ShowValue = true, SubName = "Value - Any", Description = "The value to remove from the List.")]
        public plyValue_Block val;

        [plyBlockField("from List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // The name is required; the value field is optional.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // The owning blox is used when the target is -self-; a target block that yields null
            // stops the run with Error before the value block is evaluated.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }

            // An empty value field passes null, so the call tries to remove a null entry from the
            // list.
            object o = (val == null) ? null : val.RunAndGetValue();

            // The outcome of RemoveFromList is not inspected, so a value absent from the list
            // still ends in OK.
            b.RemoveFromList(name.RunAndGetString(), o);

            return BlockReturn.OK;
        }
    }
}
