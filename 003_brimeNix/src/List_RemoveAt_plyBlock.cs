///////////////////////////////////////////////////////////////////
// Remove at
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Remove from List At", BlockType.Action, Order = 19, Description = "Removes the value at the specified index of the List. Note that list indices starts count at 0.")]
    public class List_RemoveAt_plyBlock : plyBlock
	{
        [plyBlockField("Remove value at index", ShowName = true, ShowValue = true, SubName = "Index - Integer", Description = "Position of value in list.")]
        public Int_Value idx;

        [plyBlockField("from List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Name and index are both required; the target may be left empty for the owning blox.
            blockIsValid = (name != null && idx != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name and IDX must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                // The only Error this block reports is an unresolvable target blox.
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }

            // The index is evaluated after the blox is found, so a missing blox stops the run
            // before the index block executes.
            int i = idx.RunAndGetInt();

            // No result from RemoveFromListAt is checked, so the block reports OK once the blox
            // exists, whatever index is given; indices start at 0.
            b.RemoveFromListAt(name.RunAndGetString(), i);

            return BlockReturn.OK;
        }
    }
}
