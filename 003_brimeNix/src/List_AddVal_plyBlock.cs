///////////////////////////////////////////////////////////////////
// Add to List 
// Adds a value to a list or create a new list if it does not exist.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;
using cyveTra;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Add to List", BlockType.Action, Order = 19, Description = "Add a value to the List. Auto-create list if it does not exist.")]
    public class List_AddVal_plyBlock : plyBlock
	{
        [plyBlockField("Add", ShowName = true, ShowValue = true, SubName = "Value - Any", Description = "The value to add to the List.")]
        public plyValue_Block val;

        [plyBlockField("to List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        /// <summary>
        /// Left empty, the list lives in the blox that owns this block.
        /// </summary>
        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create the List.")]
        public plyBlox_Value target;
		
		public override void Created ()
		{
            // Only the list name is required; the value field may be empty.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // -self- resolves to the owning blox; otherwise the target block is evaluated on each
            // run.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }

            // An empty value field adds null to the list rather than failing.
            object o = (val == null) ? null : val.RunAndGetValue();
            
            // AddToList receives the list name fresh from its block and reports failure with
            // false, which becomes an Error result here.
            if (!b.AddToList(name.RunAndGetString(), o))
            {
                Log(LogType.Error, "Could not add value to List.");
                return BlockReturn.Error;
            }

            return BlockReturn.OK;
        }
    }
}
