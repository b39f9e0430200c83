/*
 * Ends the brainCloud session and clears local save state. When the player is authenticated, the
 * server logout runs first and OnSuccess follows from its reply. When not, OnSuccess is called
 * directly, so LoadSave.Logout and the logout event happen either way.
 */
using UnityEngine;
using BrainCloud;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player State Service", "Logout",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Logout from BrainCloud",
	                   Description = "Logs player out of the server.")]
	public class Logout : plyBlock
	{
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				BrainCloudWrapper.GetBC().PlayerStateService.Logout(OnSuccess, OnFailure, null);
			}
			else
				OnSuccess(null,null);
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			LoadSave.Logout();
			EventHandler.Logout();
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
