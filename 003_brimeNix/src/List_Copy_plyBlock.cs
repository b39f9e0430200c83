///////////////////////////////////////////////////////////////////
// Copy List from one blox to another
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Copy List", BlockType.Action, Order = 19, Description = "Makes a copy of the list into another list.")]
    public class List_Copy_plyBlock : plyBlock
	{
        /// <summary>
        /// Source and destination names are separate fields, so a list can be copied between two
        /// bloxes or into a new name within one.
        /// </summary>
        [plyBlockField("Copy", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Source - String", Description = "Name of the Source List to copy from.")]
        public String_Value name1;

        [plyBlockField("from", SubName = "Source - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to find the source list.")]
        public plyBlox_Value source;

        [plyBlockField("into List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Destination - String", Description = "Name of the Destination List to copy into to.")]
        public String_Value name2;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create/find the destination list.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Both names are required; either blox field may be empty and then falls back to the
            // owning blox.
            blockIsValid = (name1 != null && name2 != null);

            if (!blockIsValid)
                Log(LogType.Error, "Names must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // The destination blox is resolved first, so when both blox fields yield null, the
            // destination error is the one logged.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                Log(LogType.Error, "The Destination List Blox is invalid.");
                return BlockReturn.Error;
            }

            plyBlox s = (source == null) ? owningBlox : source.RunAndGetplyBlox();

            if (s == null)
            {
                Log(LogType.Error, "The Source List Blox is invalid.");
                return BlockReturn.Error;
            }

            // The copy is driven from the source blox, which is handed the destination blox; with
            // both fields empty, source and destination are the same blox. No result is checked,
            // so the block returns OK once both bloxes exist.
            s.CopyList(name1.RunAndGetString(), name2.RunAndGetString(), b);

            return BlockReturn.OK;
        }
    }
}
