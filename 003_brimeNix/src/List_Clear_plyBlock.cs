///////////////////////////////////////////////////////////////////
// Clear List 
// Clears (removes all elements) reference to a List.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Clear List", BlockType.Action, Order = 19, Description = "Removes all elements from a list.")]
    public class List_Clear_plyBlock : plyBlock
	{
        [plyBlockField("Clear List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List to clear.")]
        public String_Value name;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Only the name is required; an empty target means the owning blox.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // The blox is looked up on every run, so a changing target block is honoured each
            // time.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                // A target block yielding null is the only failure this block reports.
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }

            // Nothing from ClearList is checked here, so once the blox is found the block reports
            // OK whatever happens to the named list.
            b.ClearList(name.RunAndGetString());

            return BlockReturn.OK;
        }
    }
}
