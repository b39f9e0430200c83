/*
 * Sends statistic increments to brainCloud and caches the statistics that come back on the current
 * user. The increments are taken from a plyBlox dictionary variable named by the block's field.
 * Run looks up that variable in the owning event's temporary variables first, then in the blox's
 * local variables, and passes the result to the increment call. OnSuccess replaces
 * User.current.statistics with the reply's statistics object. It then raises the same event as
 * reading all stats, so listeners see the updated values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player Statistics Service", "Increment Player Stats",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Increment Player Stats",
	                   Description = "Atomically increment (or decrement) player statistics." +
	                   "Any rewards that are triggered from player statistic increments will be considered. Player statistics are defined through the brainCloud portal."+
	                   "Note also that the 'xpCapped' property is returned (true/false depending on whether the xp cap is turned on and whether the player has hit it).")]
	public class IncrementStats : plyBlock
	{

		[plyBlockFieldAttribute ("from Dictionary", SubName="Dictionary",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "-null-",
		                         DefaultObject = typeof(String_Value),
		                         Description = "The name of the dictionary from where to pick statistic values.")]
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
				// The field holds the variable's name, not the values; the name is resolved each
				// time the block runs.
				string fieldName = name==null? null:name.RunAndGetString();
				Dictionary<string,object> dict=null;
				// A temporary variable wins over a local one of the same name. A variable holding
				// anything other than Dictionary<string,object> leaves dict null through the as
				// cast.
				if(owningEvent.TempVariableDefined(fieldName))
					dict= owningEvent.GetTempVarValue(fieldName) as Dictionary<string,object>;
				else if(owningBlox.LocalVariableDefined(fieldName)) 
						dict=owningBlox.GetLocalVarValue(fieldName) as Dictionary<string,object>;

				BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(dict, OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			// The whole statistics map is replaced, not merged. data.statistics is turned back
			// into JSON and mapped to a dictionary before the event fires.
			User.current.statistics=JsonMapper.ToObject<Dictionary<string,object>>(JsonMapper.ToObject(response)["data"]["statistics"].ToJson());
			EventHandler.ReadAllPlayerStats(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
