/*
 * Changes the authenticated player's display name on brainCloud and keeps User.current.playerName
 * in step. Run rejects names shorter than four characters through the same failure path as server
 * errors. It skips the call when the name equals the cached one, and otherwise sends it. OnSuccess
 * stores the name the server returns and raises the success event.
 */
using UnityEngine;
using System.Collections.Generic;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player State Service", "Update Player Name",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Update Player Name",
	                   Description = "Sets the players name.")]
	public class UpdatePlayerName : plyBlock
	{
		[plyBlockFieldAttribute ("to", SubName="PlayerName - String",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "null",
		                         DefaultObject = typeof(String_Value),
		                         Description = "The name of the player.")]
		public String_Value name;
		
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				string nname = name.RunAndGetString();

				// Short names never reach the server. A status_message JSON is built locally and
				// passed to OnFailure with status 0 and reason 1, so error handlers treat it like
				// a server reply. For example, "Bob" (3 characters) ends here with Error.
				if(nname.Length<4)
				{
					Dictionary<string,string> dic= new Dictionary<string, string>();
					dic.Add("status_message","The playerName must have at least 4 characters");
					this.OnFailure(0,1,JsonMapper.ToJson(dic),null); 
					return BlockReturn.Error;
				}
				if(nname!=User.current.playerName)
				BrainCloudWrapper.GetBC().PlayerStateService.UpdatePlayerName(name.RunAndGetString(), this.OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			JsonData jdata = JsonMapper.ToObject (response);
			User.current.playerName=jdata["data"]["playerName"].ToString();

			EventHandler.Success(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
