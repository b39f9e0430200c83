/*
 * Resolves a named plyBlox dictionary variable for the authenticated player. It looks first in the
 * owning event's temporary variables and then in the blox's local variables. Created marks the
 * block invalid and logs an error when no dictionary name field is set. Run logs an error when the
 * player is not authenticated, and always returns Ok.
 * The dictionary is sent to brainCloud as the player's attributes; the reply reaches the success
 * or error event.
 */
using UnityEngine;
using System.Collections.Generic;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player State Service", "Update Attributes",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Update Attributes",
	                   Description = "Update player attributes.")]
	public class UpdateAttributes : plyBlock
	{
		
		[plyBlockFieldAttribute ("from Dictionary", SubName="Dictionary",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "-null-",
		                         DefaultObject = typeof(String_Value),
		                         Description = "The name of the dictionary from where to pick attributes values.")]
		public String_Value name;
		
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid = !(name == null);
			if(!blockIsValid)
				Log(LogType.Error, "A Dictionary name needs to be defined.");
		}
		
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				string fieldName = name==null? null:name.RunAndGetString();
				Dictionary<string,object> dict=null;
				// A name defined in both places resolves to the temporary variable. The as cast
				// leaves dict null when the variable holds anything other than
				// Dictionary<string,object>.
				if(owningEvent.TempVariableDefined(fieldName))
					dict= owningEvent.GetTempVarValue(fieldName) as Dictionary<string,object>;
				else if(owningBlox.LocalVariableDefined(fieldName)) 
					dict=owningBlox.GetLocalVarValue(fieldName) as Dictionary<string,object>;
				BrainCloudWrapper.GetBC().PlayerStateService.UpdateAttributes(dict == null ? null : JsonMapper.ToJson(dict), false, EventHandler.Success, EventHandler.Error, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
	}
}
