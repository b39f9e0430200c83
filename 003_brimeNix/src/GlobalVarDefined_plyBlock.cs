/*
 * A condition block reports whether a named global plyBlox variable exists by asking the owning
 * Blox's global variable store at run time. The name is checked once at creation and reused on
 * each run.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	#region GlobalVarsDefined
	[plyBlockAttribute("Variables","Global Variables", "Variable Defined",
						BlockType.Condition, 
						ShowIcon="global",
						Order=80,
					    ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), 
                        Description="Return True if the named variable exist, else False.")]
	public class GlobalVarDefined_plyBlock : Bool_Value
	{
		[plyBlockField("Name",
		               ShowValue=true, ShowName = false,
		               CustomValueStyle = "plyBlox_BoldLabel",
		               SubName = "Variable Name - String", ShowAfterField="is Defined",
		               Description="Name of a global variable.")]
		public string varName = "var";
		
		public override void Created ()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if (!blockIsValid) {
				Log (LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// The result is cleared first, so a missing global store yields false alongside the
			// Error return rather than a stale earlier answer.
			value = false;
			if (owningBlox.BloxGlobal != null) {
				value = owningBlox.BloxGlobal.VariableDefined(varName);
				return BlockReturn.OK;
			}
			Log (LogType.Error, "The plyBloxGlobal object was not found ["+varName+"]");
			return BlockReturn.Error;
		}
	}
	#endregion
}
