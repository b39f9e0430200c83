///////////////////////////////////////////////////////////////////
// CreateList 
// Creates a list with a given name and optionally assign a variable a reference to it.
///////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;

namespace brimeNix
{
	[plyBlock ("Common", "List", "Create List", BlockType.Action, Order = 19, Description = "Creates a named List and optionally set a variable value to a reference of the List. Will silently fail if a list of same name already exist.")]
    public class List_Create_plyBlock : plyBlock
	{
        [plyBlockField("Create List", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Name - String", Description = "Name of the List.")]
        public String_Value name;

        [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to create the List.")]
        public plyBlox_Value target;

        [plyBlockField("and set", ShowName = true, ShowValue = true, EmptyValueName = "-none-", SubName = "Variable", Description = "[Optional] Variable to set to a reference of the List.")]
        public plyVar_Value saveIn;
		
		public override void Created ()
		{
            // The name is the only required field; target and variable are optional.
            blockIsValid = (name != null);

            if (!blockIsValid)
                Log(LogType.Error, "Name must be set.");
		}

        public override BlockReturn Run (BlockReturn param)
        {          
            // An empty target creates the list in the owning blox; a target block yielding null
            // fails before anything is created.
            plyBlox b = (target == null) ? owningBlox : target.RunAndGetplyBlox();

            if (b == null)
            {
                Log(LogType.Error, "The Target Blox is invalid.");
                return BlockReturn.Error;
            }

            // CreateList is called with the name evaluated now; a null return is the only failure
            // it reports, and it stops before any variable is touched.
            List<object> l = b.CreateList(name.RunAndGetString());
            if (l == null)
            {
                Log(LogType.Error, "The List could not be created.");
                return BlockReturn.Error;
            }

            // The variable block is optional; when it is empty or yields no variable, the list is
            // still created and the block returns OK.
            plyVar v = saveIn == null ? null : saveIn.RunAndGetVariable();

            // The variable receives the list returned by CreateList as its value.
            if (v != null)
                v.SetValue(l);

            return BlockReturn.OK;
        }
    }
}
