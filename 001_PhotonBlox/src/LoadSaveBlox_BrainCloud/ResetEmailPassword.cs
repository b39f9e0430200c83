/*
 * Asks brainCloud to send a password-reset email for the string read from the block's field, then
 * raises the shared success or error event from the reply. The request is sent only while the
 * player is not authenticated. When a session is active, Run logs an error instead and returns Ok.
 */
using UnityEngine;
using System;
using System.Linq;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Authentication Service", "Reset Email Password",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Reset Email Password",
	                   Description = "Reset Email password - Sends a password reset email to the specified address.")]
	public class ResetEmailPassword : plyBlock
	{
		[plyBlockFieldAttribute ("from", SubName="PlayerName - String",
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
			if (!BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				// The field's string is passed unchanged to the reset call; no format check is
				// done before sending.
				BrainCloudWrapper.GetBC().AuthenticationService.ResetEmailPassword(name.RunAndGetString(), OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			EventHandler.Success(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
